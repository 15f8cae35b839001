// Stand-in for DOTween (the tween engine): tweens kept in one list and advanced every frame on scaled time
// (UnityEngine.Player.onFrame, Time.deltaTime). Only what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);
}

namespace DG.Tweening.Plugins.Options
{
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three of DOTween's eases exist here, and Evaluate treats any value it does not list as
    /// Linear.
    /// </summary>
    public enum Ease { Linear, OutBack, InBack }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { FastBeyond360 }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Player.onFrame += Update;
        }

        public static void Add(Tween tween)
        {
            tweens.Add(tween);
        }

        // Advances every live tween by the scaled frame time, then drops the finished, killed and orphaned ones.
        static void Update()
        {
            float dt = Time.deltaTime;
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween tween = tweens[i];
                if (!tween.active)
                    continue;
                if (tween.hasTarget && tween.target == null)
                {
                    tween.active = false;
                    continue;
                }
                try { tween.Step(dt); }
                catch (System.Exception e)
                {
                    tween.active = false;
                    Player.Report(e);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            // The setter's owner (e.g. the MonoBehaviour whose property is tweened) is the target when it is an engine object.
            Tween t = new Tween(setter.Target as Object, duration);
            int from = 0;
            t.onStart = () => { from = getter(); t.distance = Mathf.Abs(endValue - from); };
            t.onApply = k => setter((int)System.Math.Round(Tween.Lerp(from, endValue, k)));
            return t;
        }
    }

    public class Tween
    {
        public Object target;
        public bool hasTarget;
        public bool active = true;
        public float duration;
        public float delay;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        /// <summary>
        /// A new tween here eases Linear unless SetEase is called, whereas DOTween's default ease
        /// is OutQuad.
        /// </summary>
        public Ease ease = Ease.Linear;
        public bool speedBased;
        public TweenCallback onComplete;

        // Set by the shortcut that made the tween: read the start values, apply the eased position k (0..1, may overshoot).
        public System.Action onStart;
        public System.Action<float> onApply;
        public float distance;

        bool started;
        float elapsed;
        int completedLoops;

        public Tween(Object target, float duration)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.duration = duration;
            DOTween.Add(this);
        }

        void Begin()
        {
            started = true;
            if (onStart != null)
                onStart();
            if (speedBased)
                duration = duration > 0f ? distance / duration : 0f;
        }

        public void Step(float dt)
        {
            if (!started)
            {
                delay -= dt;
                if (delay > 0f)
                    return;
                dt = -delay;
                Begin();
            }
            elapsed += dt;
            while (duration <= 0f || elapsed >= duration)
            {
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    Finish();
                    return;
                }
                if (duration <= 0f)
                {
                    elapsed = 0f;
                    break;
                }
                elapsed -= duration;
            }
            float p = duration > 0f ? elapsed / duration : 1f;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1)
                p = 1f - p;
            onApply(Evaluate(ease, p));
        }

        // Puts the target at the end of the last loop, fires OnComplete and drops the tween.
        public void Finish()
        {
            if (!started)
                Begin();
            int last = loops > 0 ? loops - 1 : 0;
            float p = loopType == LoopType.Yoyo && last % 2 == 1 ? 0f : 1f;
            onApply(Evaluate(ease, p));
            active = false;
            if (onComplete != null)
                onComplete();
        }

        public static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.OutBack:
                    t = t - 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InBack:
                    return t * t * ((s + 1f) * t - s);
                default:
                    return t;
            }
        }

        public static float Lerp(float a, float b, float k)
        {
            return a + (b - a) * k;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float k)
        {
            return new Vector3(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k), Lerp(a.z, b.z, k));
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            float x = b.x - a.x;
            float y = b.y - a.y;
            float z = b.z - a.z;
            return Mathf.Sqrt(x * x + y * y + z * z);
        }
    }

    public static class TweenExtensions
    {
        public static Tween SetEase(this Tween t, Ease ease)
        {
            t.ease = ease;
            return t;
        }

        public static Tween SetLoops(this Tween t, int loops, LoopType loopType)
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static Tween SetDelay(this Tween t, float delay)
        {
            t.delay = delay;
            return t;
        }

        // The duration given to the shortcut is then read as a speed (units per second).
        public static Tween SetSpeedBased(this Tween t, bool isSpeedBased)
        {
            t.speedBased = isSpeedBased;
            return t;
        }

        public static Tween OnComplete(this Tween t, TweenCallback action)
        {
            t.onComplete = action;
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
                return;
            if (complete)
                t.Finish();
            else
                t.active = false;
        }

        public static void Complete(this Tween t)
        {
            if (t == null || !t.active)
                return;
            t.Finish();
        }
    }
}
