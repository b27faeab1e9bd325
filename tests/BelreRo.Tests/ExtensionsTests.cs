/*
 * Checks the Android contextual-data readers and analytics against stubbed content providers and
 * SDKs. Each provider test clears and seeds ContentResolver rows for a content URI, since those
 * rows are shared across the process. It then runs a factory and checks the objects it built.
 * Other tests cover sunrise and sunset times, a cancelled Facebook sign-in, and which analytics
 * events the AppsFlyer tracker passes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Database;
using Android.Provider;
using Com.Appsflyer;
using Xunit;
using Zaltenex.ContextualData;
using Zaltenex.ContextualData.Agenda;
using Zaltenex.Data;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Extensions.Contextual;
using Zaltenex.QuavorixSDK.Extensions.Stats;
using Zaltenex.QuavorixSDK.Stats;
using Contacts = Android.Provider.ContactsContract;
using Events = Android.Provider.CalendarContract.Events;

namespace BelreRo.Tests
{
    public class ExtensionsTests
    {
        /// <summary>
        /// Every data row belongs to contact 7. columnValues alternates column name and value, so
        /// an odd count would index past the end.
        /// </summary>
        static void AddData(string mimetype, params object[] columnValues)
        {
            Dictionary<string, object> row = new Dictionary<string, object> { { "contact_id", 7 }, { "mimetype", mimetype } };
            for (int i = 0; i < columnValues.Length; i += 2)
            {
                row[(string)columnValues[i]] = columnValues[i + 1];
            }
            ContentResolver.AddRow(Contacts.Data.ContentUri, row);
        }

        [Fact]
        public async Task ContactsComeBackWithTheirDetails()
        {
            ContentResolver.ClearRows(Contacts.Contacts.ContentUri);
            ContentResolver.ClearRows(Contacts.Data.ContentUri);
            ContentResolver.AddRow(Contacts.Contacts.ContentUri, new Dictionary<string, object> { { "_id", 7 }, { "display_name", "Ana Silva" }, { "starred", 1 } });
            // As in the Android contacts provider, a data column's meaning depends on the
            // mimetype: for a postal address data7 is the city, and for a phone data4 is the
            // normalized number.
            AddData("vnd.android.cursor.item/postal-address_v2", "data4", "Rua Augusta 1", "data7", "Lisboa", "data10", "Portugal");
            AddData("vnd.android.cursor.item/email_v2", "data1", "ana@mail.example");
            AddData("vnd.android.cursor.item/phone_v2", "data1", "912 345 678", "data4", "+351912345678");
            // The two phone rows are written differently but share one normalized number, so one
            // number is expected back.
            AddData("vnd.android.cursor.item/phone_v2", "data1", "+351 912345678", "data4", "+351912345678");
            AddData("vnd.android.cursor.item/nickname", "data1", "Aninhas");
            // A date without a year and event type 3 make a birthday. Relation type 8 is a mother.
            AddData("vnd.android.cursor.item/contact_event", "data1", "--04-17", "data2", 3);
            AddData("vnd.android.cursor.item/relation", "data1", "Maria", "data2", 8);
            AddData("vnd.android.cursor.item/organization", "data1", "Zaltenex", "data4", "Engineer");

            PersonContact ana = (await new ContactsFactory_Droid(new ContextWrapper().ContentResolver).Create(DateTime.Now, 0, 0, CancellationToken.None)).Single();

            Assert.Equal("Ana Silva", ana.Name);
            Assert.True(ana.Starred);
            Assert.Equal("Lisboa", ana.Addresses.Single().City);
            Assert.Equal(new[] { "ana@mail.example" }, ana.Emails);
            Assert.Equal(new[] { "+351912345678" }, ana.PhoneNumbers);
            Assert.Equal("Aninhas", ana.NickName);
            Assert.Equal(ContactEventType.birthday, ana.Events.Single().Type);
            Assert.Equal((4, 17), (ana.Events[0].EventDate.Month, ana.Events[0].EventDate.Day));
            Assert.Equal(ContactRelationType.mother, ana.Relations.Single().Type);
            Assert.Equal("Engineer", ana.Organization.Title);
        }

        [Fact]
        public async Task AContactWithAnEventWithoutDateStillComesBack()
        {
            ContentResolver.ClearRows(Contacts.Contacts.ContentUri);
            ContentResolver.ClearRows(Contacts.Data.ContentUri);
            ContentResolver.AddRow(Contacts.Contacts.ContentUri, new Dictionary<string, object> { { "_id", 7 }, { "display_name", "Ana Silva" } });
            // An event with an empty date must not drop the contact. Only the dated event comes
            // back.
            AddData("vnd.android.cursor.item/contact_event", "data1", "", "data2", 1);
            AddData("vnd.android.cursor.item/contact_event", "data1", "1990-04-17", "data2", 3);

            PersonContact ana = (await new ContactsFactory_Droid(new ContextWrapper().ContentResolver).Create(DateTime.Now, 0, 0, CancellationToken.None)).Single();

            Assert.Equal("Ana Silva", ana.Name);
            Assert.Equal(1990, ana.Events.Single().EventDate.Year);
        }

        [Fact]
        public async Task OnlyTheEventsAroundTheTimeComeBackARecurringOneToo()
        {
            DateTime time = new DateTime(2015, 6, 21, 12, 0, 0, DateTimeKind.Utc);
            // Times are Unix milliseconds, so an hour is 3,600,000.
            long hour = 3600000, t = time.ToUnixTimestamp();
            ContentResolver.ClearRows(Events.ContentUri);
            // Lunch spans the time, breakfast ends 3 h before it and dinner starts 7 h after it.
            // Of the two rows with no end, the one starting 100 h before is expected back and the
            // one 100 h after is not.
            foreach (var e in new[] { ("Lunch", t - hour, (long?)(t + hour)), ("Breakfast", t - 4 * hour, t - 3 * hour), ("Dinner", t + 7 * hour, t + 8 * hour), ("Weekly swim", t - 100 * hour, null), ("New course", t + 100 * hour, null) })
            {
                ContentResolver.AddRow(Events.ContentUri, new Dictionary<string, object> { { "calendar_id", 1 }, { "title", e.Item1 }, { "dtstart", e.Item2 }, { "dtend", e.Item3 }, { "allDay", 0 }, { "availability", 0 } });
            }
            // A context is set only when none exists yet, which keeps one that another test set.
            Quavorix.AndroidContext = Quavorix.AndroidContext ?? new ContextWrapper();
            // MatrixCursor.Open counts cursors not yet closed. Equal counts before and after show
            // the factory closed each cursor it opened.
            int open = MatrixCursor.Open;

            AgendaEvent[] events = await new AgendaEventFactory_Droid().Create(time, 0, 0, CancellationToken.None);

            Assert.Equal(new[] { "Lunch", "Weekly swim" }, events.Select(e => e.Title).OrderBy(s => s));
            Assert.Equal(time.AddHours(1), events.Single(e => e.Title == "Lunch").End);
            Assert.Equal(open, MatrixCursor.Open);
        }

        [Fact]
        public void SunriseAndSunsetInLisbonOnMidsummer()
        {
            // The coordinates and time zone are Lisbon's, and the expected ranges allow a few
            // minutes either way.
            SunInformation_Droid sun = new SunInformation_Droid(new DateTime(2015, 6, 21), 38.7223, -9.1393, new LocationInfo { TimeZoneName = "Europe/Lisbon" });

            Assert.InRange(sun.GetSunriseInLocalTime(), new DateTime(2015, 6, 21, 6, 9, 0), new DateTime(2015, 6, 21, 6, 15, 0));
            Assert.InRange(sun.GetSunsetInLocalTime(), new DateTime(2015, 6, 21, 21, 2, 0), new DateTime(2015, 6, 21, 21, 8, 0));
        }

        [Fact]
        public void CancelledSignInEndsWithNoUser()
        {
            Android.App.Activity activity = new Android.App.Activity();
            FacebookDataReader reader = new FacebookDataReader(new ContextWrapper(), activity);

            Task<UserInfoDB> login = reader.GetUserLoginInfo(activity, CancellationToken.None);
            // SetResult feeds back the activity result the sign-in screen would give. A cancel
            // must finish the task within 5 s with a null user.
            reader.SetResult(64206, (int)Android.App.Result.Canceled, null);

            Assert.True(login.Wait(5000));
            Assert.Null(login.Result);
        }

        [Fact]
        public void AnalyticsReachAppsFlyerOnlyForWhitelistedPairs()
        {
            AppsFlyersTracker tracker = new AppsFlyersTracker(new ContextWrapper());
            Analytics.Trackers.Add(tracker);
            try
            {
                Analytics.Send("Share", "CameraRoll", new Dictionary<string, string> { { "Theme", "Flip" } });
                Analytics.Send("App", "EntryPoint", new Dictionary<string, string> { { "Type", "BelreRo" } });
            }
            finally
            {
                // The tracker is removed in finally so later Analytics.Send calls in the process
                // do not reach it.
                Analytics.Trackers.Remove(tracker);
            }

            // The stub records each received event keyed by category and action joined with an
            // underscore, so only the Share pair is expected.
            var sent = AppsFlyerLib.Events;
            Assert.Contains(sent, e => e.Key == "Share_CameraRoll" && e.Value["Theme"].ToString() == "Flip");
            Assert.DoesNotContain(sent, e => e.Key == "App_EntryPoint");
        }
    }
}
