/*
 * Runs when the runtime loads: sizes DOTween's tween and sequence pools, loads tweak values,
 * initializes sound, then hands the analytics UI listener setup to a blackboard callback.
 */
using DG.Tweening;
using UnityEngine;

public static class SystemInitializer
{
    [RuntimeInitializeOnLoadMethod]
    static void OnRuntimeMethodLoad()
    {
        DOTween.SetTweensCapacity(500, 125);
        Debug.Log("[SystemInitializer] System initialization");
        TweaksLoader.LoadTweaks();
        SoundManager.Instance.Init();
        ToscanaBlackboard.Instance.DoOnNextFrame(() =>
        {
            Analytics.Instance.gameObject.AddComponent<AnalyticsUIEventsListener>();
        });
    }
}
