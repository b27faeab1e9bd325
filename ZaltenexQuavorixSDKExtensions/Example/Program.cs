/*
 * Fills the contact and calendar content providers with fixed rows, then runs three SDK readers
 * against them and prints what they return. Main reads the optional time and place first. It sets
 * Quavorix.AndroidContext before any reader is built, because ContactsFactory_Droid is given that
 * context's ContentResolver. All rows are added before the first query. AddData turns a flat list
 * of column names and values into one Data row for a contact id, and AddEvents places each
 * calendar row at a fixed offset from the chosen time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Android.Content;
using Zaltenex.ContextualData;
using Zaltenex.ContextualData.Agenda;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Extensions.Contextual;
using Contacts = Android.Provider.ContactsContract;
using Events = Android.Provider.CalendarContract.Events;

namespace Zaltenex.QuavorixSDK.Extensions.Example
{
    /// <summary>
    /// Puts a few contacts and calendar events into the stand-in's content providers and prints what
    /// ContactsFactory_Droid, AgendaEventFactory_Droid and SunInformation_Droid return.
    /// Usage: Example [yyyy-MM-ddTHH:mm (UTC, default now)] [latitude longitude time-zone (default Lisbon)]
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Output then formats numbers and dates the same whatever the machine's culture; the
            // parses below pass InvariantCulture themselves.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            // The parsed time is relabelled as UTC without any shift, so 12:00 given without an
            // offset stays 12:00 and is treated as UTC.
            DateTime time = args.Length > 0 ? DateTime.SpecifyKind(DateTime.Parse(args[0], CultureInfo.InvariantCulture), DateTimeKind.Utc) : DateTime.UtcNow;
            // The place is used only when latitude, longitude and time zone all follow the time,
            // which takes four arguments or more; with two or three arguments the Lisbon defaults
            // are kept.
            double latitude = args.Length > 3 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 38.7223;
            double longitude = args.Length > 3 ? double.Parse(args[2], CultureInfo.InvariantCulture) : -9.1393;
            string timeZone = args.Length > 3 ? args[3] : "Europe/Lisbon";

            Quavorix.AndroidContext = new ContextWrapper();
            AddContacts();
            AddEvents(time);

            Console.WriteLine("Contacts:");
            // Result blocks until the reader finishes; a failure inside it comes out as an
            // AggregateException that ends the program.
            foreach (PersonContact c in new ContactsFactory_Droid(Quavorix.AndroidContext.ContentResolver).Create(time, latitude, longitude, CancellationToken.None).Result)
            {
                Console.WriteLine("  {0} {1}{2}{3}", c.Id, c.Name, c.NickName == null ? "" : " \"" + c.NickName + "\"", c.Starred ? " (starred)" : "");
                Console.WriteLine("    phones: {0}; e-mails: {1}", string.Join(", ", c.PhoneNumbers), string.Join(", ", c.Emails));
                foreach (ContactAddress a in c.Addresses)
                {
                    Console.WriteLine("    address: {0}, {1} {2}, {3}", a.Street, a.ZipCode, a.City, a.Country);
                }
                foreach (ContactEvent e in c.Events)
                {
                    // A date in year 1, DateTime's first year, is printed as --MM-dd, the
                    // year-less form the birthday row in AddContacts is stored in.
                    Console.WriteLine("    {0}: {1}", e.Type, e.EventDate.Year == 1 ? e.EventDate.ToString("--MM-dd") : e.EventDate.ToString("yyyy-MM-dd"));
                }
                foreach (ContactRelation r in c.Relations ?? new ContactRelation[0])
                {
                    Console.WriteLine("    {0}: {1}", r.Type, r.Description);
                }
                if (c.Organization != null)
                {
                    Console.WriteLine("    works at {0} ({1}) as {2}", c.Organization.Company, c.Organization.Department, c.Organization.Title);
                }
            }

            Console.WriteLine("Calendar events around {0:yyyy-MM-dd HH:mm} UTC:", time);
            foreach (AgendaEvent e in new AgendaEventFactory_Droid().Create(time, latitude, longitude, CancellationToken.None).Result)
            {
                Console.WriteLine("  {0}: {1:yyyy-MM-dd HH:mm} to {2:HH:mm} UTC at {3}, {4}", e.Title, e.Start, e.End, e.Location, e.Availability);
            }

            SunInformation_Droid sun = new SunInformation_Droid(time.Date, latitude, longitude, new LocationInfo { TimeZoneName = timeZone });
            // The offset format always shows a sign: 1 prints +1, -3.5 prints -3.5, and 0 prints
            // +0 because zero takes the first section.
            Console.WriteLine("Sun on {0:yyyy-MM-dd} at {1}, {2} ({3}, UTC{4:+0.##;-0.##}):", time, latitude, longitude, timeZone, sun.GetOffsetInHours());
            Console.WriteLine("  sunrise {0:HH:mm} local, {1:HH:mm} UTC", sun.GetSunriseInLocalTime(), sun.GetSunriseInUTC());
            Console.WriteLine("  sunset  {0:HH:mm} local, {1:HH:mm} UTC", sun.GetSunsetInLocalTime(), sun.GetSunsetInUTC());
        }

        static void AddContacts()
        {
            ContentResolver.AddRow(Contacts.Contacts.ContentUri, new Dictionary<string, object> { { "_id", 1 }, { "display_name", "Ana Silva" }, { "starred", 1 } });
            ContentResolver.AddRow(Contacts.Contacts.ContentUri, new Dictionary<string, object> { { "_id", 2 }, { "display_name", "Bruno Costa" }, { "starred", 0 } });
            // Column names follow ContactsContract: for a postal address, data4 is the street,
            // data9 the postcode, data7 the city and data10 the country.
            AddData(1, Contacts.CommonDataKinds.StructuredPostal.ContentUri, "data4", "Rua Augusta 1", "data9", "1100-048", "data7", "Lisboa", "data10", "Portugal");
            AddData(1, Contacts.CommonDataKinds.Email.ContentUri, "data1", "ana@mail.example");
            // Both phone rows of contact 1 carry the same normalized number in data4 with
            // differently spaced data1 text, so the printout shows how the reader handles one
            // number entered twice.
            AddData(1, Contacts.CommonDataKinds.Phone.ContentUri, "data1", "912 345 678", "data4", "+351912345678");
            AddData(1, Contacts.CommonDataKinds.Phone.ContentUri, "data1", "+351 912 345 678", "data4", "+351912345678");
            AddData(1, Contacts.Data.ContentUri, "mimetype", Contacts.CommonDataKinds.Nickname.ContentItemType, "data1", "Aninhas");
            // Event type 3 is a birthday, stored without a year as --04-17, while contact 2 below
            // has type 1, an anniversary with a full date; relation type 8 is mother.
            AddData(1, Contacts.Data.ContentUri, "mimetype", Contacts.CommonDataKinds.Event.ContentItemType, "data1", "--04-17", "data2", 3);
            AddData(1, Contacts.Data.ContentUri, "mimetype", Contacts.CommonDataKinds.Relation.ContentItemType, "data1", "Maria Silva", "data2", 8);
            AddData(1, Contacts.Data.ContentUri, "mimetype", Contacts.CommonDataKinds.Organization.ContentItemType, "data1", "Zaltenex", "data5", "Photos", "data4", "Engineer");
            AddData(2, Contacts.CommonDataKinds.Phone.ContentUri, "data1", "213 000 000", "data4", "+351213000000");
            AddData(2, Contacts.Data.ContentUri, "mimetype", Contacts.CommonDataKinds.Event.ContentItemType, "data1", "1984-11-02", "data2", 1);
        }

        static void AddData(long contactId, Android.Net.Uri uri, params object[] columnValues)
        {
            // columnValues alternate name and value: AddData(1, uri, "data1", "x") gives the row
            // {contact_id: 1, data1: "x"}, and contact_id ties it to a Contacts row's _id. An odd
            // count throws at columnValues[i + 1], and a repeated name keeps its last value.
            Dictionary<string, object> row = new Dictionary<string, object> { { "contact_id", contactId } };
            for (int i = 0; i < columnValues.Length; i += 2)
            {
                row[(string)columnValues[i]] = columnValues[i + 1];
            }
            ContentResolver.AddRow(uri, row);
        }

        static void AddEvents(DateTime time)
        {
            // hour is 3,600,000 because CalendarContract's DTSTART and DTEND are milliseconds
            // since the epoch, so the sums assume ToUnixTimestamp also gives milliseconds. With
            // the time at 12:00, the meeting runs 11:00 to 13:00 around it and breakfast runs
            // 07:00 to 08:00. The swim repeats weekly from 12:00 seven days earlier, and the
            // dentist runs 12:00 to 13:00 seven days later.
            long now = time.ToUnixTimestamp(), hour = 3600000;
            AddEvent("Team meeting", now - hour, now + hour, "Office", 0);
            AddEvent("Breakfast", now - 5 * hour, now - 4 * hour, "Home", 1);
            AddEvent("Weekly swim (recurring)", now - 24 * 7 * hour, null, "Pool", 2);
            AddEvent("Dentist next week", now + 24 * 7 * hour, now + 24 * 7 * hour + hour, "Clinic", 0);
        }

        /// <summary>
        /// A row without an end gets RRULE FREQ=WEEKLY and a null DTEND, which makes the swim the
        /// only recurring event; availability follows CalendarContract, where 0 is busy, 1 free and
        /// 2 tentative.
        /// </summary>
        static void AddEvent(string title, long start, long? end, string location, int availability)
        {
            ContentResolver.AddRow(Events.ContentUri, new Dictionary<string, object>
            {
                { Events.InterfaceConsts.CalendarId, 1 }, { Events.InterfaceConsts.Title, title },
                { Events.InterfaceConsts.Dtstart, start }, { Events.InterfaceConsts.Dtend, end },
                { Events.InterfaceConsts.Rrule, end == null ? "FREQ=WEEKLY" : null },
                { Events.InterfaceConsts.EventLocation, location }, { Events.InterfaceConsts.AllDay, 0 },
                { Events.InterfaceConsts.Organizer, "ana@mail.example" }, { Events.InterfaceConsts.Availability, availability },
            });
        }
    }
}
