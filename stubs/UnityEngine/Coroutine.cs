// Stands in for UnityEngine.Coroutine and the yield instructions: coroutines resume in Host's frame phases
// (null and WaitForSeconds after Update, WaitForFixedUpdate after FixedUpdate, WaitForEndOfFrame at the end);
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
        int phase, tick;
        float resumeAt;
        bool waiting;

        internal bool Ready(int p)
        {
            if (waiting || p != phase) return false;
            int now = p == 0 ? Host.fixedTick : p == 1 ? Host.updateTick : Host.endTick;
            return tick < now && Time.time >= resumeAt - 1e-4f;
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
                phase = y is WaitForFixedUpdate ? 0 : y is WaitForEndOfFrame ? 2 : 1;
                tick = phase == 0 ? Host.fixedTick : phase == 1 ? Host.updateTick : Host.endTick;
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
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }
}
