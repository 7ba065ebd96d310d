using System;
using UnityEngine;

/// <summary>
/// Shows a tile. The base renderer has no destroy animation, so its destroy finishes at once.
/// </summary>
public class NormalTileRenderer : MonoBehaviour
{
    public const float TRIGGER_TILE_ANIMATION_ADVANCE_DELAY = 0.2f;

    public Match3Tile tile;

    /// <summary>
    /// Seconds between a tile's destroy and its renderer's DoDestroy.
    /// </summary>
    public float destroyEffectInitialDelay;

    public virtual void DoDestroy(Action _onFinish)
    {
        _onFinish.SafeInvoke();
    }
}
