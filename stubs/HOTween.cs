// Stand-in for HOTween (Holoville.HOTween), which can't be had here: tweens that move a
// target's property or field along an ease, frame by frame on the UnityEngine stand-in's
// clock, and sequences that play tweens and callbacks at set times.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }

    public abstract class ABSTweenComponent
    {
        internal float startTime = Time.time;

        /// <summary>Goes to t seconds after the start; true once it is over.</summary>
        internal abstract bool Goto(float t);
    }
}

namespace Holoville.HOTween
{
    /// <summary>
    /// Only three ease curves exist here (linear, k² and k(2−k) over the elapsed fraction k), while
    /// HOTween offers many more.
    /// </summary>
    public enum EaseType { Linear, EaseInQuad, EaseOutQuad }

    public static class HOTween
    {
        internal static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();

        static HOTween()
        {
            Frames.Update += Update;
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var tweener = new Tweener(target, duration, parms);
            running.Add(tweener);
            return tweener;
        }

        private static void Update()
        {
            foreach (var tween in running.ToArray())
            {
                if (tween.startTime < Time.time && tween.Goto(Time.time - tween.startTime))
                {
                    running.Remove(tween);
                }
            }
        }
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback function)
        {
            onComplete = function;
            return this;
        }
    }

    public class Tweener : ABSTweenComponent
    {
        private readonly object target;
        private readonly float duration;
        private readonly TweenParms parms;
        private object[] from;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        internal override bool Goto(float t)
        {
            from = from ?? parms.props.Select(p => Get(p.Key)).ToArray();
            float k = t + 1e-4f >= duration ? 1f : t / duration;
            float e = parms.ease == EaseType.Linear ? k : parms.ease == EaseType.EaseInQuad ? k * k : k * (2f - k);
            for (int i = 0; i < from.Length; i++)
            {
                Set(parms.props[i].Key, Lerp(from[i], parms.props[i].Value, e));
            }
            if (k < 1f) return false;
            parms.onComplete?.Invoke();
            return true;
        }

        private object Get(string name)
        {
            var property = target.GetType().GetProperty(name);
            return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
        }

        private void Set(string name, object value)
        {
            var property = target.GetType().GetProperty(name);
            if (property != null) property.SetValue(target, value);
            else target.GetType().GetField(name).SetValue(target, value);
        }

        /// <summary>
        /// Only Vector3, Color and values convertible to float can be tweened here; HOTween also
        /// tweens types such as Vector2 and Quaternion, which this conversion throws on.
        /// </summary>
        private static object Lerp(object from, object to, float e)
        {
            if (to is Vector3 v)
            {
                var f = (Vector3)from;
                return new Vector3(L(f.x, v.x, e), L(f.y, v.y, e), L(f.z, v.z, e));
            }
            if (to is Color c)
            {
                var f = (Color)from;
                return new Color(L(f.r, c.r, e), L(f.g, c.g, e), L(f.b, c.b, e), L(f.a, c.a, e));
            }
            return L(Convert.ToSingle(from), Convert.ToSingle(to), e);
        }

        private static float L(float from, float to, float e) => e >= 1f ? to : from + (to - from) * e;
    }

    public class Sequence : ABSTweenComponent
    {
        private readonly List<KeyValuePair<float, Func<float, bool>>> items = new List<KeyValuePair<float, Func<float, bool>>>();

        public void Insert(float time, ABSTweenComponent tween)
        {
            HOTween.running.Remove(tween);
            items.Add(new KeyValuePair<float, Func<float, bool>>(time, tween.Goto));
        }

        public void InsertCallback(float time, TweenDelegate.TweenCallback callback)
        {
            items.Add(new KeyValuePair<float, Func<float, bool>>(time, t => { callback(); return true; }));
        }

        public void Play()
        {
            startTime = Time.time;
            HOTween.running.Add(this);
        }

        internal override bool Goto(float t)
        {
            items.RemoveAll(item => t + 1e-4f >= item.Key && item.Value(t - item.Key));
            return items.Count == 0;
        }
    }
}
