/// <summary>
/// The colour rules of a board.
/// </summary>
public class RuleEntry
{
    /// <summary>
    /// The colours in order; a board uses the first Match3BoardRenderer.maxNumBoardColors of them.
    /// </summary>
    public static TileColorType[] genericColors =
    {
        TileColorType.Red,
        TileColorType.Green,
        TileColorType.Blue,
        TileColorType.Yellow,
        TileColorType.Purple,
        TileColorType.Orange
    };
}
