// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens interpolate with their
// ease, take their start value when they start (after SetDelay), fire OnPlay when they start and
// OnComplete at the end, and are dropped quietly when their target is destroyed; a hidden
// behaviour's Update drives them each frame, as DOTween's own does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Linear,
        InBack,
        OutBack,
        InExpo,
        InOutQuad,
        OutQuad
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public class Tween
    {
        internal readonly UnityEngine.Object target;
        readonly bool hasTarget;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float elapsed;
        bool started;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal bool paused, killed;
        internal TweenCallback onPlay, onComplete;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            hasTarget = (object)target != null;
            this.duration = duration;
            this.begin = begin;
        }

        /// <summary>
        /// Advances the tween; true once it is finished or dropped.
        /// </summary>
        internal bool Step(float dt)
        {
            if (killed || hasTarget && target == null) return true;
            if (paused) return false;
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return false;
                dt = -delay;
            }
            if (!started)
            {
                started = true;
                if (begin != null) apply = begin();
                onPlay?.Invoke();
            }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply?.Invoke(Evaluate(t));
            if (t < 1) return false;
            onComplete?.Invoke();
            return true;
        }

        float Evaluate(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                default: return -t * (t - 2);
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Driver driver;

        class Driver : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in tweens.ToArray())
                {
                    if (t.Step(Time.deltaTime)) tweens.Remove(t);
                }
            }
        }

        internal static Tween Add(Tween tween)
        {
            if (driver == null)
            {
                tweens.Clear();
                driver = new GameObject("[DOTween]").AddComponent<Driver>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static int ForTarget(UnityEngine.Object target, Action<Tween> action)
        {
            List<Tween> found = tweens.FindAll(t => (object)t.target == target);
            found.ForEach(action);
            return found.Count;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return DOTween.Add(new Tween(null, 0, null)).SetDelay(delay).OnComplete(callback);
        }

        public static Tween Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.Add(new Tween(null, duration, () => k => onVirtualUpdate(from + (to - from) * k)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onPlay = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tween To(Transform t, float duration, Func<Action<float>> begin)
        {
            return DOTween.Add(new Tween(t, duration, begin));
        }

        static Tween Axis(Transform t, int axis, float end, float duration, bool local)
        {
            return To(t, duration, () =>
            {
                float start = (local ? t.localPosition : t.position)[axis];
                return k =>
                {
                    Vector3 p = local ? t.localPosition : t.position;
                    p[axis] = start + (end - start) * k;
                    if (local) t.localPosition = p;
                    else t.position = p;
                };
            });
        }

        public static Tween DOMove(this Transform t, Vector3 end, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 start = t.position;
                return k => t.position = Vector3.LerpUnclamped(start, end, k);
            });
        }

        public static Tween DOLocalMove(this Transform t, Vector3 end, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 start = t.localPosition;
                return k => t.localPosition = Vector3.LerpUnclamped(start, end, k);
            });
        }

        public static Tween DOMoveX(this Transform t, float end, float duration) => Axis(t, 0, end, duration, false);
        public static Tween DOMoveY(this Transform t, float end, float duration) => Axis(t, 1, end, duration, false);
        public static Tween DOLocalMoveX(this Transform t, float end, float duration) => Axis(t, 0, end, duration, true);
        /// <summary>
        /// The snapping argument is ignored in this stub; in DOTween, true rounds the tweened value
        /// to whole numbers as it moves.
        /// </summary>
        public static Tween DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false) => Axis(t, 1, end, duration, true);

        public static Tween DOScale(this Transform t, Vector3 end, float duration)
        {
            return To(t, duration, () =>
            {
                Vector3 start = t.localScale;
                return k => t.localScale = Vector3.LerpUnclamped(start, end, k);
            });
        }

        /// <summary>
        /// Fast takes the shortest way to each angle; FastBeyond360 turns the whole way.
        /// </summary>
        public static Tween DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            // This stub turns the transform's local Euler angles, while DOTween's DORotate tweens
            // the world rotation, so the two differ once a parent is turned.
            return To(t, duration, () =>
            {
                Vector3 start = t.localEulerAngles, turn = end - start;
                for (int i = 0; mode == RotateMode.Fast && i < 3; i++)
                {
                    turn[i] = ((turn[i] % 360) + 540) % 360 - 180;
                }
                return k => t.localEulerAngles = start + turn * k;
            });
        }

        public static int DOTogglePause(this Transform t) => DOTween.ForTarget(t, tween => tween.paused = !tween.paused);

        public static int DOKill(this Transform t) => DOTween.ForTarget(t, tween => tween.killed = true);
    }
}
