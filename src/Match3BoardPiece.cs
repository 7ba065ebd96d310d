/// <summary>
/// A cell that holds one tile, or none.
/// </summary>
public class Match3BoardPiece : AbstractBoardPiece
{
    public Match3Tile Tile { get; set; }
}
