// Stand-in for the DOTween tweening library (DG.Tweening): path moves of a transform with an ease
// and a completion callback, advanced frame by frame by the engine host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InOutQuad
    }

    public delegate void TweenCallback();

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            // There are no sequences here; only the tweeners' list is sized.
            tweens.Capacity = Math.Max(tweens.Capacity, tweenersCapacity);
        }

        internal static void Add(Tweener tween)
        {
            tweens.Add(tween);
        }

        /// <summary>
        /// Moves every tween on by one frame; a finished tween, or one whose target is gone, is dropped.
        /// </summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.target == null || tween.Advance(deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public class Tweener
    {
        internal readonly Transform target;
        readonly Vector3[] points;
        readonly float duration;
        float elapsed;
        Ease ease = Ease.Linear;
        TweenCallback onComplete;

        internal Tweener(Transform target, Vector3[] path, float duration)
        {
            this.target = target;
            this.duration = duration;
            points = new Vector3[path.Length + 1];
            points[0] = target.position;
            path.CopyTo(points, 1);
            DOTween.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// Places the target along the path, each segment taking an equal share of the eased time.
        /// True once the tween has completed.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            elapsed = Math.Min(elapsed + deltaTime, duration);
            float t = duration > 0.0f ? elapsed / duration : 1.0f;
            if (ease == Ease.InOutQuad)
            {
                t = t < 0.5f ? 2.0f * t * t : 1.0f - 2.0f * (1.0f - t) * (1.0f - t);
            }
            float along = t * (points.Length - 1);
            int segment = Math.Min((int)along, points.Length - 2);
            target.position = points[segment] + (points[segment + 1] - points[segment]) * (along - segment);
            if (elapsed < duration)
            {
                return false;
            }
            onComplete?.Invoke();
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the transform from where it stands through the path's points, in straight lines.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration)
        {
            return new Tweener(target, path, duration);
        }
    }
}
