/*
 * Runs the base class's effect and, when it finishes, spawns collisionEffect in front of the first
 * objective tile's board piece and destroys itself. For a BombTile or DirectionalDestroyTile
 * trigger it first stores that type's name in combineWithTrigger.
 */
using UnityEngine;
using DG.Tweening;

public class DestroyEffectCombineWithBombOrDirectionalTile : DestroySecondEffectObjectiveDestroyer
{
    public GameObject collisionEffect { get; set; }

    public System.Type triggerType { get; set; }
    protected override void Start()
    {
        if (triggerType == typeof(BombTile) || triggerType == typeof(DirectionalDestroyTile))
        {
            combineWithTrigger = triggerType.ToString();
        }

        StartCoroutine(DoEffectAction(() =>
        {
            Instantiate(collisionEffect, objectiveTiles[0].BoardPiece.transform.position + Vector3.forward * -0.3f, Quaternion.identity);
            Destroy(gameObject);
        }));
    }
}
