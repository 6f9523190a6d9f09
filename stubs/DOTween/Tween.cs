// Stand-in for DOTween (DG.Tweening): tweens advanced by the stand-in host's frames, ending on their target values.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Runs tweens from a hidden runner object that persists across scenes, whose Update steps
    /// every registered tween by scaled or unscaled frame time. Each tween waits out its delay,
    /// captures its start value on its first step, eases its normalized position and writes the
    /// interpolated value through a setter, writing the exact end value on the last step. Sequences
    /// take over their nested tweens, drive them from their own timeline and kill them when they
    /// are killed. Finished, killed or target-destroyed tweens are dropped after each step, and
    /// destroying the runner discards every tween.
    /// </summary>
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        OutExpo,
        OutBack,
        InOutElastic
    }

    public abstract class Tween
    {
        private const float EndTolerance = 1e-5f;

        internal float duration;
        internal float delay;
        internal float delayElapsed;
        internal float position;
        internal bool started;
        internal bool completed;
        internal bool killed;
        internal bool isSequenced;
        internal bool ignoreTimeScale;
        internal Ease ease;
        internal object target;
        internal TweenCallback onComplete;
        internal TweenCallback onUpdate;

        internal Tween(Ease ease)
        {
            this.ease = ease;
        }

        internal void Advance(float deltaTime)
        {
            if (killed)
            {
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += deltaTime;
                if (delayElapsed < delay)
                {
                    return;
                }
                deltaTime = delayElapsed - delay;
                delayElapsed = delay;
            }
            Goto(position + deltaTime);
        }

        internal void Goto(float time)
        {
            if (killed || completed)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            position = Math.Min(Math.Max(time, 0f), duration);
            bool end = position >= duration - EndTolerance;
            float eased = end ? 1f : Easing.Evaluate(ease, position / duration);
            Render(position, eased, end);
            onUpdate?.Invoke();
            if (end && !killed)
            {
                completed = true;
                onComplete?.Invoke();
                if (!isSequenced && !killed)
                {
                    killed = true;
                    OnKilled();
                }
            }
        }

        internal virtual void Startup()
        {
        }

        internal abstract void Render(float time, float eased, bool end);

        internal void DoKill(bool complete)
        {
            if (killed)
            {
                return;
            }
            if (complete && !completed)
            {
                Goto(duration);
            }
            if (!killed)
            {
                killed = true;
                OnKilled();
            }
        }

        internal virtual void OnKilled()
        {
        }

        internal bool TargetDestroyed()
        {
            return target is UnityEngine.Object unityObject && unityObject == null;
        }
    }

    public class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float, bool> apply;

        internal Tweener(float duration, Action startup, Action<float, bool> apply) : base(DOTween.defaultEaseType)
        {
            this.duration = Math.Max(duration, 0f);
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup()
        {
            startup?.Invoke();
        }

        internal override void Render(float time, float eased, bool end)
        {
            apply?.Invoke(eased, end);
        }
    }

    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> items = new List<Item>();

        internal Sequence() : base(Ease.Linear)
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        private Sequence Insert(float atPosition, Tween t)
        {
            if (t == null || t.killed)
            {
                return this;
            }
            t.isSequenced = true;
            DOTween.Unregister(t);
            items.Add(new Item { start = atPosition, tween = t });
            duration = Math.Max(duration, atPosition + t.delay + t.duration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += Math.Max(interval, 0f);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { start = duration, callback = callback });
            return this;
        }

        /// <summary>
        /// The eased value is ignored here, so SetEase on a Sequence changes nothing in this stub,
        /// whereas DOTween applies a sequence's ease to its whole timeline as if it were a single
        /// tween.
        /// </summary>
        internal override void Render(float time, float eased, bool end)
        {
            for (int i = 0; i < items.Count && !killed; i++)
            {
                Item item = items[i];
                if (time < item.start && !end)
                {
                    continue;
                }
                if (item.tween != null)
                {
                    float local = time - item.start - item.tween.delay;
                    if (local >= 0f || end)
                    {
                        item.tween.Goto(end ? item.tween.duration : local);
                    }
                }
                else if (!item.fired)
                {
                    item.fired = true;
                    item.callback?.Invoke();
                }
            }
        }

        internal override void OnKilled()
        {
            foreach (Item item in items)
            {
                if (item.tween != null)
                {
                    item.tween.killed = true;
                }
            }
        }
    }

    internal static class Easing
    {
        public static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine:
                    return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.OutBack:
                    {
                        float u = t - 1f;
                        return 1f + (back + 1f) * u * u * u + back * u * u;
                    }
                case Ease.InOutElastic:
                    {
                        if (t <= 0f || t >= 1f)
                        {
                            return t <= 0f ? 0f : 1f;
                        }
                        double c = 2 * Math.PI / 4.5;
                        double s = Math.Sin((20 * t - 11.125) * c);
                        return t < 0.5f
                            ? (float)(-Math.Pow(2, 20 * t - 10) * s / 2)
                            : (float)(Math.Pow(2, -20 * t + 10) * s / 2 + 1);
                    }
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
        }

        private void OnDestroy()
        {
            DOTween.RunnerDestroyed(this);
        }
    }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;

        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenRunner runner;

        public static void Init()
        {
            EnsureRunner();
        }

        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return Register(new Tweener(duration, () => from = getter(),
                (e, end) => setter(end ? endValue : from + (endValue - from) * e)));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return Register(new Tweener(duration, () => from = getter(),
                (e, end) => setter(end ? endValue : new Vector3(
                    from.x + (endValue.x - from.x) * e,
                    from.y + (endValue.y - from.y) * e,
                    from.z + (endValue.z - from.z) * e))));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            Color from = default;
            return Register(new Tweener(duration, () => from = getter(),
                (e, end) => setter(end ? endValue : new Color(
                    from.r + (endValue.r - from.r) * e,
                    from.g + (endValue.g - from.g) * e,
                    from.b + (endValue.b - from.b) * e,
                    from.a + (endValue.a - from.a) * e))));
        }

        internal static Tweener ToRotation(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration)
        {
            Quaternion from = default;
            return Register(new Tweener(duration, () => from = getter(),
                (e, end) => setter(end ? endValue : Quaternion.SlerpUnclamped(from, endValue, e))));
        }

        /// <summary>
        /// Tweens are matched only by target here, because the stub has no tween ids; DOTween's
        /// Kill also kills tweens whose id equals the argument.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> targeted = tweens.FindAll(t => !t.killed && Equals(t.target, targetOrId));
            targeted.ForEach(t => t.DoKill(complete));
            return targeted.Count;
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            EnsureRunner();
            tweens.Add(tween);
            return tween;
        }

        internal static void Unregister(Tween tween)
        {
            tweens.Remove(tween);
        }

        private static void EnsureRunner()
        {
            if (runner != null)
            {
                return;
            }
            if (!ReferenceEquals(runner, null))
            {
                tweens.Clear();
            }
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenRunner>();
        }

        internal static void RunnerDestroyed(DOTweenRunner destroyed)
        {
            if (ReferenceEquals(runner, destroyed))
            {
                runner = null;
                tweens.Clear();
            }
        }

        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            Tween[] current = tweens.ToArray();
            foreach (Tween tween in current)
            {
                if (!tween.killed && tween.TargetDestroyed())
                {
                    tween.DoKill(false);
                }
                if (tween.killed)
                {
                    continue;
                }
                try
                {
                    tween.Advance(tween.ignoreTimeScale ? unscaledDeltaTime : deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    tween.DoKill(false);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float value = from;
            return DOTween.To(() => value, x =>
            {
                value = x;
                onVirtualUpdate?.Invoke(x);
            }, to, duration);
        }

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(delay);
            sequence.onComplete = callback;
            sequence.ignoreTimeScale = ignoreTimeScale;
            return sequence;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.ease = ease == Ease.Unset ? DOTween.defaultEaseType : ease;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.started)
            {
                t.delay = Math.Max(delay, 0f);
            }
            return t;
        }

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
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            t?.DoKill(complete);
        }
    }
}
