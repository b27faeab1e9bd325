namespace Zaltenex.DataMining.SpaceTimeClustering.Clustering
{
    /// <summary>How photos are grouped: by time only or by place and time.</summary>
    public enum ClusteringBy
    {
        Time = 0,
        SpaceAndTime = 1
    }
}
