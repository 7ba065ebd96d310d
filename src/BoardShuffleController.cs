/// <summary>
/// Reshuffles the board when no move is left; effects wait while it does.
/// </summary>
public class BoardShuffleController
{
    public static BoardShuffleController Instance { get; } = new BoardShuffleController();

    public bool IsBoardReshuffling { get; set; }
}
