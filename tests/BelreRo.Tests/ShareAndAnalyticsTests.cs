/*
 * Drives sharing, app settings, automatic stories and the app's analytics through a simulated
 * phone. Its gallery holds four geotagged photos from one day, which the app turns into a single
 * automatic story. Helpers start the phone, poll the story database or the screen dump until
 * background work shows up, and open that story in the player. The share tests then cover a normal
 * export, a cancelled one held open by a named pipe, and exports that fail. The analytics tests
 * read static event lists that grow across tests, so they compare counts taken before and after.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Android.Content.PM;
using AndroidHost;
using Com.Appsflyer;
using CommonResources;
using Xunit;
using Zaltenex.Data;
using Zaltenex.Serialization;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using Zaltenex.QuavorixSDK.Extensions.Stats;
using Zaltenex.QuavorixSDK.Stats;
using Zaltenex.QuavorixSDK_UI.Droid;

namespace BelreRo.Tests
{
    /// <summary>Issue 8 through the phone: share, app settings, automatic stories, analytics, attribution.</summary>
    public class ShareAndAnalyticsTests
    {
        /// <summary>A phone on a fresh data folder, its gallery four photos of one day (one automatic story).</summary>
        static Phone StartPhone(out string data)
        {
            // Not under Path.GetTempPath(): a phone makes that its own cache folder.
            data = Path.Combine(AppContext.BaseDirectory, "ShareAndAnalyticsTests", Guid.NewGuid().ToString("N"));
            // Each hour is the digit 1 followed by i, so ten to thirteen o'clock, all on the same
            // day and all with GPS.
            for (int i = 0; i < 4; i++)
            {
                SdkTests.WritePhoto(Path.Combine(data, "photos", "Camera", i + ".jpg"), "2024:06:01 1" + i + ":00:00", true);
            }
            Phone phone = new Phone();
            // The first argument is the gallery folder and the second is the app's data folder.
            phone.Start(Path.Combine(data, "photos"), data);
            return phone;
        }

        /// <summary>Waits until the gallery's automatic story is made; returns its id.</summary>
        static int WaitForAutoStory(Phone phone)
        {
            // Polls for up to 30 seconds (60 waits of half a second). Single then fails unless
            // exactly one automatic story exists.
            for (int i = 0; i < 60 && StoryDB.GetStoriesIDs(true).Count == 0; i++)
            {
                phone.Wait(0.5);
            }
            return StoryDB.GetStoriesIDs(true).Single();
        }

        /// <summary>Opens the automatic story in the player and lets it start.</summary>
        static Phone StartInPlayer(out string data)
        {
            Phone phone = StartPhone(out data);
            WaitForAutoStory(phone);
            phone.Step("tap gvAutoStories 0");
            // One second lets playback begin before the test acts.
            phone.Wait(1);
            return phone;
        }

        /// <summary>The screen once it shows the text (what the app does in the background has arrived), or after 10 s.</summary>
        static string WaitFor(Phone phone, string text)
        {
            string screen = phone.Screen();
            // Up to 40 waits of a quarter second, 10 s in all. The last screen is returned even
            // without the text, so the caller's assert fails while showing it.
            for (int i = 0; i < 40 && !screen.Contains(text); i++)
            {
                phone.Wait(0.25);
                screen = phone.Screen();
            }
            return screen;
        }

        [Fact]
        public void ShareListsTheAppsExportsTheStoryAndSendsItToTheChosenApp()
        {
            // ShareTargets is static, so the added app is cleared in finally where other tests
            // won't see it.
            PackageManager.ShareTargets.Add(new ResolveInfo(new ActivityInfo("com.example.chat", ".ShareActivity", "com.example.chat")));
            try
            {
                string data;
                Phone phone = StartInPlayer(out data);

                string panel = phone.Step("tap btnShare");
                // Saving to the device is listed first, followed by the registered app.
                Assert.Contains("[0] [image] | " + QuavorixStrings.SAVE_VIDEO_DEVICE, panel);
                Assert.Contains("[1] [image] | com.example.chat", panel);
                // Picking the app exports the story and then sends it out.
                phone.Step("tap lvShare 1");

                string sent = WaitFor(phone, "[outside app]");
                // The outgoing intent is a SEND of an mp4 stream addressed to the chosen activity,
                // and the export overlay is gone by then.
                Assert.Contains("[outside app] android.intent.action.SEND video/mp4 to com.example.chat/.ShareActivity stream file://", sent);
                Assert.DoesNotContain("rlExporting", sent);
                // The share is also logged to AppsFlyer under Share_ followed by the package name.
                Assert.Contains(AppsFlyerLib.Events, e => e.Key == "Share_com.example.chat");
            }
            finally
            {
                PackageManager.ShareTargets.Clear();
            }
        }

        [Fact]
        public void SaveToDeviceScansTheVideoAndLogsCameraRoll()
        {
            string data;
            Phone phone = StartInPlayer(out data);
            phone.Step("tap btnShare");
            // Index 0 saves to the device. The video under the data folder should reach the media
            // scanner and be logged as camera roll, and no intent should leave the app.
            phone.Step("tap lvShare 0");
            phone.Wait(2);

            Assert.Contains(Android.Media.MediaScannerConnection.ScannedPaths, p => p.StartsWith(data));
            Assert.Contains(AppsFlyerLib.Events, e => e.Key == "Share_CameraRoll");
            Assert.Null(Android.App.ActivityThread.OutsideIntent);
        }

        /// <summary>
        /// These libc calls let the test make a named pipe, open it with raw flags and close the
        /// descriptor.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        static extern int mkfifo(string path, uint mode);

        [DllImport("libc", SetLastError = true)]
        static extern int open(string path, int flags);

        [DllImport("libc")]
        static extern int close(int fd);

        [Fact]
        public void CancelStopsTheExportAndSendsNothing()
        {
            string data;
            Phone phone = StartInPlayer(out data);
            int id = StoryDB.GetStoriesIDs(true).Single();
            // The timeline stored with the automatic story gives the path of its first photo.
            string photo = ((AnimationTemplateTimeline)SerializationTools.DeSerializeBinarySerializer(StoryDB.GetStory(id).Timeline)).GetAllSelectedPhotos()[0];
            phone.Step("tap btnShare");
            // The story's photo becomes a pipe: the export waits on it until the test opens it.
            File.Delete(photo);
            // The mode "644" is parsed in base 8: 6·64 + 4·8 + 4 = 420, which is read and write
            // for the owner and read for everyone else. mkfifo returns 0 on success.
            Assert.Equal(0, mkfifo(photo, Convert.ToUInt32("644", 8)));
            try
            {
                string exporting = phone.Step("tap lvShare 0");
                // Reading the pipe blocks, so the export sits at 0%.
                Assert.Contains("pbExporting View ring 0%", exporting);
                string screen = phone.Step("tap btnCancel");
                // Up to 100 rounds of a tenth of a second each, ending once the exporting overlay
                // leaves the screen.
                for (int i = 0; i < 100 && screen.Contains("rlExporting"); i++)
                {
                    // Opened for writing (O_WRONLY | O_NONBLOCK) and closed: a waiting read ends with no data.
                    int fd = open(photo, 0x801);
                    // A non-blocking open for writing fails while no reader has the pipe open, so
                    // fd is checked before closing it.
                    if (fd >= 0)
                    {
                        close(fd);
                    }
                    phone.Wait(0.1);
                    screen = phone.Screen();
                }

                Assert.Contains("btnShare", screen);
                Assert.DoesNotContain("rlExporting", screen);
                // After cancel, no video file stays in the cache and nothing was handed to the
                // media scanner.
                Assert.False(File.Exists(Path.Combine(data, "cache", "Quavorix", Zaltenex.OpenGL.Extensions.VideoMaker.FileName)));
                Assert.DoesNotContain(Android.Media.MediaScannerConnection.ScannedPaths, p => p.StartsWith(data));
            }
            finally
            {
                // Removes the pipe so it is never left behind in the photo's place.
                File.Delete(photo);
            }
        }

        [Fact]
        public void AnExportErrorShowsItsPopup()
        {
            string data;
            Phone phone = StartInPlayer(out data);
            // A folder where the video file goes: the export cannot write it.
            Directory.CreateDirectory(Path.Combine(data, "cache", "Quavorix", Zaltenex.OpenGL.Extensions.VideoMaker.FileName));
            phone.Step("tap btnShare");
            phone.Step("tap lvShare 0");

            // The failure only shows once the export has run, so the test polls for a dialog.
            string screen = WaitFor(phone, "[dialog]");
            Assert.Contains("[dialog] \"" + QuavorixStrings.ERROR_MAKING_VIDEO + "\"", screen);
            Assert.DoesNotContain("rlExporting", screen);
        }

        [Fact]
        public void AnExportThatCannotStartShowsItsPopupAndGivesBackTheControls()
        {
            string data;
            Phone phone = StartInPlayer(out data);
            // A file where the cache folder goes: the export cannot even start.
            string cache = Path.Combine(data, "cache", "Quavorix");
            // Any cache folder the player already made is removed first, so the file can take its
            // path.
            if (Directory.Exists(cache))
            {
                Directory.Delete(cache, true);
            }
            File.WriteAllText(cache, "");
            phone.Step("tap btnShare");

            // Here the dialog is already in the screen that the tap returns, with no waiting.
            Assert.Contains("[dialog] \"" + QuavorixStrings.ERROR_MAKING_VIDEO + "\"", phone.Step("tap lvShare 0"));
            phone.Step("dialog positive");
            // Once the dialog is dismissed the share panel opens again, which shows that the
            // controls were given back.
            Assert.Contains("[0] [image] | " + QuavorixStrings.SAVE_VIDEO_DEVICE, phone.Step("tap btnShare"));
        }

        [Fact]
        public void AppSettingsShowsTheVersionThePagesAndTheEmailChooser()
        {
            string data;
            Phone phone = StartPhone(out data);

            Assert.Contains("tvVersion TextView \"Quavorix 1.0 (1)\"", phone.Step("tap imgBtnSettings"));
            // Each entry holds a button id and an asset path under Html, split on the space.
            foreach (string page in new[] { "btnFAQ Faq/faq.html", "btnTerms Terms/Terms.html", "btnLibraries Libraries/Libraries.html", "btnMaps Maps/maps.html" })
            {
                string url = "file:///android_asset/Html/" + page.Split(' ')[1];
                string shown = phone.Step("tap " + page.Split(' ')[0]);
                // The page's title comes from FBWebChromeClient: the URL once loaded.
                Assert.Contains("== ShowTextActivity \"" + url + "\"", shown);
                Assert.Contains("wvControl WebView " + url + " \"", shown);
                // Rules out a page that failed to load from the assets.
                Assert.DoesNotContain("no such asset", shown);
                phone.Step("back");
            }
            string email = phone.Step("tap btnEmail");
            // Email goes through a chooser that wraps a SENDTO mailto intent, and the message
            // carries the app version.
            Assert.Contains("[outside app] android.intent.action.CHOOSER \"" + QuavorixStrings.SEND_EMAIL + "\": android.intent.action.SENDTO mailto:", email);
            Assert.Contains("App: 1.0 (1)", email);
        }

        [Fact]
        public void AutomaticStoriesAppearOnTheOpenHomeScreenAndOpeningOneMarksItSeen()
        {
            string data;
            Phone phone = StartPhone(out data);
            int id = WaitForAutoStory(phone);

            // The NEW badge arrives from background work, so the screen is polled for it.
            string home = WaitFor(phone, "NEW");
            Assert.Contains("txtAutoCounter TextView \"1\"", home);
            Assert.Contains("NEW", home);
            phone.Step("tap gvAutoStories 0");
            Assert.Equal(typeof(OpenGlActivity), phone.CurrentActivity.GetType());
            // Opening the story in the player should mark it seen straight away.
            Assert.True(StoryDB.GetStorySeen(id));
            home = phone.Step("back");
            Assert.Contains("== MyStoriesActivity", home);
            // Back home, the counter and badge are gone because no unseen automatic story is left.
            Assert.DoesNotContain("txtAutoCounter", home);
            Assert.DoesNotContain("NEW", home);
        }

        [Fact]
        public void EventsReachEveryTrackerAppsFlyerOnlyItsListAndTheAppGoesToForegroundAndBackgroundOnce()
        {
            // AppsFlyerLib.Events is static and grows across tests. Foreground is therefore
            // counted before the phone starts and background after, and the asserts compare
            // against those counts.
            int foreground = AppsFlyerLib.Events.Count(e => e.Key == "App_Foreground");
            string data;
            Phone phone = StartPhone(out data);
            int background = AppsFlyerLib.Events.Count(e => e.Key == "App_Background");
            phone.Step("tap imgBtnSettings");
            phone.Step("back");

            // Insights should get the settings screen and Google Analytics an EntryPoint hit
            // ('&ea' is the event action). AppsFlyer should get neither the entry point nor any
            // screen event.
            Assert.Contains("Track Screen/BelreRo.AppSettingsActivity", Xamarin.Insights.Sent.ToArray());
            Assert.Contains(Android.Gms.Analytics.GoogleAnalytics.Hits.ToArray(), h => h.ContainsKey("&ea") && h["&ea"] == "EntryPoint");
            Assert.DoesNotContain(AppsFlyerLib.Events, e => e.Key == "App_EntryPoint" || e.Key.StartsWith("Screen"));
            Assert.Equal(foreground + 1, AppsFlyerLib.Events.Count(e => e.Key == "App_Foreground"));
            // Going to settings and back inside the app adds one foreground event from the start
            // and no background event.
            Assert.Equal(background, AppsFlyerLib.Events.Count(e => e.Key == "App_Background"));
            // Backing out of the home screen leaves the app, which should then go to the
            // background exactly once.
            phone.Step("back");
            Assert.Equal(background + 1, AppsFlyerLib.Events.Count(e => e.Key == "App_Background"));
        }

        [Fact]
        public void TheAppStillGoesToTheBackgroundAfterAScreenPartlyCoveredIt()
        {
            string data;
            Phone phone = StartPhone(out data);
            int background = AppsFlyerLib.Events.Count(e => e.Key == "App_Background");
            // A screen that covers part of the home screen pauses it and, when it closes, resumes it without stopping it.
            System.Reflection.BindingFlags internals = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // PerformPause and PerformResume are non-public, so reflection calls them directly,
            // with no stop in between.
            typeof(Android.App.Activity).GetMethod("PerformPause", internals).Invoke(phone.CurrentActivity, null);
            typeof(Android.App.Activity).GetMethod("PerformResume", internals).Invoke(phone.CurrentActivity, null);
            phone.Step("back");
            // The pause without a stop must not use up the later background event.
            Assert.Equal(background + 1, AppsFlyerLib.Events.Count(e => e.Key == "App_Background"));
        }

        [Fact]
        public void EditShowsTheDiskSpacePopupWhenTheCacheHasTooLittleFreeSpace()
        {
            string data;
            Phone phone = StartInPlayer(out data);
            // More than the cache folder's drive has free: the real check then fails.
            long required = QuavorixActivity.SPACE_REQUIRED_IN_MB;
            // Free megabytes plus 1000: with 5000 MB free, the requirement becomes 6000 MB. The
            // value is static and is put back in finally.
            QuavorixActivity.SPACE_REQUIRED_IN_MB = new DriveInfo(data).AvailableFreeSpace / (1024 * 1024) + 1000;
            try
            {
                // Edit is reached with playback paused.
                phone.Step("tap btnPause");
                string screen = phone.Step("tap llEdit");
                Assert.Contains("[dialog] \"" + QuavorixStrings.NO_DISK_SPACE + "\"", screen);
                // After the dialog, the player is still the current screen.
                Assert.Equal(typeof(OpenGlActivity), phone.CurrentActivity.GetType());
            }
            finally
            {
                QuavorixActivity.SPACE_REQUIRED_IN_MB = required;
            }
        }

        [Fact]
        public void TheInstallReferrerSetsTheCampaignInMixpanelAndTracksTheInstall()
        {
            string data;
            Phone phone = StartPhone(out data);
            // Takes the last Mixpanel tracker in the shared list. Its install count is read first,
            // since earlier phones may have tracked installs too.
            Mixpanel.Android.MpMetrics.MixpanelAPI mixpanel = Analytics.Trackers.OfType<MixpanelTracker>().Last().MixpanelInstance;
            int installs = mixpanel.TrackedEvents.Count(e => e == "App Install");

            // The referrer value is a query string whose media_source and campaign pairs become
            // super properties.
            string screen = phone.Step("broadcast com.android.vending.INSTALL_REFERRER referrer=media_source=facebook&campaign=spring");

            Assert.Contains("delivered to 1 receiver(s)", screen);
            Assert.Equal("facebook", mixpanel.SuperProperties["media_source"].ToString());
            Assert.Equal("spring", mixpanel.SuperProperties["campaign"].ToString());
            Assert.Equal(installs + 1, mixpanel.TrackedEvents.Count(e => e == "App Install"));
            // Without a referrer extra, the campaign is set to Organic.
            phone.Step("broadcast com.android.vending.INSTALL_REFERRER");
            Assert.Equal("Organic", mixpanel.SuperProperties["campaign"].ToString());
        }
    }
}
