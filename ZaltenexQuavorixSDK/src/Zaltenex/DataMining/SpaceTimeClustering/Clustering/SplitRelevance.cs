namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>What a node's split into children says: by time only (No), by place (Yes), or both.</summary>
    public enum SplitRelevance
    {
        No = 0,
        Yes = 1,
        Both = 2
    }
}
