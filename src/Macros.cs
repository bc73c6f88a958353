/// <summary>
/// Static class of compile-time constants, holding a single version string.
/// </summary>
public static class Macros
{
    //游戏版本
    public const string version = "";
}
