namespace Zaltenex.ContextualData.Agenda
{
    /// <summary>Whether an event makes the user busy.</summary>
    public enum EventAvailability
    {
        busy,
        free,
        tentative,
        unavailable,
    }
}
