// Plain stand-in for DOTween, written for this project. It is not DOTween: a tween moves linearly
// over scaled time, and a sequence plays its parts one after another.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum AxisConstraint { None }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Action begin;
        internal Action<float> apply;
        internal bool started, killed;

        // Advances by dt and tells whether the tween has finished.
        internal virtual bool Step(float dt)
        {
            if (!started) { started = true; begin?.Invoke(); }
            elapsed += dt;
            apply?.Invoke(duration <= 0 ? 1 : Math.Min(1, elapsed / duration));
            return elapsed >= duration - 1e-5f;
        }
        internal bool Lost => killed || (!(target is null) && target == null);
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            parts.Add(t);
            return this;
        }
        public Sequence AppendInterval(float interval) => Append(new Tween { duration = interval });
        internal override bool Step(float dt)
        {
            // Time left over when a part ends is dropped (dt becomes 0), so each part can add up
            // to a frame; DOTween lays parts on one timeline and carries that time on.
            while (parts.Count > 0 && (parts[0].Lost || parts[0].Step(dt))) { parts.RemoveAt(0); dt = 0; }
            return parts.Count == 0;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        public static Sequence Sequence() => Play(new Sequence());

        internal static T Play<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }
        internal static void Update(float dt)
        {
            foreach (Tween t in active.ToArray())
                if (t.Lost || t.Step(dt)) active.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        // Safe on null, as DOTween's own Kill extension is.
        public static void Kill(this Tween t, bool complete = false)
        {
            // The complete argument is ignored and the tween stops where it is; DOTween's
            // Kill(true) first sets the tween's end values.
            if (t != null) t.killed = true;
        }

        static Tween To(UnityEngine.Object target, float duration, Func<Action<float>> from) =>
            DOTween.Play(new Tween { target = target, duration = duration }.Begin(from));
        static Tween Begin(this Tween t, Func<Action<float>> from)
        {
            t.begin = () => t.apply = from();
            return t;
        }

        public static Tween DOScale(this Transform t, Vector3 end, float duration) =>
            To(t, duration, () => { Vector3 s = t.localScale; return k => t.localScale = Vector3.Lerp(s, end, k); });
        public static Tween DOScale(this Transform t, float end, float duration) => t.DOScale(Vector3.one * end, duration);
        public static Tween DOLocalMoveX(this Transform t, float end, float duration) =>
            To(t, duration, () => { float s = t.localPosition.x; return k => t.localPosition.x = s + (end - s) * k; });
        public static Tween DOLocalMoveY(this Transform t, float end, float duration) =>
            To(t, duration, () => { float s = t.localPosition.y; return k => t.localPosition.y = s + (end - s) * k; });
        public static Tween DOLookAt(this Transform t, Vector3 towards, float duration, AxisConstraint axis) =>
            To(t, duration, () =>
            {
                Vector3 s = t.eulerAngles, e = Quaternion.LookRotation(towards - t.position).eulerAngles;
                Vector3 turn = new Vector3(Mathf.Repeat(e.x - s.x + 180, 360) - 180, Mathf.Repeat(e.y - s.y + 180, 360) - 180, 0);
                return k => t.eulerAngles = s + turn * k;
            });
        public static Tween DOColor(this Graphic g, Color end, float duration) =>
            To(g, duration, () => { Color s = g.color; return k => g.color = Color.Lerp(s, end, k); });
    }
}
