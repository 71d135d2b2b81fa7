// Stand-in for DOTween (outside code): real tweens that advance with the frames, with the delays,
// eases, From and onComplete that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only these eight eases exist in this stub, where DOTween has many more. OutQuad, which is
    /// also the default, is handled by the default branch of Curve.
    /// </summary>
    public enum Ease { Linear, InSine, OutSine, OutQuad, InQuint, InBack, OutBack, InOutExpo }

    public abstract class Tweener
    {
        public TweenCallback onComplete;
        internal float delay, duration, elapsed;
        internal Ease ease = Ease.OutQuad;

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetDelay(float d) { delay = d; return this; }
        /// <summary>Jumps to the given value now and tweens back to where the target was.</summary>
        public abstract Tweener From();

        internal abstract void Apply(float t, bool first);

        /// <summary>False once it has finished.</summary>
        internal bool Step(float dt)
        {
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return true;
                dt = -delay;
            }
            bool first = elapsed == 0;
            elapsed += dt;
            float t = duration <= 0 ? 1f : Math.Min(elapsed / duration, 1f);
            Apply(Curve(ease, t), first);
            if (t < 1f) return true;
            onComplete?.Invoke();
            return false;
        }

        static float Curve(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutExpo:
                    if (t <= 0 || t >= 1) return t;
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, -20 * t + 10) / 2;
                default: return t * (2 - t);
            }
        }
    }

    class Tweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        T start, end;
        bool fromSet;

        internal Tweener(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
        }

        public override Tweener From()
        {
            start = end;
            end = getter();
            fromSet = true;
            setter(start);
            return this;
        }

        internal override void Apply(float t, bool first)
        {
            if (first && !fromSet) start = getter();
            setter(lerp(start, end, t));
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Make(getter, setter, endValue, duration, Vector3.Lerp);

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            var t = new Tweener<T>(getter, setter, end, duration, lerp);
            tweens.Add(t);
            return t;
        }

        internal static Tweener Float(DOGetter<float> getter, DOSetter<float> setter, float end, float duration) =>
            Make(getter, setter, end, duration, (a, b, t) => a + (b - a) * t);

        /// <summary>Called by the frame: every tween goes on by dt.</summary>
        internal static void Step(float dt)
        {
            // Tweens here move only when Host.Frame calls Step with the fixed frame time, while
            // DOTween drives its own update every frame. A tween that finishes is dropped after
            // its onComplete runs.
            foreach (Tweener t in tweens.ToList())
            {
                if (!t.Step(dt)) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOTween.To(() => target.localScale, v => target.localScale = v, Vector3.one * endValue, duration);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Float(() => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);

        public static Tweener DOMove(this Rigidbody target, Vector3 endValue, float duration) =>
            DOTween.To(() => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration) =>
            DOTween.Float(() => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            DOTween.Float(() => target.color.a, a => target.color.a = a, endValue, duration);

        public static Tweener DOFade(this Text target, float endValue, float duration) =>
            DOTween.Float(() => target.color.a, a => target.color.a = a, endValue, duration);

        public static Tweener DOFade(this TMP_Text target, float endValue, float duration) =>
            DOTween.Float(() => target.color.a, a => target.color.a = a, endValue, duration);
    }
}
