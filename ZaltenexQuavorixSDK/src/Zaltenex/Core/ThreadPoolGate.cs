using System;
using System.Collections.Generic;
using System.Threading;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.Core
{
    /// <summary>
    /// Runs queued requests on the thread pool, no more than a set number at once, in the order
    /// they were added; says when the last one has finished.
    /// </summary>
    public class ThreadPoolGate
    {
        readonly int maxConcurrent;
        readonly Queue<AsyncCallback> pending = new Queue<AsyncCallback>();
        int running;

        public ThreadPoolGate(int maxConcurrent)
        {
            this.maxConcurrent = maxConcurrent;
        }

        /// <summary>Raised (on a pool thread) when no request is running or waiting any more.</summary>
        public event EventHandler AllRequestsProcessed;

        /// <summary>Queues a request; it runs once fewer than the maximum are running. Its argument is null.</summary>
        public void AddRequest(AsyncCallback request)
        {
            lock (pending)
            {
                pending.Enqueue(request);
                StartNext();
            }
        }

        void StartNext()
        {
            while (running < maxConcurrent && pending.Count > 0)
            {
                AsyncCallback request = pending.Dequeue();
                running++;
                ThreadPool.QueueUserWorkItem(_ => Run(request));
            }
        }

        void Run(AsyncCallback request)
        {
            try
            {
                request(null);
            }
            catch (Exception e)
            {
                Analytics.SendError("ThreadPoolGate", e);
            }
            bool allDone;
            lock (pending)
            {
                running--;
                StartNext();
                allDone = running == 0 && pending.Count == 0;
            }
            if (allDone && AllRequestsProcessed != null)
            {
                AllRequestsProcessed(this, EventArgs.Empty);
            }
        }
    }
}
