using UnityEngine;

/// <summary>
/// One cell of the board.
/// </summary>
public class AbstractBoardPiece : MonoBehaviour
{
    public BoardCoord BoardPosition;
}
