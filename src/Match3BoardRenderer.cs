using System;
using UnityEngine;

/// <summary>
/// Makes the board's tiles from its prefabs.
/// </summary>
public class Match3BoardRenderer : MonoBehaviour
{
    /// <summary>
    /// How many of RuleEntry.genericColors a board uses.
    /// </summary>
    public static int maxNumBoardColors = 5;

    /// <summary>
    /// One prefab for each tile type.
    /// </summary>
    public Match3Tile[] tilePrefabs;

    /// <summary>
    /// Puts a new tile of exactly tileType on the piece at coord; color None keeps the prefab's.
    /// </summary>
    public Match3Tile SpawnSpecificTileAt(BoardCoord coord, Type tileType, TileColorType color, bool isBoardSetup = false, bool isEffect = false)
    {
        Match3Tile prefab = Array.Find(tilePrefabs, candidate => candidate.GetType() == tileType);
        Match3Tile tile = Instantiate(prefab.gameObject).GetComponent<Match3Tile>();
        if (color != TileColorType.None)
        {
            tile.TileColor = color;
        }

        Match3BoardPiece piece = Match3BoardGameLogic.Instance.boardData[coord.row, coord.col] as Match3BoardPiece;
        piece.Tile = tile;
        tile.BoardPiece = piece;
        tile.transform.position = piece.transform.position;
        tile.InitAfterAttachedToBoard(isBoardSetup);
        return tile;
    }
}
