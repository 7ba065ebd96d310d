/*
 * Does nothing but log an error when started.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// OBSOLETE CLASS.
/// </summary>

public class DestroyEffectCombineWithColorBomb : BoardEffect
{
    protected override void Start()
    {
        Debug.LogError(" - OBSOLETE CLASS - ");
    }
}
