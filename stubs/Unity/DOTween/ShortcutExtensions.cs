// Stand-in for DOTween's shortcut extensions (DG.Tweening): DOMove, DOScale, DOFade and the others the game calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        /// <summary>Moves only y; x and z stay free for others to change meanwhile.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        /// <summary>Turns each local Euler angle the short way round to its end value.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored, and each axis always takes the short way round; a
            // FastBeyond360 turn from 0 to 720 collapses to no turn here, while DOTween spins it
            // twice. From 350 to 10, Angle gives +20.
            return DOTween.Play(new Tweener(), target, duration, () =>
            {
                Vector3 s = target.localEulerAngles;
                return t => target.localEulerAngles = new Vector3(Angle(s.x, endValue.x, t), Angle(s.y, endValue.y, t), Angle(s.z, endValue.z, t));
            });
        }

        /// <summary>Jitters the local position by up to strength, fading out, and puts it back at the end.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 3f)
        {
            var random = new System.Random();
            Func<float> r = () => (float)(random.NextDouble() * 2.0 - 1.0);
            return DOTween.Play(new Tweener(), target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return t => target.localPosition = t >= 1f ? s : s + new Vector3(r(), r(), r()) * (strength * (1f - t));
            });
        }

        /// <summary>Follows straight segments from the current world position through the points at an even speed.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            Vector3[] way = (Vector3[])path.Clone();
            // pathType, pathMode and resolution are ignored: DOTween curves a CatmullRom path,
            // while this stub always takes straight segments.
            return DOTween.Play(new Tweener(), target, duration, () =>
            {
                Vector3 from = target.position;
                float total = 0f;
                for (int i = 0; i < way.Length; i++)
                {
                    total += Vector3.Distance(i == 0 ? from : way[i - 1], way[i]);
                }
                return t =>
                {
                    float left = t * total;
                    for (int i = 0; i < way.Length; i++)
                    {
                        Vector3 a = i == 0 ? from : way[i - 1];
                        float len = Vector3.Distance(a, way[i]);
                        if (left <= len && len > 0f)
                        {
                            target.position = a + (way[i] - a) * (left / len);
                            return;
                        }
                        left -= len;
                    }
                    target.position = way.Length > 0 ? way[way.Length - 1] : from;
                };
            });
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return Vec(target, duration, () => target.sizeDelta, v => target.sizeDelta = v, endValue);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Fade(target, duration, () => target.color, c => target.color = c, endValue);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Fade(target, duration, () => target.color, c => target.color = c, endValue);
        }

        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return Float(target, duration, () => target.horizontalNormalizedPosition, v => target.horizontalNormalizedPosition = v, endValue);
        }

        private static Tweener Vec(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            // Values move linearly in t, whereas DOTween's default ease is OutQuad, so the
            // in-between values differ from the library's.
            return DOTween.Play(new Tweener(), target, duration, () =>
            {
                Vector3 s = get();
                return t => set(s + (end - s) * t);
            });
        }

        internal static Tweener Float(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
        {
            return DOTween.Play(new Tweener(), target, duration, () =>
            {
                float s = get();
                return t => set(s + (end - s) * t);
            });
        }

        private static Tweener Fade(UnityEngine.Object target, float duration, Func<Color> get, Action<Color> set, float end)
        {
            return Float(target, duration, () => get().a, a =>
            {
                Color c = get();
                c.a = a;
                set(c);
            }, end);
        }

        private static float Angle(float from, float to, float t)
        {
            float d = ((to - from) % 360f + 540f) % 360f - 180f;
            return from + d * t;
        }
    }
}
