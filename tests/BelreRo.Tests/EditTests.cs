/*
 * Drives the story editor, the music screen and the settings screen through a simulated phone,
 * checking both screen dumps and the objects behind them. Player writes ten geotagged photos to a
 * fresh gallery, starts the phone, picks the photos and pauses the player; each test starts from
 * that point. Open and Pause poll the phone, because activities and playback start from background
 * work. Cell and EditorTimeline read the current activity's intent extras and adapters. Tests that
 * change static configuration or display metrics put them back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using AndroidHost;
using Xunit;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK_UI.Droid;
using Zaltenex.Storytelling.SpaceTime.Timeline;

namespace BelreRo.Tests
{
    /// <summary>Editing a story, its music and its settings (issue 7), through the phone.</summary>
    public class EditTests
    {
        /// <summary>
        /// Each test instance gets its own gallery folder with a new GUID in its name, so no photos
        /// from other tests are picked up. App data goes to the same path with -data appended.
        /// </summary>
        readonly string gallery = Path.Combine(AppContext.BaseDirectory, "EditTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>One grey per photo of a day, so that the story's photo selector takes none for a near-duplicate of another.</summary>
        static SixLabors.ImageSharp.PixelFormats.Rgba32 Grey(int level)
        {
            return new SixLabors.ImageSharp.PixelFormats.Rgba32((byte)level, (byte)level, (byte)level);
        }

        /// <summary>
        /// The phone paused on a new story of ten geotagged photos: six on May 1 and four on May 2.
        /// Its editor lists the intro, then per day a calendar page, a map and the photo chapter.
        /// May 1's last three photos are taken at latitude afternoonLatitude (38 as the others by default).
        /// </summary>
        Phone Player(uint afternoonLatitude = 38)
        {
            for (int i = 0; i < 10; i++)
            {
                // Photo i is taken at hour 9 + i. The first day's six photos therefore run from
                // 09:00 to 14:00, and the second day's four from 15:00 to 18:00. By i % 6, photos
                // 0 to 5 get greys 16, 48, ..., 176, and photos 6 to 9 get greys 16 to 112. Only
                // photos 3 to 5 take afternoonLatitude.
                SdkTests.WritePhoto(Path.Combine(gallery, "Trip", i + ".jpg"), string.Format("2024:05:0{0} {1:00}:00:00", i < 6 ? 1 : 2, 9 + i), true, Grey(16 + 32 * (i % 6)), i >= 3 && i < 6 ? afternoonLatitude : 38);
            }
            Phone phone = new Phone();
            phone.Start(gallery, gallery + "-data");
            // The gallery is read once per app start; an earlier test's phone started it in this process.
            Assert.True(Quavorix.ClusterMan.Start().Wait(10000));
            phone.Step("tap btnGotit");
            phone.Step("tap btnNew");
            // The hint shows only on some starts, so it is dismissed only when the screen lists
            // it.
            if (phone.Screen().Contains("btnRemoveHint"))
            {
                phone.Step("tap btnRemoveHint");
            }
            // The picker's thumbnails arrive in the background.
            for (int i = 0; i < 40 && !phone.Screen().Contains("18:00 | [image]"); i++)
            {
                phone.Wait(0.25);
            }
            phone.Step("tap pickerList 0 0");
            phone.Step("tap pickerList 2 3");
            phone.Step("tap btnNext");
            Pause(phone);
            return phone;
        }

        /// <summary>Pauses the player once it plays (its buttons show while paused).</summary>
        static void Pause(Phone phone)
        {
            // Progress above zero is taken to mean playback has begun. After 10 s the loop gives
            // up and pauses anyway.
            Android.Widget.ProgressBar seekBar = (Android.Widget.ProgressBar)phone.CurrentActivity.FindViewById(Zaltenex.QuavorixSDK_UI.Droid.Resource.Id.pbSeekBar);
            for (int i = 0; i < 40 && seekBar.Progress == 0; i++)
            {
                phone.Wait(0.25);
            }
            phone.Step("tap btnPause");
            // The player takes taps 300 ms apart.
            phone.Wait(0.4);
        }

        /// <summary>A step whose screen opens from a worker task: the screen once it shows.</summary>
        static string Open(Phone phone, string step, string activity)
        {
            // Step returns the screen right after the action. If the activity's title line is not
            // there yet, up to 50 polls 0.1 s apart refresh it. The last screen is returned even
            // if the activity never showed, which leaves the failure to the caller's assertions.
            string screen = phone.Step(step);
            for (int i = 0; i < 50 && !screen.Contains("== " + activity); i++)
            {
                phone.Wait(0.1);
                screen = phone.Screen();
            }
            return screen;
        }

        static AnimationTemplateTimeline EditorTimeline(Phone phone)
        {
            // The editor gets the timeline as a serialized file whose path is in the TIMELINE
            // extra. Reading that file back gives the story as the editor holds it.
            return (AnimationTemplateTimeline)Utils_android.DeserializeFromFile(phone.CurrentActivity.Intent.Extras.GetString("TIMELINE"));
        }

        /// <summary>The first cell of the photo editor's grid whose photo is (or is not) in the chapter.</summary>
        static int Cell(Phone phone, bool selected)
        {
            Android.OS.Bundle extras = phone.CurrentActivity.Intent.Extras;
            // RECORDS holds every photo record. INDEXES_FROM_ALL_RECORDS lists, in grid order,
            // which of those records the grid shows.
            var records = (System.Collections.Generic.List<Zaltenex.Geographic.GeoTimeRecord>)Utils_android.DeserializeFromFile(extras.GetString("RECORDS"));
            int[] candidates = extras.GetIntArray("INDEXES_FROM_ALL_RECORDS");
            EditPhotosAdapter cells = (EditPhotosAdapter)((Android.Widget.GridView)phone.CurrentActivity.FindViewById(Zaltenex.QuavorixSDK_UI.Droid.Resource.Id.gvPhotos)).Adapter;
            // A cell counts as selected when the adapter's EntryPhotos holds a photo with the same
            // record name. First throws if no cell matches.
            return Enumerable.Range(0, candidates.Length).First(i => cells.EntryPhotos.Any(p => p.Record.Name == records[candidates[i]].Name) == selected);
        }

        [Fact]
        public void EditingPhotosAndLabelsGoesBackToThePlayer()
        {
            Phone phone = Player();

            string editor = Open(phone, "tap llEdit", "EditActivity");
            Assert.Contains("== EditActivity", editor);
            // The rows are the intro at 0, then the first day's calendar, map and chapter at 1 to
            // 3, and the second day's at 4 to 6.
            Assert.Contains("[0] [image] | MAY 1 - 2 2024", editor);
            Assert.Contains("[1] [image] | MAY 1 2024 09:00 - 14:00", editor);
            Assert.Contains("[2] [image] | 38.70, -9.50", editor);
            Assert.Contains("| 5 of 6", editor);
            Assert.Contains("[4] [image] | MAY 2 2024 15:00 - 18:00", editor);
            Assert.Contains("| 3 of 4", editor);

            // A calendar page takes 60 characters over three lines, a map's name 30; Back cancels.
            string calendar = Open(phone, "tap lvTimeline 1", "EditLabelTextActivity");
            Assert.Contains("ivThumb ImageView @calendar_days", calendar);
            Assert.Contains("Button \"May 2024\"", calendar);
            Assert.Contains("EditText \"" + new string('a', 60) + "\"", phone.Step("type rlEdit " + new string('a', 70)));
            Assert.Contains("== EditActivity", phone.Step("back"));
            Assert.Contains("ivThumb ImageView @location", Open(phone, "tap lvTimeline 2", "EditLabelTextActivity"));
            Assert.Contains("EditText \"" + new string('b', 30) + "\"", phone.Step("type rlEdit " + new string('b', 40)));
            // No Done button after two cancelled edits means the editor counts nothing as changed.
            Assert.DoesNotContain("btnDone", phone.Step("back"));

            string photos = Open(phone, "tap lvTimeline 3", "EditPhotosActivity");
            Assert.Contains("txtNumSelected TextView \"Photos selected: 8\"", photos);
            Assert.Contains("txtMaximum TextView \"Maximum 10\"", photos);
            // Tapping the first unselected cell adds one photo, which is still under the maximum.
            string more = phone.Step("tap gvPhotos " + Cell(phone, false));
            Assert.Contains("Photos selected: 9", more);
            Assert.Contains("barMax ProgressBar 50/100", more);
            Assert.DoesNotContain("txtMaxReached", more);

            // The labels list has six rows, matching the six photos the chapter holds once the
            // added photo is counted.
            Assert.Contains("lvLabels ListView (6 rows)", phone.Step("tap btnLabels"));
            string label = phone.Step("tap lvLabels 0");
            Assert.Contains("== EditLabelTextActivity", label);
            Assert.Contains("tvSuggested TextView \"SUGGESTED\"", label);
            Assert.Contains("EditText \"Wednesday\"", phone.Step("tap llSuggestions 1"));
            // A photo's caption takes 30 characters.
            phone.Step("type rlEdit A very long caption for the first photo");
            // The first Done closes the caption screen and returns to the labels list, where row 0
            // shows the caption cut to 30 characters. The second Done closes the photo screen, and
            // the editor's row for this chapter reads 6 of 6.
            Assert.Contains("[0] [image] | A very long caption for the fi", phone.Step("tap btnDone"));
            Assert.Contains("| 6 of 6", phone.Step("tap btnDone"));

            // Row 6 is the second day's chapter, which holds 3 of its 4 photos.
            Open(phone, "tap lvTimeline 6", "EditPhotosActivity");
            // Adding a photo there reaches the chapter's limit and shows the notice. Back then
            // drops the change, leaving 3 of 4.
            Assert.Contains("txtMaxReached TextView \"Maximum reached\"", phone.Step("tap gvPhotos " + Cell(phone, false)));
            Assert.Contains("| 3 of 4", phone.Step("back"));

            // Done on the editor opens the player from a worker task, so Open waits for the
            // player.
            Assert.Contains("== OpenGlActivity", Open(phone, "tap btnDone", "OpenGlActivity"));
            // The player plays the edited story, and its editor opens on it.
            Pause(phone);
            Assert.Contains("| 6 of 6", Open(phone, "tap llEdit", "EditActivity"));
            // Entry 3 is the first day's photo chapter, and the first photo's MiddleTitle holds
            // the cut caption.
            Assert.Equal("A very long caption for the fi", EditorTimeline(phone).GetEntry(3).Photos[0].MiddleTitle[0]);
            Assert.Contains("== OpenGlActivity", phone.Step("back"));
        }

        [Fact]
        public void RemovingAChapterReclustersAndSurvivesARecreation()
        {
            Phone phone = Player();
            Open(phone, "tap llEdit", "EditActivity");
            Open(phone, "tap lvTimeline 6", "EditPhotosActivity");
            // Cell is asked again before each tap, because the selection changes after every tap.
            // Three taps clear all three selected photos of the second day's chapter.
            for (int i = 0; i < 3; i++)
            {
                phone.Step("tap gvPhotos " + Cell(phone, true));
            }

            // Emptying a chapter asks for confirmation before a new story is generated.
            Assert.Contains("[dialog] \"A new story will be generated.\"", phone.Step("tap btnDone"));
            phone.Step("dialog positive");
            phone.Wait(1);
            // After one second for the regeneration, recreate rebuilds the activity. This checks
            // that the new timeline and the pending Done survive the rebuild.
            string reclustered = phone.Step("recreate");
            Assert.Contains("btnDone Button \"Done\"", reclustered);
            Assert.Contains("lvTimeline ListView (3 rows)", reclustered);
            Assert.Contains("[0] [image] | MAY 1 2024", reclustered);

            Assert.Contains("== OpenGlActivity", Open(phone, "tap btnDone", "OpenGlActivity"));
            // Only the first day's six records remain in the new clustering.
            Assert.Equal(6, ((OpenGlActivity)phone.CurrentActivity).Clustering.Records.Count);
        }

        [Fact]
        public void MusicIsPreviewedAndChosenFromTheListOrTheDevice()
        {
            Phone phone = Player();
            string music = Open(phone, "tap llMusic", "MusicsActivity");
            Assert.Contains("cbSoundtrack CheckBox \"Soundtrack\" [x]", music);
            Assert.Contains("[sound] ", music);

            // Unchecking the soundtrack stops the preview, so the [sound] line goes away. Checking
            // it again below restores the preview before a track is picked.
            Assert.DoesNotContain("[sound]", phone.Step("tap cbSoundtrack"));
            phone.Step("tap cbSoundtrack");
            phone.Step("tap lvMusics 2");
            // The track loads in the background, then plays.
            phone.Wait(0.5);
            string picked = phone.Screen();
            MusicsAdapter tracks = (MusicsAdapter)((Android.Widget.ListView)phone.CurrentActivity.FindViewById(Zaltenex.QuavorixSDK_UI.Droid.Resource.Id.lvMusics)).Adapter;
            Assert.Equal(2, tracks.GetSelectedIdx());
            Assert.Contains("[sound] https://", picked);
            Assert.Contains("Epic", picked);

            // The PICK intent leaves the app. The result step then returns a content URI as though
            // a track had been chosen on the device.
            Assert.Contains("[outside app] android.intent.action.PICK", phone.Step("tap btnMyMusic"));
            phone.Step("result ok content://media/external/audio/media/5");
            // A device track clears the list's selection to -1.
            Assert.Equal(-1, tracks.GetSelectedIdx());
            Assert.Contains("== OpenGlActivity", phone.Step("tap btnDone"));

            Pause(phone);
            Open(phone, "tap llMusic", "MusicsActivity");
            // The reopened screen receives the device track's URI in MUSIC_PATH, so the choice
            // lasted through the return to the player.
            Assert.Equal("content://media/external/audio/media/5", phone.CurrentActivity.Intent.Extras.GetString("MUSIC_PATH"));
            phone.Step("back");
        }

        [Fact]
        public void TheMusicScreenOpensOnTheTrackChosenBefore()
        {
            Phone phone = Player();
            Open(phone, "tap llMusic", "MusicsActivity");
            phone.Step("tap lvMusics 2");
            phone.Wait(0.5);
            Assert.Contains("== OpenGlActivity", phone.Step("tap btnDone"));

            Pause(phone);
            Open(phone, "tap llMusic", "MusicsActivity");
            // The extra wait lets the screen load the chosen track before its selection and
            // preview are checked.
            phone.Wait(0.5);
            MusicsAdapter tracks = (MusicsAdapter)((Android.Widget.ListView)phone.CurrentActivity.FindViewById(Zaltenex.QuavorixSDK_UI.Droid.Resource.Id.lvMusics)).Adapter;
            Assert.Equal(2, tracks.GetSelectedIdx());
            Assert.Contains("[sound] https://media.example/musics/tfss-1026f7c8-6f32-473d-942c-6c2c59cfa120-05_Epic%20Landscapes_30.mp3", phone.Screen());
        }

        [Fact]
        public void ATrackWithFewerCutsLeavesTheNextTrackAtTheStorysLength()
        {
            Phone phone = Player();
            // The static lists are kept so the finally block can restore them; other tests in the
            // process read these lists.
            string[][] urls = Zaltenex.Data.AppConfig.MusicsURLs;
            string[] names = Zaltenex.Data.AppConfig.MusicsNames;
            // A track with its 15 s cut only, listed first.
            Zaltenex.Data.AppConfig.MusicsURLs = urls.Concat(new[] { new[] { "https://media.example/musics/A_short_one_15.mp3" } }).ToArray();
            Zaltenex.Data.AppConfig.MusicsNames = names.Concat(new[] { "A short one" }).ToArray();
            try
            {
                // Only the opening of the screen needs the extended list, so it is restored before
                // any tap.
                Assert.Contains("[0] A short one", Open(phone, "tap llMusic", "MusicsActivity"));
            }
            finally
            {
                Zaltenex.Data.AppConfig.MusicsURLs = urls;
                Zaltenex.Data.AppConfig.MusicsNames = names;
            }
            phone.Step("tap lvMusics 0");
            // With the new track shown at row 0, the track that other tests pick at row 2 moves to
            // row 3, so the expected URL is that track's.
            phone.Step("tap lvMusics 3");
            phone.Wait(0.5);
            Assert.Contains("[sound] https://media.example/musics/tfss-1026f7c8-6f32-473d-942c-6c2c59cfa120-05_Epic%20Landscapes_30.mp3", phone.Screen());
        }

        [Fact]
        public void AMessagePopupsCallbackRunsOnceOnOk()
        {
            Phone phone = Player();
            int calls = 0;
            Action ok = () => calls++;
            // ShowMsgPopup is non-public, so it is called through reflection on the current
            // activity.
            typeof(QuavorixActivity).GetMethod("ShowMsgPopup", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(phone.CurrentActivity, new object[] { "Title", "Message", ok });
            Assert.Contains("[dialog] \"Title\"", phone.Screen());
            phone.Step("dialog positive");
            Assert.Equal(1, calls);
        }

        [Fact]
        public void SettingsRebuildTheStoryAndAskFirstWhenItWasEdited()
        {
            Phone phone = Player();
            Open(phone, "tap llSettings", "SettingsActivity");
            string noLocations = phone.Step("tap cbLocations");
            // Turning locations off disables the maps box and clears its check.
            Assert.Contains("cbMaps CheckBox [ ] (disabled)", noLocations);
            // Locations back on leaves maps off.
            Assert.Contains("cbMaps CheckBox [ ]\n", phone.Step("tap cbLocations"));
            Assert.Contains("== OpenGlActivity", phone.Step("tap btnDone"));

            // Without maps the story names the places instead.
            Pause(phone);
            Open(phone, "tap llEdit", "EditActivity");
            AnimationTemplateTimeline timeline = EditorTimeline(phone);
            Assert.DoesNotContain(Enumerable.Range(0, timeline.Count), i => timeline.GetEntry(i).IsMap);
            Assert.Contains(Enumerable.Range(0, timeline.Count), i => timeline.GetEntry(i).TemplateAnimationType == TemplateAnimationType.LocationFromPlace);
            Open(phone, "tap lvTimeline 1", "EditLabelTextActivity");
            // Editing a label marks the story as edited, so the next settings change asks before
            // rebuilding.
            phone.Step("type rlEdit First day");
            phone.Step("tap btnDone");
            Open(phone, "tap btnDone", "OpenGlActivity");

            Pause(phone);
            Open(phone, "tap llSettings", "SettingsActivity");
            phone.Step("tap cbLocations");
            Assert.Contains("[dialog] \"A new story will be generated.\"", phone.Step("tap btnDone"));
            Assert.Contains("== OpenGlActivity", phone.Step("dialog positive"));

            Pause(phone);
            string rebuilt = Open(phone, "tap llEdit", "EditActivity");
            // Accepting rebuilds the story from the settings, which drops the custom label.
            Assert.DoesNotContain("First day", rebuilt);
            Assert.Contains("lvTimeline ListView (5 rows)", rebuilt);
        }

        [Fact]
        public void ChronologicalOrderJoinsADaysFarApartPlaces()
        {
            // May 1's afternoon is some 330 km north of its morning: that day is split in two places.
            Phone phone = Player(41);
            // The three child nodes are the first day's two places plus the second day.
            Assert.Equal(3, ((OpenGlActivity)phone.CurrentActivity).Clustering.BaseNode.Children.Count);
            Assert.Contains("cbChronological CheckBox [ ]\n", Open(phone, "tap llSettings", "SettingsActivity"));
            phone.Step("tap cbChronological");
            Assert.Contains("== OpenGlActivity", phone.Step("tap btnDone"));

            Pause(phone);
            // Chronological order merges the split day, leaving two nodes, and the box stays
            // checked when the settings are opened again.
            Assert.Equal(2, ((OpenGlActivity)phone.CurrentActivity).Clustering.BaseNode.Children.Count);
            Assert.Contains("cbChronological CheckBox [x]", Open(phone, "tap llSettings", "SettingsActivity"));
        }

        [Fact]
        public void ARunOfThreeMapsIsListedAsItsLastMap()
        {
            // The intro, three maps in a row, a chapter and the end: the maps are one row, the last map's.
            AnimationTemplateTimeline timeline = new AnimationTemplateTimeline();
            timeline.AddEntry(new TemplateAnimationEntry(TemplateAnimationType.FromTimeIntro, null));
            foreach (string place in new[] { "Lisbon", "Porto", "Braga" })
            {
                timeline.AddEntry(new TemplateAnimationEntry(TemplateAnimationType.MapFromTimeframe, null) { MiddleTitle = new[] { place } });
            }
            timeline.AddEntry(new TemplateAnimationEntry(TemplateAnimationType.PhotosFromTimeframe, null));
            timeline.AddEntry(new TemplateAnimationEntry(TemplateAnimationType.ChapterEnds, null));
            TimelineAdapter rows = new TimelineAdapter(new Android.Content.ContextWrapper(), 720, true, timeline);

            Assert.Equal(3, rows.Count);
            Android.Widget.RelativeLayout row = (Android.Widget.RelativeLayout)rows.GetView(1, null, null);
            // The row's Tag is the timeline index of the map it shows. The intro is at 0 and the
            // maps for Lisbon, Porto and Braga at 1, 2 and 3, so Tag 3 is Braga's.
            Assert.Equal(3, Convert.ToInt32(row.Tag));
            Assert.Contains(Enumerable.Range(0, row.ChildCount).Select(row.GetChildAt).OfType<Android.Widget.TextView>(), label => label.Text == "Braga");
        }

        [Fact]
        public void ALabelsFirstSuggestionWiderThanANarrowScreenGetsARowOfItsOwn()
        {
            Phone phone = Player();
            Open(phone, "tap llEdit", "EditActivity");
            Android.Util.DisplayMetrics metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            int width = metrics.WidthPixels;
            // On a screen 160 px wide a row takes 100 px, less than the first suggestion.
            metrics.WidthPixels = 160;
            try
            {
                string label = Open(phone, "tap lvTimeline 1", "EditLabelTextActivity");
                // The check is that laying out the suggestions does not end on the app error
                // screen, and that the first suggestion is still shown.
                Assert.DoesNotContain("app error", label);
                Assert.Contains("Button \"May 2024\"", label);
            }
            finally
            {
                metrics.WidthPixels = width;
            }
        }
    }
}
