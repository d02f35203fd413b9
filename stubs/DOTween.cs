// Stand-in for DOTween (Demigiant's tweening plug-in for Unity; no package is served): the shortcuts
// this project calls. A tween moves its value from where it is to the end value with the frame time,
// and at its duration sets the end value and calls OnComplete; DOKill drops a target's tweens.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool killed;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return TweenManager.Start(target, duration, k => target.localScale = from + (endValue - from) * k);
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return TweenManager.Start(target, duration, k => target.position = from + (endValue - from) * k);
        }

        public static Tween DOFade(this Material target, float endValue, float duration)
        {
            float from = target.color.a;
            return TweenManager.Start(target, duration, k => target.color.a = from + (endValue - from) * k);
        }

        public static Tween DOFloat(this Material target, float endValue, string property, float duration)
        {
            float from = target.GetFloat(property);
            return TweenManager.Start(target, duration, k => target.SetFloat(property, from + (endValue - from) * k));
        }

        /// <summary>Drops the material's tweens without completing them; returns how many.</summary>
        public static int DOKill(this Material target) => TweenManager.Kill(target);
    }
}

namespace DG.Tweening.Core
{
    public static class TweenManager
    {
        static readonly List<Tween> running = new List<Tween>();

        internal static Tween Start(object target, float duration, Action<float> apply)
        {
            Tween tween = new Tween { target = target, duration = duration, apply = apply };
            running.Add(tween);
            return tween;
        }

        internal static int Kill(object target)
        {
            running.Where(t => t.target == target).ToList().ForEach(t => t.killed = true);
            return running.RemoveAll(t => t.killed);
        }

        internal static void KillAll()
        {
            running.ForEach(t => t.killed = true);
            running.Clear();
        }

        /// <summary>Walks a copy: an OnComplete may start or kill tweens.</summary>
        internal static void Update(float seconds)
        {
            foreach (Tween t in running.ToList().Where(t => !t.killed))
            {
                t.elapsed += seconds;
                bool done = t.elapsed >= t.duration - 0.0001f;
                t.apply(done ? 1 : t.elapsed / t.duration);
                if (done)
                {
                    t.killed = true;
                    running.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>The options a tween may take; the shortcuts here take none.</summary>
    public struct NoOptions
    {
    }
}
