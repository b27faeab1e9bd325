using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>
    /// Runs work on one thread, in the order it was handed in: either the UI thread (through the
    /// UI queue) or a worker thread of its own, which holds back while it is paused.
    /// </summary>
    public class ExecutionContext_android : ISynchronizeInvoke
    {
        readonly BlockingCollection<Action> queue;
        readonly Thread thread;
        readonly Func<bool> isPaused;

        /// <summary>The UI thread's context.</summary>
        public ExecutionContext_android()
        {
        }

        /// <summary>A context with a worker thread of its own; no work starts while isPaused returns true.</summary>
        public ExecutionContext_android(string name, Func<bool> isPaused)
        {
            this.isPaused = isPaused;
            queue = new BlockingCollection<Action>();
            thread = new Thread(Run);
            thread.Name = name;
            thread.IsBackground = true;
            thread.Start();
        }

        public bool InvokeRequired
        {
            get { return thread == null ? !UiQueue.IsUiThread : Thread.CurrentThread != thread; }
        }

        public IAsyncResult BeginInvoke(Action action)
        {
            return BeginInvoke(action, null);
        }

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            if (queue == null)
            {
                return UiQueue.Main.BeginInvoke(method, args);
            }
            TaskCompletionSource<object> result = new TaskCompletionSource<object>();
            queue.Add(() =>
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
            if (!InvokeRequired)
            {
                return method.DynamicInvoke(args);
            }
            return EndInvoke(BeginInvoke(method, args));
        }

        void Run()
        {
            foreach (Action work in queue.GetConsumingEnumerable())
            {
                while (isPaused != null && isPaused())
                {
                    Thread.Sleep(50);
                }
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    Analytics.SendError(thread.Name, e.InnerException ?? e);
                }
            }
        }
    }
}
