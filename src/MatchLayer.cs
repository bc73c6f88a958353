/// <summary>
/// Match layer with no behavior of its own beyond BaseLayer.
/// </summary>
public class MatchLayer : BaseLayer
{
}
