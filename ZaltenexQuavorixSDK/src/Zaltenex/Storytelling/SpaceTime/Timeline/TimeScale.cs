namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>The size of a span of time, which decides how it is written.</summary>
    public enum TimeScale
    {
        ShortTime = 0,
        Day = 1,
        Week = 2,
        Month = 3,
        Year = 4
    }
}
