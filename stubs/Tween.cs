// Stand-in for the Pixelplacement Tween plug-in: Position, LocalPosition, LocalScale and
// Shake interpolate a Transform over the stand-in's frames, after their delay, with the
// start and complete callbacks; StopAll ends every tween without completing it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pixelplacement
{
    public static class Tween
    {
        public enum LoopType { None, Loop, PingPong }

        class Running
        {
            public Transform target;
            public Func<Vector3> get;
            public Action<Vector3> set;
            public Vector3 start, end, intensity;
            public bool shake, begun;
            public float duration, delay, elapsed;
            public AnimationCurve curve;
            public LoopType loop;
            public Action startCallback, completeCallback;
        }

        static readonly List<Running> running = new List<Running>();
        static bool hooked;

        /// <summary>
        /// The obeyTimescale argument is ignored here, in the two methods below and in Shake: every
        /// tween advances by Time.deltaTime, whereas the plug-in uses unscaled time when it is
        /// false. These methods also return nothing, where the plug-in returns the tween it starts.
        /// </summary>
        public static void Position(Transform target, Vector3 endValue, float duration, float delay, AnimationCurve easeCurve = null, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
            => Add(target, () => target.position, v => target.position = v, endValue, duration, delay, easeCurve, loop, startCallback, completeCallback);

        public static void LocalPosition(Transform target, Vector3 endValue, float duration, float delay, AnimationCurve easeCurve = null, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
            => Add(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, delay, easeCurve, loop, startCallback, completeCallback);

        public static void LocalScale(Transform target, Vector3 endValue, float duration, float delay, AnimationCurve easeCurve = null, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
            => Add(target, () => target.localScale, v => target.localScale = v, endValue, duration, delay, easeCurve, loop, startCallback, completeCallback);

        // Shakes the local position around initialPosition, fading out, and settles there.
        public static void Shake(Transform target, Vector3 initialPosition, Vector3 intensity, float duration, float delay, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
        {
            Add(target, () => initialPosition, v => target.localPosition = v, initialPosition, duration, delay, null, loop, startCallback, completeCallback);
            running[running.Count - 1].shake = true;
            running[running.Count - 1].intensity = intensity;
        }

        public static void StopAll() => running.Clear();

        static void Add(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, float delay, AnimationCurve curve, LoopType loop, Action startCallback, Action completeCallback)
        {
            if (!hooked) { hooked = true; Engine.Frame += Tick; }
            running.RemoveAll(r => r.target == (object)target && r.set.Method == set.Method && !r.shake);
            running.Add(new Running { target = target, get = get, set = set, end = end, duration = duration, delay = delay, curve = curve, loop = loop, startCallback = startCallback, completeCallback = completeCallback });
        }

        static void Tick()
        {
            foreach (Running r in running.ToList())
            {
                if (!running.Contains(r)) continue;
                if (r.target == null) { running.Remove(r); continue; }
                r.elapsed += Time.deltaTime;
                if (r.elapsed < r.delay) continue;
                if (!r.begun) { r.begun = true; r.start = r.get(); r.startCallback?.Invoke(); }
                float p = r.duration <= 0 ? 1 : Mathf.Clamp01((r.elapsed - r.delay) / r.duration);
                float e = r.curve != null && r.curve.length > 0 ? r.curve.Evaluate(p) : p;
                if (r.shake)
                    r.set(p >= 1 ? r.start : r.start + Vector3.Scale(r.intensity, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - p));
                else
                    r.set(Vector3.LerpUnclamped(r.start, r.end, e));
                if (p < 1) continue;
                if (r.loop == LoopType.None) { running.Remove(r); r.completeCallback?.Invoke(); continue; }
                r.elapsed = r.delay;
                if (r.loop == LoopType.PingPong) { Vector3 s = r.start; r.start = r.end; r.end = s; }
            }
        }
    }
}
