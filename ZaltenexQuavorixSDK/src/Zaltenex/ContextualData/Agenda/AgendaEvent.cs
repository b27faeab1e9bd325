/*
 * Holds one calendar event's details, which are set once through the constructor and are read-only
 * to code outside the class.
 */
using System;

namespace Zaltenex.ContextualData.Agenda
{
    /// <summary>One calendar event; Start and End are UTC.</summary>
    public class AgendaEvent
    {
        /// <summary>
        /// Every argument is stored exactly as given, without validation or conversion.
        /// </summary>
        public AgendaEvent(string title, DateTime start, DateTime end, bool allDay, string location, string description,
            string calendarId, string organizer, EventAvailability availability, bool isFromFacebook)
        {
            // Start and End keep the caller's DateTime values, so they are UTC only if the caller
            // passes UTC.
            Title = title;
            Start = start;
            End = end;
            AllDay = allDay;
            Location = location;
            Description = description;
            CalendarId = calendarId;
            Organizer = organizer;
            Availability = availability;
            IsFromFacebook = isFromFacebook;
        }

        /// <summary>
        /// Private setters mean only code inside this class can assign these values, and here only
        /// the constructor does.
        /// </summary>
        public string Title { get; private set; }
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public bool AllDay { get; private set; }
        public string Location { get; private set; }
        public string Description { get; private set; }
        public string CalendarId { get; private set; }
        public string Organizer { get; private set; }
        public EventAvailability Availability { get; private set; }
        public bool IsFromFacebook { get; private set; }
    }
}
