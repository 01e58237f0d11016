// Stand-in for DOTween (DG.Tweening): linear tweens of a local x, a local rotation and a mixer
// parameter, killed or completed by target, advanced by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal static readonly List<Tween> all = new List<Tween>();
        internal object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal static Tween Start(object target, float duration, Action<float> apply)
        {
            var t = new Tween { target = target, duration = duration, apply = apply };
            all.Add(t);
            return t;
        }

        internal void Complete()
        {
            all.Remove(this);
            apply(1);
            if (onComplete != null) onComplete();
        }

        internal static void Advance(float deltaTime)
        {
            foreach (var t in all.ToArray())
            {
                if (!all.Contains(t)) continue;
                if (t.target is UnityEngine.Object o && !o) { all.Remove(t); continue; }
                t.elapsed += deltaTime;
                if (t.elapsed >= t.duration) t.Complete();
                else t.apply(t.elapsed / t.duration);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.x;
            return Tween.Start(target, duration, p => target.localPosition.x = from + (endValue - from) * p);
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localEulerAngles;
            return Tween.Start(target, duration, p => target.localEulerAngles = new Vector3(
                from.x + (endValue.x - from.x) * p, from.y + (endValue.y - from.y) * p, from.z + (endValue.z - from.z) * p));
        }

        public static Tween DOSetFloat(this AudioMixer target, string floatName, float endValue, float duration)
        {
            float from;
            target.GetFloat(floatName, out from);
            return Tween.Start(target, duration, p => target.SetFloat(floatName, from + (endValue - from) * p));
        }

        // Kills the target's tweens; with complete, each first jumps to its end and calls OnComplete.
        public static int DOKill(this UnityEngine.Object target, bool complete = false)
        {
            var mine = Tween.all.FindAll(t => t.target == (object)target);
            foreach (var t in mine)
            {
                if (complete) t.Complete();
                else Tween.all.Remove(t);
            }
            return mine.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
