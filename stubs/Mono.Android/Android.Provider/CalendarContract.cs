// Stand-in for Android.Provider.CalendarContract: the calendar provider's Uris and columns, with
// Android's real values; the rows live in the ContentResolver stand-in.
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    /// <summary>The contract between the calendar provider and applications.</summary>
    public sealed class CalendarContract
    {
        /// <summary>One row per event; times are UTC milliseconds since 1970; a recurring event has an rrule and no dtend.</summary>
        public sealed class Events
        {
            public static Uri ContentUri { get; } = Uri.Parse("content://com.android.calendar/events");

            public static class InterfaceConsts
            {
                public const string CalendarId = "calendar_id";
                public const string Title = "title";
                public const string Dtstart = "dtstart";
                public const string Dtend = "dtend";
                public const string Rrule = "rrule";
                public const string EventLocation = "eventLocation";
                public const string AllDay = "allDay";
                public const string Organizer = "organizer";
                public const string Availability = "availability";
            }
        }
    }
}
