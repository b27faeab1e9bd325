// Part of the plain space-time clustering stand-in.
using System;

namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>A clustering run changed state.</summary>
    public class AsyncClusteringTree_StateChangedEventArgs : EventArgs
    {
        public AsyncClusteringTree_StateChangedEventArgs(ClusteringExecutionState state)
        {
            State = state;
        }

        public ClusteringExecutionState State { get; private set; }
    }
}
