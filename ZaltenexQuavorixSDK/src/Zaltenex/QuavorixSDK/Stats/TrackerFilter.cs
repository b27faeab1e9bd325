namespace Zaltenex.QuavorixSDK.Stats
{
    /// <summary>An event category and action; a null Action means any action of the category.</summary>
    public class TrackerFilter : ITrackerFilter
    {
        public TrackerFilter(string category, string action)
        {
            Category = category;
            Action = action;
        }

        public string Category { get; private set; }

        public string Action { get; private set; }
    }
}
