// Part of the plain space-time clustering stand-in.
namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>Where a clustering run is.</summary>
    public enum ClusteringExecutionState
    {
        NotStarted,
        Running,
        Completed,
        Canceled
    }
}
