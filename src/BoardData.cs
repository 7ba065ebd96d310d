/// <summary>
/// The board's pieces by row and column.
/// </summary>
public class BoardData
{
    /// <summary>
    /// Dimension 0 holds rows and dimension 1 columns; every cell starts null until something
    /// assigns it.
    /// </summary>
    readonly AbstractBoardPiece[,] pieces;

    public BoardData(int numRows, int numColumns)
    {
        pieces = new AbstractBoardPiece[numRows, numColumns];
    }

    public int NumRows
    {
        get
        {
            return pieces.GetLength(0);
        }
    }

    public int NumColumns
    {
        get
        {
            return pieces.GetLength(1);
        }
    }

    /// <summary>
    /// Indices are not checked here, so one outside the constructor's sizes throws
    /// IndexOutOfRangeException.
    /// </summary>
    public AbstractBoardPiece this[int row, int col]
    {
        get
        {
            return pieces[row, col];
        }
        set
        {
            pieces[row, col] = value;
        }
    }
}
