// Part of the plain space-time clustering stand-in.
using System;

namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>How far a clustering run is, 0..1.</summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(float progress)
        {
            Progress = progress;
        }

        public float Progress { get; private set; }
    }
}
