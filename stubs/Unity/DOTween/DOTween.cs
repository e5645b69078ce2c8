// Stand-in for the DOTween library's core (DG.Tweening): tweens that run in real time on the engine stand-in's loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>Lives on the hidden "[DOTween]" object and advances every tween once a frame.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    /// <summary>
    /// Moves a value linearly from where it is at the tween's first step to its end value over
    /// duration seconds, calling OnUpdate each step and OnComplete at the end. A tween whose
    /// target was destroyed stops without callbacks; a throwing setter or callback is logged.
    /// </summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        internal Func<Action<float>> setup;
        internal Action<float> apply;
        internal bool killed;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        internal void Step(float dt)
        {
            if ((object)target != null && target == null)
            {
                killed = true;
                return;
            }
            elapsed += dt;
            float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            if (!Safe(() => (apply ?? (apply = setup()))(t)))
            {
                killed = true;
                return;
            }
            Safe(() => onUpdate?.Invoke());
            if (t >= 1f && !killed)
            {
                killed = true;
                Safe(() => onComplete?.Invoke());
            }
        }

        internal void Kill(bool complete)
        {
            if (killed)
            {
                return;
            }
            killed = true;
            if (complete && ((object)target == null || target != null) && Safe(() => (apply ?? (apply = setup()))(1f)))
            {
                Safe(() => onComplete?.Invoke());
            }
        }

        private static bool Safe(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: a tween's setter or callback threw and was skipped: " + e);
                return false;
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent driver;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return ShortcutExtensions.Float(null, duration, () => getter(), v => setter(v), endValue);
        }

        /// <summary>An empty sequence: nothing is ever appended to one, so it just completes.</summary>
        public static Sequence Sequence()
        {
            return Play(new Sequence(), null, 0f, () => t => { });
        }

        internal static T Play<T>(T tween, UnityEngine.Object target, float duration, Func<Action<float>> setup) where T : Tween
        {
            if (driver == null)
            {
                // First use, or the host destroyed every object: tweens of that earlier world go too.
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tween.target = target;
            tween.duration = duration;
            tween.setup = setup;
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed)
                {
                    t.Step(dt);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            t?.Kill(complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onUpdate = action;
            }
            return t;
        }

        /// <summary>Orientation along a path is not modelled (nothing reads it back); the path itself is followed.</summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            return t;
        }
    }
}
