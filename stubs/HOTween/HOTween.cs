// Stand-in for HOTween (tweens named fields/properties by reflection with easing on the host loop and fire OnComplete; no sequences, loops or plugins).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// Only four ease types exist here; HOTween's EaseType has many more, such as the In and InOut
    /// variants, Elastic and Bounce.
    /// </summary>
    public enum EaseType { Linear, EaseOutSine, EaseOutQuad, EaseOutExpo }

    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float timeScale = 1f;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propName, object endVal) { props.Add(new KeyValuePair<string, object>(propName, endVal)); return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms TimeScale(float value) { timeScale = value; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
    }

    public class Tweener
    {
        sealed class PropTween
        {
            public Func<object> get; public Action<object> set; public Type type; public object start, end;
        }

        readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        readonly DG.Tweening.Ease ease;
        readonly List<PropTween> props = new List<PropTween>();
        float elapsed;
        bool started;
        internal bool active = true;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target; this.duration = duration; this.parms = parms;
            ease = (DG.Tweening.Ease)Enum.Parse(typeof(DG.Tweening.Ease), parms.ease.ToString().Replace("Ease", ""));
            const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var p in parms.props)
            {
                var pt = new PropTween();
                for (var t = target.GetType(); t != null && pt.get == null; t = t.BaseType)
                {
                    var f = t.GetField(p.Key, bf | BindingFlags.DeclaredOnly);
                    if (f != null) { pt.get = () => f.GetValue(target); pt.set = v => f.SetValue(target, v); pt.type = f.FieldType; continue; }
                    var pr = t.GetProperty(p.Key, bf | BindingFlags.DeclaredOnly);
                    if (pr != null) { pt.get = () => pr.GetValue(target); pt.set = v => pr.SetValue(target, v); pt.type = pr.PropertyType; }
                }
                if (pt.get == null) throw new MissingMemberException(target.GetType().Name, p.Key);
                pt.end = pt.type == typeof(float) ? Convert.ToSingle(p.Value) : p.Value;
                props.Add(pt);
            }
        }

        public void Kill() { active = false; }

        static object Lerp(Type type, object a, object b, float t)
        {
            if (type == typeof(float)) return DG.Tweening.TweenManager.F((float)a, (float)b, t);
            if (type == typeof(Vector3)) return DG.Tweening.TweenManager.V3((Vector3)a, (Vector3)b, t);
            if (type == typeof(Color)) return DG.Tweening.TweenManager.C((Color)a, (Color)b, t);
            if (type == typeof(Quaternion)) return Quaternion.Slerp((Quaternion)a, (Quaternion)b, t);
            // Only float, Vector3, Color and Quaternion members can be tweened here, and any other
            // type throws on the first Step; HOTween's plugins also cover types such as Vector2
            // and int.
            throw new NotSupportedException("HOTween stand-in cannot tween " + type.Name);
        }

        internal void Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null) { active = false; return; }
            if (!started) { started = true; foreach (var p in props) p.start = p.get(); }
            elapsed += dt * parms.timeScale;
            float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
            float e = DG.Tweening.EaseMath.Evaluate(ease, t);
            foreach (var p in props) p.set(Lerp(p.type, p.start, p.end, e));
            if (t < 1f) return;
            active = false;
            if (parms.onComplete != null) parms.onComplete();
        }
    }

    public static class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        // Real HOTween runs on Time.deltaTime. Here all HOTween tweens run on UNSCALED time: GamePlayManager
        // tweens its own "_timeScale" (copied into Time.timeScale) to 0 and later back to 1, and relies on
        // those tweens finishing (OnComplete clears its slow-motion flag), which scaled time would never reach.
        static HOTween()
        {
            Host.OnTweens += (scaledDt, unscaledDt) =>
            {
                foreach (var t in tweens.ToArray()) if (t.active) t.Step(unscaledDt);
                tweens.RemoveAll(t => !t.active);
            };
            Host.OnReset += () => { foreach (var t in tweens) t.active = false; tweens.Clear(); };
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var tw = new Tweener(target, duration, parms);
            tweens.Add(tw);
            return tw;
        }
    }
}
