namespace Zaltenex.Storytelling.SpaceTime.Timeline
{
    /// <summary>Which field names a chapter: none, its time, or a level of its places' names.</summary>
    public enum FieldNames
    {
        NoNames,
        Time,
        Locality,
        Country
    }
}
