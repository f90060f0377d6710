// Stand-in for the MovementEffects coroutine package (Timing): coroutines over IEnumerator<float>
// that run to their first yield at once; a yielded float is the time to resume at, in scaled time
// (0 or less: the next frame). CallDelayed, CallPeriodically and CallContinuously are built on it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MovementEffects
{
    public static class Timing
    {
        class Routine
        {
            public IEnumerator<float> body;
            public float resumeAt;
            public bool done;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static float localTime;

        internal static void Reset() { routines.Clear(); localTime = 0f; }
        internal static void KillAll() { foreach (Routine r in routines) r.done = true; routines.Clear(); }

        public static float WaitForSeconds(float seconds) => localTime + seconds;

        public static IEnumerator<float> RunCoroutine(IEnumerator<float> coroutine)
        {
            if (coroutine == null) return null;
            Routine r = new Routine { body = coroutine };
            routines.Add(r);
            Step(r);
            return coroutine;
        }

        public static void KillCoroutine(IEnumerator<float> coroutine)
        {
            foreach (Routine r in routines.Where(r => ReferenceEquals(r.body, coroutine)).ToList()) { r.done = true; routines.Remove(r); }
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { r.done = true; routines.Remove(r); return; }
            r.resumeAt = r.body.Current;
        }

        internal static void Tick()
        {
            localTime = Time.time;
            foreach (Routine r in routines.ToList())
            {
                if (r.done || (r.resumeAt > 0 && r.resumeAt > localTime) || float.IsNaN(r.resumeAt)) continue;
                Step(r);
            }
        }

        public static IEnumerator<float> CallDelayed(float delay, Action action) => RunCoroutine(Delayed(delay, action));
        static IEnumerator<float> Delayed(float delay, Action action)
        {
            yield return WaitForSeconds(delay);
            action();
        }

        public static IEnumerator<float> CallPeriodically(float timeframe, float period, Action action, Action onDone = null) =>
            RunCoroutine(Periodically(timeframe, period, action, onDone));
        static IEnumerator<float> Periodically(float timeframe, float period, Action action, Action onDone)
        {
            float end = localTime + timeframe;
            while (localTime < end)
            {
                action();
                yield return WaitForSeconds(period);
            }
            onDone?.Invoke();
        }

        public static IEnumerator<float> CallContinuously(float timeframe, Action action, Action onDone = null) =>
            RunCoroutine(Periodically(timeframe, 0f, action, onDone));
    }
}
