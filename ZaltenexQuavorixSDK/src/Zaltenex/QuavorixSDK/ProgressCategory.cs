// Part of the plain story-building stand-ins (PlayManager, VideoPlayer).
namespace Zaltenex.QuavorixSDK
{
    /// <summary>The stage a progress report belongs to, in the order a story is built.</summary>
    public enum ProgressCategory
    {
        Clustering,
        Timeline,
        Preparing
    }
}
