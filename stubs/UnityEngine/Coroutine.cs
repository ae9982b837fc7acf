// Stand-in for the Unity engine (UnityEngine): yield instructions and the coroutine runner.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Waits the given seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A wait that lasts while keepWaiting is true (polled once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        double resumeAt;
        int lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            Host.coroutines.Remove(this);
        }

        // Whether the current wait is over (checked once a frame, after Update).
        internal bool Ready()
        {
            if (lastFrame == Host.frameCount)
            {
                return false;
            }
            if (waitingFor is WaitForSeconds)
            {
                return Host.now >= resumeAt - Host.Epsilon;
            }
            if (waitingFor is CustomYieldInstruction custom)
            {
                try
                {
                    return !custom.keepWaiting;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return false;
                }
            }
            if (waitingFor is Coroutine other)
            {
                return other.done;
            }
            return true;
        }

        // Runs the routine (and nested ones) until the next yield that waits.
        internal void Advance()
        {
            lastFrame = Host.frameCount;
            while (!done)
            {
                if (stack.Count == 0)
                {
                    Stop();
                    return;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                waitingFor = current;
                if (current is WaitForSeconds wait)
                {
                    resumeAt = Host.now + wait.seconds;
                    return;
                }
                if (current is CustomYieldInstruction || current is Coroutine)
                {
                    return;
                }
                if (current is IEnumerator nested)
                {
                    waitingFor = null;
                    stack.Push(nested);
                    continue;
                }
                return;
            }
        }
    }
}
