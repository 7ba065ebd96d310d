/*
 * Runs a color-bomb combo as one coroutine that picks a color (given or random) and destroys the
 * tiles of that color. It waits out any board reshuffle, marks the board unstable, then claims
 * every tile that passes IsValidTarget and locks it against user moves and gravity. After a pause
 * it sends a trail from the bomb to each claimed tile. When the partner was a trigger, each
 * claimed tile is first replaced by a spawned tile of triggerType; the tiles are then destroyed.
 * The unstable counter raised at the start is lowered only after the last destruction, and then
 * the effect object destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using System.Linq;

public class DestroyEffectColorBombWithNormalOrTriggerTile : BoardEffect
{
    [Header("Effects")]
    public GameObject combineEffect;
    public GameObject trailEffect;
    public GameObject tileHit;
    /// <summary>
    /// Seconds between claiming the targets and launching the trails.
    /// </summary>
    public float delayTimeForTrail = 0.7f;
    /// <summary>
    /// Seconds before the spawned combine effect instance is destroyed.
    /// </summary>
    public float combineEffectDestroyTime = 2.0f;

    /// <summary>
    /// TileColorType.None means DoEffect picks a color with GetRandomColor.
    /// </summary>
    public TileColorType effectColor { get; set; }

    /// <summary>
    /// typeof(NormalTile) means plain normal tiles are destroyed as they are; any other type is
    /// spawned in place of each target before destruction.
    /// </summary>
    public System.Type triggerType { get; set; }

    /// <summary>
    /// World point where the combine effect appears and every trail starts.
    /// </summary>
    public Vector3 colorBombPosition { get; set; }

    protected override void Start()
    {
        // Set before base.Start runs; the object is removed by the callback passed to DoEffect,
        // not on a timer here.
        lifeTime = -1.0f;
        base.Start();
        StartCoroutine(DoEffect(() =>
        {
            Destroy(gameObject);
        }));
    }

    private IEnumerator DoEffect(Action OnFinished = null)
    {
        // Targets are chosen only after a reshuffle has finished, so the scan reads settled tiles.
        while (BoardShuffleController.Instance.IsBoardReshuffling)
        {
            yield return null;
        }
        if (combineEffect != null)
        {
            GameObject instantiatedCombineEffect = Instantiate(combineEffect);
            instantiatedCombineEffect.transform.position = colorBombPosition;
            Destroy(instantiatedCombineEffect, combineEffectDestroyTime);
        }

        Match3BoardGameLogic gameLogic = Match3BoardGameLogic.Instance;

        gameLogic.IsBoardStable = false;
        // Counter balanced by the decrement near the end of the coroutine; until then
        // TryCheckStableBoard cannot treat the board as stable because of this effect.
        gameLogic.unstableLock++;

        // Example: effectColor None with four generic colors and one of them a NormalTile destroy
        // objective gives a random pick among the other three.
        TileColorType tileColor = effectColor == TileColorType.None ? GetRandomColor() : effectColor;
        bool combinedWithNormalTile = triggerType == typeof(NormalTile);
        List<NormalTile> candidates = new List<NormalTile>();
        BoardData boardData = gameLogic.boardData;

        for (int col = 0; col < boardData.NumColumns; col++)
        {
            for (int row = 0; row < boardData.NumRows; row++)
            {
                // A cell with no tile, or with a tile that is not a NormalTile, yields a null
                // normalTile, which IsValidTarget rejects.
                Match3BoardPiece boardPiece = boardData[row, col] as Match3BoardPiece;
                NormalTile normalTile = boardPiece.Tile as NormalTile;
                if (IsValidTarget(normalTile, tileColor, combinedWithNormalTile))
                {
                    if ( bgGenerator != null)
                        bgGenerator.TurnOnObjective(normalTile);
                    // Claiming plus both locks keeps other effects, the player and falling from
                    // taking the tile during the waits below.
                    normalTile.Claim(this);
                    normalTile.userMovableLock.Lock();
                    normalTile.gravityLock.Lock();
                    candidates.Add(normalTile);
                }
            }
        }

        yield return new WaitForSeconds(delayTimeForTrail);


        foreach (NormalTile target in candidates)
        {
            GameObject trailGO = Instantiate(trailEffect);
            trailGO.transform.position = colorBombPosition;
            // Clearing the trail after repositioning avoids a streak from the prefab's spawn point
            // to the bomb.
            trailGO.GetComponentInChildren<TrailRenderer>().Clear();
            float duration = 0.6f;
            float distance = 0.5f;
            // Each trail travels for 0.6 seconds and is destroyed 0.6 seconds after its tween
            // ends.
            Tweener tween = trailGO.transform.MoveTweenActionWithPath(target.transform.position, duration, distance, 0.5f, () =>
            {
                Destroy(trailGO, 0.6f);
            });
            tween.SetEase(Ease.InOutQuad);
        }

        // Slightly longer than the 0.6-second tween, so trails arrive before tiles are destroyed.
        yield return new WaitForSeconds(0.7f);

        // For a normal-tile combo this is the same list as candidates, not a copy.
        List<NormalTile> auxCandidates = candidates; 
        if (!combinedWithNormalTile)
        {
            auxCandidates = new List<NormalTile>();
            Match3BoardRenderer boardRenderer = Match3BoardGameLogic.Instance.boardRenderer;
            foreach (NormalTile target in candidates)
            {
                // The board position is read before the tile's game object is destroyed.
                AbstractBoardPiece piece = target.BoardPiece;
                target.Release(this);
                Destroy(target.gameObject);
                // The spawned trigger is claimed at once so nothing else takes it before the
                // destroy loop; it is stored as a NormalTile, so TriggerTile derives from
                // NormalTile.
                TriggerTile trigger = boardRenderer.SpawnSpecificTileAt(piece.BoardPosition, triggerType, TileColorType.None, isBoardSetup: false, isEffect: true) as TriggerTile;
                trigger.Claim(this);
                auxCandidates.Add(trigger);
                // One replacement per frame.
                yield return null;
            }
        }

        foreach (NormalTile destroyCandidate in auxCandidates)
        {
            GameObject goHit = Instantiate(tileHit);
            goHit.transform.position = destroyCandidate.WorldPosition + Vector3.forward * -0.3f;
            SoundManager.Instance.PlaySound(SoundEvents.TILE_DESTROY_EXPLOSION);

            // Exact type check: only plain normal tiles are flagged as matched, not spawned
            // trigger subclasses.
            if (destroyCandidate.GetType() == typeof(NormalTile))
            {
                destroyCandidate.IsMatched = true;
            }
            

            destroyCandidate.Destroy();

            // Unity's overloaded null comparison is false once the underlying object is gone, so
            // release and unlock run only for tiles still alive.
            if (destroyCandidate != null)
            {
                destroyCandidate.Release(this);

                destroyCandidate.userMovableLock.Unlock(false);
                destroyCandidate.gravityLock.Unlock(false);
            }
            yield return null;
        }

        gameLogic.unstableLock--;
        gameLogic.TryCheckStableBoard();

        yield return null;

        OnFinished.SafeInvoke();
    }


    /// <summary>
    /// Accepts a non-null, destructible, not-already-destroying, unclaimed tile of the given color;
    /// when isNormalTile is true, subclasses such as trigger tiles are also excluded.
    /// </summary>
    private bool IsValidTarget(Match3Tile target, TileColorType color, bool isNormalTile)
    {
        bool isValidTarget = (target != null && target.TileColor == color 
            && target.IsDestructible && !target.IsDestroying && !(target as NormalTile).IsClaimed());
        if(isNormalTile)
        {
            isValidTarget = isValidTarget  && target.GetType() == typeof(NormalTile);
        }
        return isValidTarget;
    }

    /// <summary>
    /// Example: with maxNumBoardColors 5, the first five generic colors are candidates, minus
    /// Count, None and the color of every NormalTile destroy objective; a uniform pick is made from
    /// the rest.
    /// </summary>
    private TileColorType GetRandomColor()
    {
        HashSet<TileColorType> possibilities = new HashSet<TileColorType>();
        for (int i = 0; i < Match3BoardRenderer.maxNumBoardColors; i++)
        {
            possibilities.Add(RuleEntry.genericColors[i]);
        }

        HashSet<TileColorType> banned = new HashSet<TileColorType>()
        {
            TileColorType.Count,
            TileColorType.None
        };

        WinDestroyTiles logicWinType = Match3BoardGameLogic.Instance.winConditions;
        if (logicWinType != null)
        {
            foreach (DestroyTilesPair target in logicWinType.destroyTiles)
            {
                if (target.type.GetType() == typeof(NormalTile))
                {
                    banned.Add(target.type.TileColor);
                }
            }
        }

        possibilities.ExceptWith(banned);
        List<TileColorType> fallColors = new List<TileColorType>(possibilities);
        return fallColors[UnityEngine.Random.Range(0, fallColors.Count)];
    }
}
