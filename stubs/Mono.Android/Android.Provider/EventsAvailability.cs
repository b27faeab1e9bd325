// Stand-in for Android.Provider.EventsAvailability: CalendarContract.Events' AVAILABILITY values.
namespace Android.Provider
{
    /// <summary>Whether a calendar event makes its attendee busy.</summary>
    public enum EventsAvailability
    {
        Busy = 0,
        Free = 1,
        Tentative = 2,
    }
}
