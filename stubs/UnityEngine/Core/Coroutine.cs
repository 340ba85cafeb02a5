// Stand-in for Unity's coroutines and yield instructions (UnityEngine); plain C#, no engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex, frame;
        internal bool isAsync;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }

    // A running coroutine: a stack of iterators (nested IEnumerators run first) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new();
        private object wait;
        private int frame = -1;
        private double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        private bool Ready => wait switch
        {
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            // null and anything else wait for the next frame; WaitForSeconds for scaled time too.
            _ => Time.frameCount > frame && (wait is not WaitForSeconds || Time.elapsed >= until - 1e-4)
        };

        // Runs the iterators until they yield something that isn't ready yet, or end.
        internal void Step()
        {
            while (!done && Ready)
            {
                var top = stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        done = stack.Count == 0;
                        wait = null;
                        frame = -1;
                        continue;
                    }
                }
                catch (Exception e)
                {
                    done = true;
                    Engine.LogException(owner.GetType().Name + " coroutine", e);
                    return;
                }
                wait = top.Current;
                frame = Time.frameCount;
                if (wait is IEnumerator nested)
                {
                    stack.Push(nested);
                    wait = null;
                    frame = -1;
                }
                else if (wait is WaitForSeconds w)
                {
                    until = Time.elapsed + w.seconds;
                }
            }
        }
    }
}
