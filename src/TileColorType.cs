/// <summary>
/// The tile colours. Count and None are not colours: Count is how many there are, and None is a
/// tile without one.
/// </summary>
public enum TileColorType
{
    Red,
    Green,
    Blue,
    Yellow,
    Purple,
    Orange,
    Count,
    None
}
