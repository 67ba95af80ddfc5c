// Stand-in for DOTween: tweens, sequences and delayed calls advanced by a hidden runner in the engine's player loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only two eases and two loop types exist here, whereas DOTween has many more eases and also
    /// LoopType.Incremental.
    /// </summary>
    public enum Ease { Linear, InOutSine }

    public enum LoopType { Restart, Yoyo }

    public enum UpdateType { Normal, Fixed }

    public class Tween
    {
        internal object target, id;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        /// <summary>
        /// Ease defaults to Linear here because it is the enum's first value, whereas DOTween
        /// starts tweens with Ease.OutQuad unless told otherwise.
        /// </summary>
        internal Ease ease;
        internal UpdateType updateType;
        internal bool unscaled, killed;
        internal TweenCallback onComplete;

        // Moves the tween to a time within one loop; the ease is applied here.
        internal void Goto(float time)
        {
            float p = duration > 0 ? time / duration : 1;
            if (ease == Ease.InOutSine && p < 1)
            {
                p = (float)(1 - Math.Cos(Math.PI * p)) / 2;
            }
            Apply(p * duration);
        }

        internal virtual void Apply(float time)
        {
        }

        // A tween whose target object was destroyed is killed.
        internal virtual bool Dead
        {
            get { return target is UnityEngine.Object o && !o; }
        }

        // Advances by dt; returns true once the tween has ended (OnComplete called).
        internal bool Tick(float dt)
        {
            if (Dead)
            {
                killed = true;
                return true;
            }
            elapsed += dt;
            if (loops >= 0 && elapsed >= duration * loops)
            {
                Finish();
                return true;
            }
            int loop = duration > 0 ? (int)(elapsed / duration) : 0;
            float t = elapsed - loop * duration;
            Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - t : t);
            return false;
        }

        internal void Finish()
        {
            killed = true;
            Goto(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : duration);
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    public class Tweener : Tween
    {
        internal Action init;
        internal Action<float> setter;

        internal override void Apply(float time)
        {
            if (init != null)
            {
                init();
                init = null;
            }
            setter(duration > 0 ? time / duration : 1);
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> offsets = new List<float>();

        public Sequence Append(Tween t)
        {
            DOTween.Runner.tweens.Remove(t);
            children.Add(t);
            offsets.Add(duration);
            // Only one loop of the child is counted, and the child's loops are not played inside
            // this sequence. DOTween adds a child's full length including its loops.
            duration += t.duration;
            return this;
        }

        internal override bool Dead
        {
            get { return children.Exists(c => c.Dead); }
        }

        internal override void Apply(float time)
        {
            // Children that have begun are placed in order, so the one holding `time` is placed last.
            for (int i = 0; i < children.Count; i++)
            {
                if (offsets[i] <= time)
                {
                    // Children are only positioned, never ticked or finished, so their OnComplete
                    // callbacks do not run. DOTween fires nested callbacks as the sequence plays
                    // through them.
                    children[i].Goto(Math.Min(time - offsets[i], children[i].duration));
                }
            }
        }
    }

    public static class DOTween
    {
        static TweenRunner runner;

        internal static TweenRunner Runner
        {
            get
            {
                if (!runner)
                {
                    GameObject go = new GameObject("[DOTween]");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    runner = go.AddComponent<TweenRunner>();
                }
                return runner;
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Runner.tweens.Add(t);
            return t;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Stops the tweens whose target or id is targetOrId; OnComplete runs only when complete is true.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in Runner.tweens.ToArray())
            {
                if (!t.killed && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    Runner.tweens.Remove(t);
                    n++;
                    if (complete)
                    {
                        t.Finish();
                    }
                    t.killed = true;
                }
            }
            return n;
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Tick(UpdateType type, float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && t.updateType == type && t.Tick(t.unscaled ? Time.unscaledDeltaTime : dt))
                {
                    tweens.Remove(t);
                }
            }
        }

        void FixedUpdate()
        {
            Tick(UpdateType.Fixed, Time.fixedDeltaTime);
        }

        void Update()
        {
            Tick(UpdateType.Normal, Time.deltaTime);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { duration = delay, onComplete = callback, unscaled = ignoreTimeScale });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            t.updateType = updateType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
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
        // The start value is read when the tween first plays; f = 1 gives the end value exactly.
        static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            T start = default(T);
            t.init = () => start = get();
            t.setter = f => set(f >= 1 ? end : lerp(start, end, f));
            return DOTween.Add(t);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.Lerp);
        }

        // Turns each Euler angle the short way round and ends on Quaternion.Euler(endValue).
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration,
                (a, b, f) => new Vector3(Turn(a.x, b.x, f), Turn(a.y, b.y, f), Turn(a.z, b.z, f)));
        }

        static float Turn(float a, float b, float f)
        {
            float d = ((b - a) % 360 + 540) % 360 - 180;
            return a + d * f;
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return To(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return To(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a),
                endValue, duration, (a, b, f) => a + (b - a) * f);
        }
    }
}
