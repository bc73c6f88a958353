/// <summary>
/// Lists six game modes, with Checkpoint as the default zero value.
/// </summary>
public enum GameMode
{
    Checkpoint,
    WarMode,
    Goal,
    EndlessGame,
    JumpGame,
    Shoot,
}
