/*
 * Holds the destroy effect prefabs that a directional tile chooses between. On destroy it spawns
 * the chosen one in front of the tile's board piece, or nothing if none was chosen, and always
 * reports completion half a second later.
 */
using UnityEngine;
using Spine.Unity;


// Renderer for directional tiles.

public class DirectionalTileRenderer : NormalTileRenderer
{
    public GameObject DestroyEffectPrefabToSpawn { get; set; }

    public GameObject destroyEffectRowPrefab;

    public GameObject destroyEffectColumnPrefab;

    public GameObject destroyEffectCrossPrefab;

    public GameObject destroyEffectComboBombPrefab;

    
    private void Awake()
    {
        // The trigger-tile delay constant replaces the inherited initial delay before the destroy
        // effect.
        destroyEffectInitialDelay = TRIGGER_TILE_ANIMATION_ADVANCE_DELAY;
    }

    public override void DoDestroy(System.Action _onFinish)
    {
        Vector3 position = tile.BoardPiece.transform.position;
        if (DestroyEffectPrefabToSpawn != null)
        {
            Transform destroyEffectTransform = Instantiate(DestroyEffectPrefabToSpawn).transform;
            // A negative z offset places the effect in front of the board piece.
            destroyEffectTransform.position = position + Vector3.forward * -0.3f;
            destroyEffectTransform.localScale = Vector3.one;
        }
        // Completion is reported after a fixed 0.5 seconds, whether or not an effect was spawned.
        this.DoAfterSeconds(0.5f, () => { _onFinish.SafeInvoke(); });
    }
}
