/// <summary>
/// Main layer with no behavior of its own beyond BaseLayer.
/// </summary>
public class MainLayer : BaseLayer
{
}
