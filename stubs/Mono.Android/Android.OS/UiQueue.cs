// Stand-in for Android's main looper: the UI thread's one queue of work. No Android type has this
// name; the phone host (stubs/AndroidHost) runs the queue until idle after each step.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    /// <summary>
    /// The UI thread's queue: other threads post work here, and the thread that calls RunUntilIdle
    /// (the phone host's thread) runs it.
    /// </summary>
    public sealed class UiQueue : ISynchronizeInvoke
    {
        /// <summary>The one UI queue, usable where an ISynchronizeInvoke is wanted.</summary>
        public static readonly UiQueue Main = new UiQueue();

        static readonly Queue<Action> work = new Queue<Action>();
        static readonly object gate = new object();
        static Thread uiThread;

        UiQueue()
        {
        }

        /// <summary>Makes the calling thread the UI thread.</summary>
        public static void BindToCurrentThread()
        {
            uiThread = Thread.CurrentThread;
        }

        /// <summary>True on the UI thread (or while no thread is bound yet).</summary>
        public static bool IsUiThread
        {
            get { return uiThread == null || uiThread == Thread.CurrentThread; }
        }

        /// <summary>Queues an action for the UI thread.</summary>
        public static void Post(Action action)
        {
            lock (gate)
            {
                work.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs queued work until the queue is empty; returns how many actions ran.</summary>
        public static int RunUntilIdle()
        {
            int count = 0;
            while (true)
            {
                Action next;
                lock (gate)
                {
                    if (work.Count == 0)
                    {
                        return count;
                    }
                    next = work.Dequeue();
                }
                next();
                count++;
            }
        }

        /// <summary>Waits up to the given time for work to arrive; true when some is queued.</summary>
        public static bool WaitForWork(int milliseconds)
        {
            lock (gate)
            {
                if (work.Count == 0)
                {
                    Monitor.Wait(gate, milliseconds);
                }
                return work.Count > 0;
            }
        }

        public bool InvokeRequired
        {
            get { return !IsUiThread; }
        }

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            TaskCompletionSource<object> result = new TaskCompletionSource<object>();
            Post(() =>
            {
                object value = null;
                try
                {
                    value = method.DynamicInvoke(args);
                }
                finally
                {
                    result.SetResult(value);
                }
            });
            return result.Task;
        }

        public object EndInvoke(IAsyncResult result)
        {
            return ((Task<object>)result).Result;
        }

        public object Invoke(Delegate method, object[] args)
        {
            if (IsUiThread)
            {
                return method.DynamicInvoke(args);
            }
            return EndInvoke(BeginInvoke(method, args));
        }
    }
}
