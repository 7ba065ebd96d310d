using UnityEngine;

/// <summary>
/// The board's game logic: it builds the board's pieces at Start and tracks whether the board has
/// settled.
/// </summary>
public class Match3BoardGameLogic : MonoBehaviour
{
    public static Match3BoardGameLogic Instance { get; private set; }

    public int numRows;
    public int numColumns;

    public Match3BoardRenderer boardRenderer;

    /// <summary>
    /// The level's win condition.
    /// </summary>
    public WinDestroyTiles winConditions;

    public BoardData boardData;

    public bool IsBoardStable { get; set; } = true;

    /// <summary>
    /// How many effects are still changing the board; it is stable only at 0.
    /// </summary>
    public int unstableLock;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// One piece for each cell, at world position (col, -row).
    /// </summary>
    void Start()
    {
        boardData = new BoardData(numRows, numColumns);
        for (int row = 0; row < numRows; row++)
        {
            for (int col = 0; col < numColumns; col++)
            {
                Match3BoardPiece piece = new GameObject("BoardPiece " + row + "," + col).AddComponent<Match3BoardPiece>();
                piece.BoardPosition = new BoardCoord(row, col);
                piece.transform.position = new Vector3(col, -row, 0.0f);
                boardData[row, col] = piece;
            }
        }
    }

    public void TryCheckStableBoard()
    {
        if (unstableLock == 0)
        {
            IsBoardStable = true;
            // The board has settled, so the falling sounds stop.
            SoundManager.Instance.PlaySound(SoundEvents.TILE_MATCH_STOP);
        }
    }
}
