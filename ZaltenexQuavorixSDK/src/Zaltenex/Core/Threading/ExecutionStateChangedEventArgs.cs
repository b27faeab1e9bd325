// Part of the plain title-making stand-in (TimelineTitleCreation_V1_0).
using System;

namespace Zaltenex.Core.Threading
{
    /// <summary>A background job changed state.</summary>
    public class ExecutionStateChangedEventArgs : EventArgs
    {
        public ExecutionStateChangedEventArgs(AsyncExecutionState state)
        {
            State = state;
        }

        public AsyncExecutionState State { get; private set; }
    }
}
