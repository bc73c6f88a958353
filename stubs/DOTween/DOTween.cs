// Stand-in for DG.Tweening (DOTween): tweens advance each frame with scaled time and set the real
// values; a sequence runs its steps in order and calls each callback when it is reached. A tween
// whose target has been destroyed is dropped.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear = 1,
        InSine = 2,
    }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        /// <summary>
        /// New tweens ease linearly in this stub, unlike DOTween, whose default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal UnityEngine.Object target;
        internal bool started;
        int loopsDone;
        float elapsed;

        internal bool TargetLost => !ReferenceEquals(target, null) && target == null;

        internal virtual void Startup() { }
        internal virtual void Apply(float t) { }

        /// <summary>Moves the tween on; the seconds left over once it completes, or -1 while it runs.</summary>
        internal virtual float Advance(float dt)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += dt;
            while (elapsed >= duration)
            {
                if (loops != -1 && loopsDone + 1 >= loops)
                {
                    Apply(1);
                    return elapsed - duration;
                }
                loopsDone++;
                if (duration <= 0) return -1;
                elapsed -= duration;
            }
            Apply(Eased(elapsed / duration));
            return -1;
        }

        float Eased(float t) => ease == Ease.InSine ? 1 - (float)Math.Cos(t * Math.PI / 2) : t;
    }

    public sealed class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;
        internal override void Startup() => startup?.Invoke();
        internal override void Apply(float t) => apply(t);
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<object> steps = new List<object>();
        int index;

        /// <summary>
        /// This stub's Sequence never reads loops or ease, so SetLoops and SetEase on a sequence do
        /// nothing, unlike DOTween, where a sequence repeats and eases as a whole.
        /// </summary>
        internal override float Advance(float dt)
        {
            started = true;
            while (index < steps.Count)
            {
                object step = steps[index];
                if (step is TweenCallback callback)
                {
                    index++;
                    Host.Call(() => callback());
                    continue;
                }
                var tween = (Tween)step;
                float left = tween.TargetLost ? dt : tween.Advance(dt);
                if (left < 0) return -1;
                dt = left;
                index++;
            }
            return dt;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        static T Play<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        public static Sequence Sequence() => Play(new Sequence());

        /// <summary>A virtual tween: the setter gets from..to over the duration.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            Play(new Tweener { duration = duration, apply = t => setter(startValue + (endValue - startValue) * t) });

        internal static Tweener For(Transform target, float duration, Func<Action<float>> startup)
        {
            var tween = new Tweener { duration = duration, target = target };
            tween.startup = () => tween.apply = startup();
            return Play(tween);
        }

        internal static void Remove(Tween tween) => active.Remove(tween);

        internal static void Step(float dt)
        {
            foreach (Tween tween in active.ToArray())
            {
                if (tween.TargetLost)
                {
                    active.Remove(tween);
                    continue;
                }
                float left = 0;
                Host.Call(() => left = tween.Advance(dt));
                if (left >= 0) active.Remove(tween);
            }
        }

        public static void KillAll() => active.Clear();
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Remove(t);
            s.steps.Add(t);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.steps.Add(callback);
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOTween.For(target, duration, () =>
            {
                Vector3 from = target.localScale, to = new Vector3(endValue, endValue, endValue);
                return t => target.localScale = Vector3.Lerp(from, to, t);
            });

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.For(target, duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = Vector3.Lerp(from, endValue, t);
            });

        /// <summary>
        /// This stub lerps each Euler angle separately, so 350 to 10 degrees turns back 340
        /// degrees, unlike DOTween's default RotateMode.Fast, which takes the shortest way round.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.For(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                return t => target.eulerAngles = Vector3.Lerp(from, endValue, t);
            });
    }
}
