namespace Zaltenex.Storytelling.SpaceTime
{
    /// <summary>How a photo cell of the picker looks, from the selection.</summary>
    public enum CellLayout
    {
        Empty,
        Normal,
        NotInTimeFrame,
        SingleSelectInside,
        TimeFrame,
        TimeFrameStart,
        TimeFrameEnd
    }
}
