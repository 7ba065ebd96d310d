/*
 * Names one board cell by row and column, in BoardData's index order.
 */
using System;

[Serializable]
public struct BoardCoord
{
    public int row;
    public int col;

    public BoardCoord(int row, int col)
    {
        this.row = row;
        this.col = col;
    }
}
