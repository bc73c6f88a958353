// Stand-in for Unity's coroutines: StartCoroutine runs to the first yield at once; null waits a
// frame, WaitForSeconds waits scaled time, an AsyncOperation or a CustomYieldInstruction (WWW)
// waits until done, a nested IEnumerator or Coroutine runs to its end first.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Unity's CustomYieldInstruction is itself an IEnumerator whose MoveNext returns keepWaiting.
    /// This one is not, so only the runner's keepWaiting check drives it.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int doneFrame;
        /// <summary>
        /// Done once the frame count reaches doneFrame, whereas Unity's AsyncOperation finishes
        /// when the engine completes the work.
        /// </summary>
        public bool isDone => Host.frameCount >= doneFrame;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float waitLeft;
        internal int readyFrame;
        internal bool done;
    }

    internal static class CoroutineRunner
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0)
                {
                    Stop(c);
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool moved = false;
                Host.Call(() => { moved = top.MoveNext(); });
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = y;
                c.waitLeft = y is WaitForSeconds w ? w.seconds : 0;
                c.readyFrame = Host.frameCount + 1;
                return;
            }
        }

        internal static void Step()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done || Host.frameCount < c.readyFrame) continue;
                bool ready;
                switch (c.wait)
                {
                    case WaitForSeconds _:
                        c.waitLeft -= Time.deltaTime;
                        ready = c.waitLeft <= 0;
                        break;
                    case Coroutine other: ready = other.done; break;
                    case AsyncOperation op: ready = op.isDone; break;
                    case CustomYieldInstruction custom: ready = !custom.keepWaiting; break;
                    default: ready = true; break;
                }
                if (ready) Advance(c);
            }
        }

        internal static void Stop(Coroutine c)
        {
            if (c == null) return;
            c.done = true;
            running.Remove(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray()) if (c.owner == (object)owner) Stop(c);
        }

        internal static void Clear() => running.Clear();
    }
}
