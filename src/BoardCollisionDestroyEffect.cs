using System.Collections.Generic;

/// <summary>
/// A line clear: at Start it destroys the tiles on the effect's row or column.
/// </summary>
public class BoardCollisionDestroyEffect : BoardEffect
{
    public BoardEffectType effectType;

    /// <summary>
    /// Claims each destructible, unclaimed tile on the line that is not already destroying,
    /// destroys each and releases it. A row is the pieces at the effect's y, a column those at
    /// its x.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        BoardData boardData = Match3BoardGameLogic.Instance.boardData;
        List<NormalTile> hits = new List<NormalTile>();
        for (int row = 0; row < boardData.NumRows; row++)
        {
            for (int col = 0; col < boardData.NumColumns; col++)
            {
                Match3BoardPiece piece = boardData[row, col] as Match3BoardPiece;
                bool onLine = effectType == BoardEffectType.SpecialDirectionalRow
                    ? piece.transform.position.y == transform.position.y
                    : piece.transform.position.x == transform.position.x;
                NormalTile tile = piece.Tile as NormalTile;
                if (onLine && tile != null && tile.IsDestructible && !tile.IsDestroying && !tile.IsClaimed())
                {
                    tile.Claim(this);
                    hits.Add(tile);
                }
            }
        }

        foreach (NormalTile tile in hits)
        {
            tile.Destroy();
            tile.Release(this);
        }
    }
}
