// Stand-in for the DOTween tweening package: the shortcuts the game calls, linear ease, advanced on engine frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo, Incremental }

    // A tween drives a few floats (a Vector3, a Color, one alpha or one coordinate) from the value
    // found when it starts to its end value.
    public class Tween
    {
        internal UnityEngine.Object target;
        internal Func<float[]> getter;
        internal Action<float[]> setter;
        internal float[] value;          // the end value, or the amount to add when relative
        internal float duration;
        internal bool relative;
        internal bool snapping;
        internal int loops = 1;          // -1: endless
        internal LoopType loopType = LoopType.Restart;

        internal bool started;
        internal bool playing = true;
        internal bool finished;
        internal double elapsed;
        float[] start;
        float[] end;

        const double Epsilon = 1e-5;

        internal void Begin()
        {
            start = getter();
            end = new float[start.Length];
            for (int i = 0; i < start.Length; i++)
                end[i] = relative ? start[i] + value[i] : value[i];
            started = true;
        }

        internal void Advance(float dt)
        {
            if (!started) Begin();
            if (duration <= 0f)
            {
                ApplyAt(Math.Max(loops, 1) - 1, 1.0);
                finished = true;
                return;
            }
            elapsed += dt;
            int k = (int)Math.Floor((elapsed + Epsilon) / duration);
            if (loops != -1 && k >= loops)
            {
                ApplyAt(loops - 1, 1.0);
                finished = true;
                return;
            }
            double t = (elapsed - (double)k * duration) / duration;
            ApplyAt(k, Math.Min(1.0, Math.Max(0.0, t)));
        }

        internal void Rewind()
        {
            elapsed = 0;
            if (started) ApplyAt(0, 0.0);
        }

        /// <summary>
        /// Progress within each loop is linear in time, unlike DOTween, whose default ease is
        /// OutQuad.
        /// </summary>
        void ApplyAt(int loop, double t)
        {
            var v = new float[start.Length];
            for (int i = 0; i < v.Length; i++)
            {
                double d = end[i] - start[i];
                double x;
                switch (loopType)
                {
                    case LoopType.Yoyo:
                        x = loop % 2 == 0 ? start[i] + t * d : end[i] - t * d;
                        break;
                    case LoopType.Incremental:
                        x = start[i] + (loop + t) * d;
                        break;
                    default:
                        x = start[i] + t * d;
                        break;
                }
                v[i] = snapping ? (float)Math.Round(x) : (float)x;
            }
            setter(v);
        }

        // Called when SetRelative arrives after a zero-duration tween was already applied at creation.
        internal void Reapply()
        {
            if (started && duration <= 0f)
            {
                Begin();
                ApplyAt(0, 1.0);
            }
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t != null && !t.relative)
            {
                t.relative = true;
                t.Reapply();
            }
            return t;
        }

        /// <summary>
        /// This stub applies the loop settings even after the tween has started, unlike DOTween,
        /// where SetLoops has no effect on a started tween.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null) return t;
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Add(target, duration, V3(endValue),
                () => V3(target.localScale),
                v => target.localScale = new Vector3(v[0], v[1], v[2]));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Tweener t = TweenRunner.Add(target, duration, new[] { endValue },
                () => new[] { target.position.x },
                v => { Vector3 p = target.position; target.position = new Vector3(v[0], p.y, p.z); },
                snapping);
            return t;
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Add(target, duration, V3(endValue),
                () => V3(target.localEulerAngles),
                v => target.localEulerAngles = new Vector3(v[0], v[1], v[2]));
        }

        /// <summary>Text and Image fade alike: their colour's alpha.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenRunner.Add(target, duration, new[] { endValue },
                () => new[] { target.color.a },
                v => { Color c = target.color; c.a = v[0]; target.color = c; });
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return TweenRunner.Add(target, duration, new[] { endValue.r, endValue.g, endValue.b, endValue.a },
                () => { Color c = target.color; return new[] { c.r, c.g, c.b, c.a }; },
                v => target.color = new Color(v[0], v[1], v[2], v[3]));
        }

        // Pause / play / restart every live tween whose target is this object; returns how many.
        public static int DOPause(this Component target)
        {
            int n = 0;
            foreach (Tween t in TweenRunner.Of(target)) { t.playing = false; n++; }
            return n;
        }

        public static int DOPlay(this Component target)
        {
            int n = 0;
            foreach (Tween t in TweenRunner.Of(target)) { t.playing = true; n++; }
            return n;
        }

        /// <summary>
        /// includeDelay is ignored because tweens here have no delay, unlike DOTween, which can
        /// replay a tween's delay on restart.
        /// </summary>
        public static int DORestart(this Component target, bool includeDelay = false)
        {
            int n = 0;
            foreach (Tween t in TweenRunner.Of(target)) { t.Rewind(); t.playing = true; n++; }
            return n;
        }

        // Stops every live tween of this object where it stands; returns how many.
        public static int DOKill(this Component target)
        {
            int n = 0;
            foreach (Tween t in TweenRunner.Of(target)) { t.finished = true; n++; }
            return n;
        }

        static float[] V3(Vector3 v) { return new[] { v.x, v.y, v.z }; }
    }

    // The list of live tweens, advanced once per engine frame by the scaled frame step.
    internal static class TweenRunner
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenRunner()
        {
            Engine.Ticked += Tick;
            Engine.Resetting += () => tweens.Clear();
        }

        internal static Tweener Add(UnityEngine.Object target, float duration, float[] value,
            Func<float[]> getter, Action<float[]> setter, bool snapping = false)
        {
            var t = new Tweener
            {
                target = target, duration = duration, value = value,
                getter = getter, setter = setter, snapping = snapping
            };
            if ((object)target == null) return t;   // nothing to drive; like DOTween, no exception here
            tweens.Add(t);
            if (duration <= 0f)
            {
                // Zero duration: the end value is set at once (and again on the next frame, so it
                // wins over older tweens of the same target).
                t.Advance(0f);
                t.finished = false;
            }
            return t;
        }

        internal static List<Tween> Of(Component target)
        {
            var found = new List<Tween>();
            if ((object)target == null) return found;
            foreach (Tween t in tweens)
                if (!t.finished && ReferenceEquals(t.target, target) && t.target != null)
                    found.Add(t);
            return found;
        }

        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.finished || t.target == null) { tweens.Remove(t); continue; }
                if (!t.playing) continue;
                t.Advance(dt);
                if (t.finished) tweens.Remove(t);
            }
        }
    }
}
