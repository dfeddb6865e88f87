// Stand-in for DOTween (tweens really interpolate with their easing on the host loop's scaled/unscaled time and fire OnComplete; no sequences, loops or plugins).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    /// <summary>
    /// Only eight eases exist here; DOTween's Ease has many more and starts with Unset, so a cast
    /// number gives a different ease.
    /// </summary>
    public enum Ease { Linear, OutSine, InOutSine, OutQuad, OutCubic, OutExpo, InBack, OutBack }

    // Penner easing formulas (back overshoot 1.70158).
    internal static class EaseMath
    {
        const float S = 1.70158f;
        public static float Evaluate(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
                case Ease.OutExpo: return t == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InBack: return t * t * ((S + 1f) * t - S);
                case Ease.OutBack: { float u = t - 1f; return u * u * ((S + 1f) * u + S) + 1f; }
                default: return t * (2f - t); // OutQuad (DOTween's default ease)
            }
        }
    }

    public abstract class Tween
    {
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate, playing = true, started, active = true;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal bool hasTarget;

        internal abstract void Begin();
        internal abstract void Apply(float eased);

        internal void Step(float dt)
        {
            if (hasTarget && target == null) { active = false; return; }
            if (!playing) return;
            if (!started)
            {
                if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
                started = true;
                Begin();
            }
            elapsed += dt;
            float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
            Apply(EaseMath.Evaluate(ease, t));
            if (t >= 1f) Finish();
        }

        internal void Finish()
        {
            active = false;
            if (onComplete != null) onComplete();
        }
    }

    public abstract class Tweener : Tween { }

    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T end;
        T start;

        public TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.end = end; this.duration = duration; this.lerp = lerp;
        }
        internal override void Begin() { start = getter(); }
        internal override void Apply(float eased) { setter(lerp(start, end, eased)); }
    }

    internal static class TweenManager
    {
        internal static readonly List<Tween> Tweens = new List<Tween>();

        static TweenManager()
        {
            Host.OnTweens += Update;
            Host.OnReset += () => { foreach (var t in Tweens) t.active = false; Tweens.Clear(); };
        }

        static void Update(float scaledDt, float unscaledDt)
        {
            foreach (var t in Tweens.ToArray())
                if (t.active) t.Step(t.isIndependentUpdate ? unscaledDt : scaledDt);
            Tweens.RemoveAll(t => !t.active);
        }

        internal static Tweener Add<T>(DOGetter<T> g, DOSetter<T> s, T end, float duration, Func<T, T, float, T> lerp, UnityEngine.Object target = null)
        {
            var tw = new TweenerCore<T>(g, s, end, duration, lerp) { target = target, hasTarget = target is not null };
            Tweens.Add(tw);
            return tw;
        }

        internal static float F(float a, float b, float t) => a + (b - a) * t;
        internal static Vector2 V2(Vector2 a, Vector2 b, float t) => new Vector2(F(a.x, b.x, t), F(a.y, b.y, t));
        internal static Vector3 V3(Vector3 a, Vector3 b, float t) => new Vector3(F(a.x, b.x, t), F(a.y, b.y, t), F(a.z, b.z, t));
        internal static Color C(Color a, Color b, float t) => new Color(F(a.r, b.r, t), F(a.g, b.g, t), F(a.b, b.b, t), F(a.a, b.a, t));
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => TweenManager.Add(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => TweenManager.Add(getter, setter, endValue, duration, TweenManager.F);
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => TweenManager.Add(getter, setter, endValue, duration, TweenManager.V2);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => TweenManager.Add(getter, setter, endValue, duration, TweenManager.V3);
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => TweenManager.Add(getter, setter, endValue, duration, TweenManager.C);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        // complete=true jumps to the end value and fires OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.active) return;
            if (!complete) { t.active = false; return; }
            if (!t.started) { t.started = true; t.Begin(); }
            t.Apply(1f);
            t.Finish();
        }
        public static bool IsPlaying(this Tween t) => t.active && t.playing;
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here and in the other move and size shortcuts, though
        /// DOValue below honours it; in DOTween, snapping rounds the tweened values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => TweenManager.Add(() => target.position, x => target.position = x, endValue, duration, TweenManager.V3, target);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => TweenManager.Add(() => target.localPosition, x => target.localPosition = x, endValue, duration, TweenManager.V3, target);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => TweenManager.Add(() => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, TweenManager.F, target);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => TweenManager.Add(() => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, TweenManager.F, target);
        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
            => TweenManager.Add(() => target.GetColor(property), x => target.SetColor(property, x), endValue, duration, TweenManager.C, target);
        public static Tweener DOIntensity(this Light target, float endValue, float duration)
            => TweenManager.Add(() => target.intensity, x => target.intensity = x, endValue, duration, TweenManager.F, target);
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
            => TweenManager.Add(() => target.fillAmount, x => target.fillAmount = x, endValue, duration, TweenManager.F, target);
        public static Tweener DOColor(this Image target, Color endValue, float duration)
            => TweenManager.Add(() => target.color, x => target.color = x, endValue, duration, TweenManager.C, target);
        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
            => TweenManager.Add(() => target.value, x => target.value = snapping ? (float)Math.Round(x) : x, endValue, duration, TweenManager.F, target);
        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => TweenManager.Add(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, TweenManager.V2, target);
    }
}
