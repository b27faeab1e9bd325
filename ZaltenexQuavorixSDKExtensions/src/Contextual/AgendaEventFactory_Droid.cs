/*
 * Reads the device calendar for events in progress at a given moment and turns each row into an
 * AgendaEvent. Create runs the provider query on a worker task, then walks the cursor row by row,
 * converting the millisecond timestamps with Utils_android and mapping the provider's availability
 * code onto EventAvailability. The cursor is closed in a finally block, and the list filled inside
 * the task is returned as an array once the task completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Zaltenex.ContextualData;
using Zaltenex.ContextualData.Agenda;
using Android.Provider;
using Android.Database;
using Android.Net;

namespace Zaltenex.QuavorixSDK.Extensions.Contextual
{
    public class AgendaEventFactory_Droid : AgendaEventFactory
    {
        public AgendaEventFactory_Droid()
        {
        }

        public override async Task<AgendaEvent[]> Create(DateTime time, double latitude, double longitude, CancellationToken ct)
        {
            List<AgendaEvent> eventsList = new List<AgendaEvent>();

            // The token passed to Task.Run is checked only before the work starts; the loop below
            // never looks at it, so a started query runs to the end.
            await Task.Run(()=>
            {
                string[] CALENDAR_COLUMNS = {
                CalendarContract.Events.InterfaceConsts.CalendarId,
                CalendarContract.Events.InterfaceConsts.Title,
                CalendarContract.Events.InterfaceConsts.Dtstart,
                CalendarContract.Events.InterfaceConsts.Dtend,
                CalendarContract.Events.InterfaceConsts.EventLocation,
                CalendarContract.Events.InterfaceConsts.AllDay,
                CalendarContract.Events.InterfaceConsts.Organizer,
                CalendarContract.Events.InterfaceConsts.Availability
            };

                // Events that span the reference time (milliseconds, as dtstart and dtend), and
                // recurring events (no dtend) that started before it.
                string selection = "dtstart <= ? AND dtend >= ? OR dtstart <= ? AND dtend IS NULL";
                string referenceTime = Utils_android.ToUnixTimestamp(time).ToString();
                // The same timestamp string is bound to all three placeholders, in the order they
                // appear in the selection.
                string[] selectionArgs = { referenceTime, referenceTime, referenceTime };

                // Sort order is null, so rows come back in the provider's default order.
                ICursor c = Quavorix.AndroidContext.ContentResolver.Query(
                        Android.Net.Uri.Parse("content://com.android.calendar/events"),
                        CALENDAR_COLUMNS,
                        selection,
                        selectionArgs,
                        null);


                try
                {
                    c.MoveToFirst();

                    // Iterates by Count and moves forward at the end of each pass. With zero rows
                    // the body never runs and an empty array is returned.
                    for (int i = 0; i < c.Count; i++)
                    {
                        string calendarId = c.GetString(0);
                        string title = c.GetString(1);
                        // Start and end are read as strings and parsed to long. A recurring event has no
                        // end value; its start is used instead.
                        DateTime fromTime = Utils_android.TimeFromUnixTimestamp(long.Parse(c.GetString(2)));
                        DateTime toTime = Utils_android.TimeFromUnixTimestamp(long.Parse(c.GetString(3) ?? c.GetString(2)));
                        string calendarLocation = c.GetString(4);
                        // Any nonzero AllDay value counts as all-day.
                        bool allDay = c.GetInt(5) == 0 ? false : true;
                        string organizer = c.GetString(6);
                        EventsAvailability providerAvailability = (EventsAvailability)c.GetInt(7);
                        // Any provider value other than Busy, Free or Tentative keeps this default
                        // of unavailable.
                        EventAvailability availability = EventAvailability.unavailable;
                        switch (providerAvailability)
                        {
                            case EventsAvailability.Busy:
                                availability = EventAvailability.busy;
                                break;
                            case EventsAvailability.Free:
                                availability = EventAvailability.free;
                                break;
                            case EventsAvailability.Tentative:
                                availability = EventAvailability.tentative;
                                break;
                        }


                        AgendaEvent agendaEvent = new AgendaEvent(title, fromTime, toTime, allDay, calendarLocation, null, calendarId, organizer, availability, false);

                        eventsList.Add(agendaEvent);
                        c.MoveToNext();
                    }
                }
                finally
                {
                    // The cursor is closed even when a parse throws. The exception then surfaces
                    // from the awaited task to the caller of Create.
                    c.Close();
                }

            },ct);

            // Read only after the await, so the list is fully built by this point.
            return eventsList.ToArray();
        }



    }
}
