namespace Zaltenex.QuavorixSDK.Stats
{
    /// <summary>An event category and action; a null Action means any action of the category.</summary>
    public interface ITrackerFilter
    {
        string Category { get; }

        string Action { get; }
    }
}
