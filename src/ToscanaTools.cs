using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The game's shared helpers: sound event names and extension methods.
/// </summary>
public static class ToscanaTools
{
    /// <summary>
    /// Maps a cue path ("General/MusicInit") or bank path ("Banks/Board") to its Wwise name, the part
    /// after the last '/'. A name with no '/' is already a Wwise name.
    /// </summary>
    public static string GetSoundEvent(string id)
    {
        return id.Substring(id.LastIndexOf('/') + 1);
    }

    public static void SafeInvoke(this Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    public static void SafeInvoke<T>(this Action<T> action, T arg)
    {
        if (action != null)
        {
            action(arg);
        }
    }

    public static void DoAfterSeconds(this MonoBehaviour behaviour, float seconds, Action action)
    {
        behaviour.StartCoroutine(WaitThenInvoke(seconds, action));
    }

    static IEnumerator WaitThenInvoke(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action.SafeInvoke();
    }

    /// <summary>
    /// Moves the transform to target over duration along a path bowed sideways by distance at that
    /// fraction of the way.
    /// </summary>
    public static Tweener MoveTweenActionWithPath(this Transform transform, Vector3 target, float duration, float distance, float fraction, Action onComplete)
    {
        Vector3 delta = target - transform.position;
        float length = MathF.Sqrt(delta.x * delta.x + delta.y * delta.y);
        Vector3 side = length > 0.0f ? new Vector3(-delta.y / length, delta.x / length, 0.0f) : new Vector3(0.0f, 0.0f, 0.0f);
        Vector3 bend = transform.position + delta * fraction + side * distance;
        return transform.DOPath(new Vector3[] { bend, target }, duration).OnComplete(() => onComplete.SafeInvoke());
    }
}
