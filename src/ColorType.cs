/// <summary>
/// Lists ten named colours as enum values, numbered 0 to 9 in declaration order.
/// </summary>
public enum ColorType
{
    white,
    black,
    yellow,
    red,
    green,
    blue,
    pink,
    orange,
    deep_blue,
    purple
}
