/*
 * Decides which destroy effect a directional trigger tile spawns by setting its renderer's
 * DestroyEffectPrefabToSpawn, which the renderer reads in DoDestroy. Claims by directional
 * collision effects, double taps and combos with normal, bomb or directional tiles each set it.
 * OnDestroyReceived picks row or column at random only if nothing has set it by the time an
 * effect-based destruction arrives.
 */
using UnityEngine;

public class DirectionalDestroyTile : TriggerTile
{
    public DirectionalTileRenderer DirectionalRenderer => tileRenderer as DirectionalTileRenderer;

    public override void InitAfterAttachedToBoard(bool isBoardSetup = false)
    {
        base.InitAfterAttachedToBoard(isBoardSetup);
        LaunchSoundEvent(SoundEvents.TILE_CREATION_DIRECTIONAL);
    }

    /// <summary>
    /// Switches to the perpendicular line: a column collision effect sets the row prefab, and a row
    /// effect sets the column prefab.
    /// </summary>
    protected override void OnClaimed(object _claimer)
    {
        if (_claimer is BoardCollisionDestroyEffect)
        {
            BoardCollisionDestroyEffect collisionDestroyEffect = _claimer as BoardCollisionDestroyEffect;
            if (collisionDestroyEffect.effectType == BoardEffectType.SpecialDirectionalColumn)
            {
                DirectionalRenderer.DestroyEffectPrefabToSpawn = DirectionalRenderer.destroyEffectRowPrefab;
            }
            else if (collisionDestroyEffect.effectType == BoardEffectType.SpecialDirectionalRow)
            {
                DirectionalRenderer.DestroyEffectPrefabToSpawn = DirectionalRenderer.destroyEffectColumnPrefab;
            }
        }
    }

    protected override void OnDestroyReceived(bool useEffect)
    {
        base.OnDestroyReceived(useEffect);

        if (useEffect)
        {
            LaunchSoundEvent(SoundEvents.TILE_ACTIVATION_DIRECTIONAL);

            if (DirectionalRenderer.DestroyEffectPrefabToSpawn == null)
            {
                // Integer Random.Range excludes the upper bound, so this is 0 or 1, giving column
                // or row with equal chance.
                int randomDirection = Random.Range(0, 2);
                DirectionalRenderer.DestroyEffectPrefabToSpawn = randomDirection == 0
                    ? DirectionalRenderer.destroyEffectColumnPrefab : DirectionalRenderer.destroyEffectRowPrefab;
            }
        }
    }

    protected override void OnDobleTapHandled()
    {
        DirectionalRenderer.DestroyEffectPrefabToSpawn = DirectionalRenderer.destroyEffectRowPrefab;
    }

    /// <summary>
    /// Bomb tiles are the only trigger partners this tile reports handling.
    /// </summary>
    protected override bool HandlesComboWith(TriggerTile _triggerTile)
    {
        return _triggerTile is BombTile;
    }

    protected override void CombineWithNormalTile()
    {
        // A neighbor in the same column means a vertical swap, which gives the column effect; any
        // other neighbor gives the row effect.
        BoardCoord neighborCoord = lastNeighborTile.BoardPiece.BoardPosition;
        if (BoardPiece.BoardPosition.col == neighborCoord.col)
            DirectionalRenderer.DestroyEffectPrefabToSpawn = DirectionalRenderer.destroyEffectColumnPrefab;
        else
            DirectionalRenderer.DestroyEffectPrefabToSpawn = DirectionalRenderer.destroyEffectRowPrefab;
    }

    protected override void CombineWithBombTile()
    {
        // The partner is destroyed without its own effect, because the combined bomb prefab
        // spawned here replaces both.
        lastNeighborTile.useDestroyEffect = false;
        lastNeighborTile.Destroy();
        DirectionalRenderer.DestroyEffectPrefabToSpawn = DirectionalRenderer.destroyEffectComboBombPrefab;
    }

    protected override void CombineWithDirectionalTile()
    {
        // As with bombs, the partner's own effect is suppressed and a single cross prefab covers
        // both directional tiles.
        lastNeighborTile.useDestroyEffect = false;
        lastNeighborTile.Destroy();
        DirectionalRenderer.DestroyEffectPrefabToSpawn = DirectionalRenderer.destroyEffectCrossPrefab;
    }
}
