// Stands in for UnityEngine.Coroutine and the yield instructions: coroutines resume in Host's frame phases
// (null, WaitForSeconds and WaitUntil after Update, WaitForEndOfFrame at the end);
// a yielded IEnumerator runs nested, a yielded Coroutine is waited for. Realtime waits use the same fixed clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        List<Coroutine> waiters;
        int tick;
        float resumeAt;
        bool waiting, atEnd;

        internal bool Ready(bool end)
        {
            if (waiting || end != atEnd) return false;
            return tick < (end ? Host.endTick : Host.updateTick) && Time.time >= resumeAt - 1e-4f;
        }

        internal void Step()
        {
            waiting = false;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Host.Exception(e); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count > 0) continue;
                    Stop();
                    if (waiters != null) foreach (Coroutine p in waiters.ToArray()) if (!p.done) p.Step();
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator e2) { stack.Push(e2); continue; }
                if (y is Coroutine c)
                {
                    if (c.done) continue;
                    (c.waiters ??= new List<Coroutine>()).Add(this);
                    waiting = true;
                    return;
                }
                resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : y is WaitForSecondsRealtime r ? Time.time + r.seconds : 0f;
                atEnd = y is WaitForEndOfFrame;
                tick = atEnd ? Host.endTick : Host.updateTick;
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            Host.routines.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Unity's WaitUntil is a CustomYieldInstruction, while this one is a plain IEnumerator.
    /// Coroutine.Step nests it like any yielded enumerator, and each false predicate yields null,
    /// so the check runs again in the next frame's update phase.
    /// </summary>
    public sealed class WaitUntil : IEnumerator
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public object Current => null;
        public bool MoveNext() => !predicate();
        public void Reset() { }
    }
}
