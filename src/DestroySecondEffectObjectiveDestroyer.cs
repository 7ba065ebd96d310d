using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The objective destroyer's second effect: it destroys every objective tile on the board, first
/// turning each into the trigger that combineWithTrigger names, when it is set.
/// </summary>
public class DestroySecondEffectObjectiveDestroyer : BoardEffect
{
    /// <summary>
    /// The type name of the trigger tile to turn the objectives into, or empty.
    /// </summary>
    public string combineWithTrigger;

    protected List<NormalTile> objectiveTiles = new List<NormalTile>();

    protected override void Start()
    {
        StartCoroutine(DoEffectAction(() =>
        {
            Destroy(gameObject);
        }));
    }

    protected IEnumerator DoEffectAction(Action onFinished)
    {
        objectiveTiles = FindObjectiveTiles();
        foreach (NormalTile tile in objectiveTiles)
        {
            tile.Claim(this);
        }

        if (!string.IsNullOrEmpty(combineWithTrigger))
        {
            Type triggerType = Type.GetType(combineWithTrigger);
            Match3BoardRenderer boardRenderer = Match3BoardGameLogic.Instance.boardRenderer;
            for (int i = 0; i < objectiveTiles.Count; i++)
            {
                AbstractBoardPiece piece = objectiveTiles[i].BoardPiece;
                objectiveTiles[i].Release(this);
                Destroy(objectiveTiles[i].gameObject);
                NormalTile trigger = boardRenderer.SpawnSpecificTileAt(piece.BoardPosition, triggerType, TileColorType.None, isBoardSetup: false, isEffect: true) as NormalTile;
                trigger.Claim(this);
                objectiveTiles[i] = trigger;
                yield return null;
            }
        }

        foreach (NormalTile tile in objectiveTiles)
        {
            tile.Destroy();
            tile.Release(this);
        }
        SoundManager.Instance.PlaySound(SoundEvents.TILE_ACTIVATION_OBJECTIVE_DESTROYER_FINISH);
        onFinished.SafeInvoke();
    }

    /// <summary>
    /// The board's tiles of a type that the win condition asks for; for a normal tile, of its
    /// colour too.
    /// </summary>
    List<NormalTile> FindObjectiveTiles()
    {
        List<NormalTile> found = new List<NormalTile>();
        Match3BoardGameLogic gameLogic = Match3BoardGameLogic.Instance;
        BoardData boardData = gameLogic.boardData;
        for (int row = 0; row < boardData.NumRows; row++)
        {
            for (int col = 0; col < boardData.NumColumns; col++)
            {
                NormalTile tile = (boardData[row, col] as Match3BoardPiece).Tile as NormalTile;
                if (tile == null)
                {
                    continue;
                }
                foreach (DestroyTilesPair target in gameLogic.winConditions.destroyTiles)
                {
                    if (tile.GetType() == target.type.GetType()
                        && (target.type.GetType() != typeof(NormalTile) || tile.TileColor == target.type.TileColor))
                    {
                        found.Add(tile);
                        break;
                    }
                }
            }
        }
        return found;
    }
}
