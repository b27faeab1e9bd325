/*
 * Walks through making a story on a simulated phone. It covers the picker over six photos in two
 * albums across two days, the player it opens, the theme and length buttons, and saving, replaying
 * and deleting a story. Picker writes the gallery, starts the phone and waits for album clustering
 * before tapping past the splash and the hint. Player then picks a range across both days and
 * opens the new story. Some tests reach into static state (PickerSelection, Quavorix.ClusterMan,
 * the thumbnail cache) or call non-public Activity lifecycle methods through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AndroidHost;
using Xunit;
using Zaltenex.Data;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK_UI.Droid;
using Media = Android.Provider.MediaStore.Images.Media;

namespace BelreRo.Tests
{
    /// <summary>Making a story (issue 6): picker, player, theme and length, save, delete, through the phone.</summary>
    public class StoryTests
    {
        /// <summary>The temp folder when the first test began (a phone points TMPDIR at its app's cache).</summary>
        static readonly string Temp = Path.GetTempPath();

        /// <summary>The gallery folder of this test.</summary>
        readonly string gallery = Path.Combine(Temp, "StoryTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The phone on the picker over a fresh data folder and a gallery of six photos over two days:
        /// Trip holds 1-5 (1, 2 and 4 with GPS), Home holds 6; the hints dismissed.
        /// </summary>
        Phone Picker(bool gps = true)
        {
            // With gps false none of the photos is geotagged, which gives the camera roll without
            // places.
            SdkTests.WritePhoto(Path.Combine(gallery, "Trip", "1.jpg"), "2024:05:01 10:00:00", gps);
            SdkTests.WritePhoto(Path.Combine(gallery, "Trip", "2.jpg"), "2024:05:01 12:00:00", gps);
            SdkTests.WritePhoto(Path.Combine(gallery, "Trip", "3.jpg"), "2024:05:01 15:00:00", false);
            SdkTests.WritePhoto(Path.Combine(gallery, "Trip", "4.jpg"), "2024:05:02 09:00:00", gps);
            SdkTests.WritePhoto(Path.Combine(gallery, "Trip", "5.jpg"), "2024:05:02 13:00:00", false);
            SdkTests.WritePhoto(Path.Combine(gallery, "Home", "6.jpg"), "2024:05:02 19:00:00", false);
            Phone phone = new Phone();
            // The data folder sits beside the gallery and is named after it.
            phone.Start(gallery, gallery + "-data");
            // The app reads the gallery as it starts, on a background thread: wait for it.
            Assert.True(Quavorix.ClusterMan.Start().Wait(10000));
            phone.Step("tap btnGotit");
            phone.Step("tap btnNew");
            // The picker hint is tapped away only when the screen shows it.
            if (phone.Screen().Contains("btnRemoveHint"))
            {
                phone.Step("tap btnRemoveHint");
            }
            return phone;
        }

        /// <summary>The phone playing a new story of the geotagged photos of both days (1, 2 and 4).</summary>
        Phone Player()
        {
            Phone phone = Picker();
            // Tapping the first photo of each of the two sections gives a range over both days.
            // The player keeps photos 1, 2 and 4.
            phone.Step("tap pickerList 0 0");
            phone.Step("tap pickerList 1 0");
            Assert.Contains("== OpenGlActivity", phone.Step("tap btnNext"));
            // One second of playback, so the seek bar has moved.
            phone.Wait(1);
            return phone;
        }

        static int SeekBar(Phone phone)
        {
            // Progress of the player's seek bar, used to tell whether playback moves.
            return ((Android.Widget.ProgressBar)phone.CurrentActivity.FindViewById(Zaltenex.QuavorixSDK_UI.Droid.Resource.Id.pbSeekBar)).Progress;
        }

        [Fact]
        public void PickerShowsTheAlbumsAndAFrameSelectionStartsThePlayer()
        {
            Phone phone = Picker();
            // All photos holds the six photos across its day sections.
            Assert.Equal(6, Quavorix.ClusterMan.AlbumsData[0].AlbumImgsPerSectionAll.Sum(s => s.Count));
            Assert.Contains("@select_on", phone.Screen());
            Assert.Contains("[1] MAY 2 2024 09:00 - 19:00", phone.Step("tap btnGeoTag"));
            Assert.Contains("[0] All photos", phone.Step("tap btnAlbums"));
            Assert.Contains("btnAlbums Button \"Trip\"", phone.Step("tap albumsList 2"));
            phone.Step("tap btnAlbums");
            phone.Step("tap albumsList 0");

            // The first tap sets only the start: FROM shows, and Next stays hidden until an end is
            // picked.
            string first = phone.Step("tap pickerList 0 0");
            Assert.Contains("FROM | MAY 01 2024", first);
            Assert.DoesNotContain("btnNext", first);
            Assert.Contains("TO | MAY 02 2024", phone.Step("tap pickerList 1 0"));
            // Restart clears the frame, hiding both the label and Next.
            string cleared = phone.Step("tap btnRestart");
            Assert.DoesNotContain("FROM", cleared);
            Assert.DoesNotContain("btnNext", cleared);

            phone.Step("tap pickerList 0 1");
            phone.Step("tap pickerList 1 0");
            Assert.Contains("== OpenGlActivity", phone.Step("tap btnNext"));
            Android.OS.Bundle extras = phone.CurrentActivity.Intent.Extras;
            Assert.True(extras.GetBoolean("NEW_STORY"));
            Assert.Equal(2, extras.GetStringArray("PHOTOS").Length);
            // Photos are passed as media store content URIs rather than as file paths.
            Assert.StartsWith(Media.ExternalContentUri + "/", extras.GetStringArray("PHOTOS")[0]);
            Assert.Equal(4, extras.GetInt("THEME"));
            Assert.Equal(30f, extras.GetFloat("DURATION"));
        }

        [Fact]
        public void PickerShowsOrganizingWhileTheGalleryIsClustered()
        {
            Phone phone = Picker();
            List<string> shown = new List<string>();
            // Each progress event records the status text the picker shows at that moment.
            EventHandler<ProgressChangeEventArgs> read = (sender, e) =>
                shown.Add(((Android.Widget.TextView)phone.CurrentActivity.FindViewById(Resource.Id.txtClustering)).Text);
            Quavorix.ClusterMan.ProgressChanged += read;
            try
            {
                // A photo of a new album comes to the gallery, which is read again (as when the app comes back).
                SdkTests.WritePhoto(Path.Combine(gallery, "Beach", "7.jpg"), "2024:05:03 10:00:00", true);
                Media.LoadPhotoFolder(gallery);
                Assert.True(Quavorix.ClusterMan.Start().Wait(10000));
            }
            finally
            {
                // ClusterMan is static, so the handler is removed in finally.
                Quavorix.ClusterMan.ProgressChanged -= read;
            }

            Assert.Contains("Organizing All photos..", shown);
            // The new album follows the three earlier ones, at index 3.
            Assert.Contains("[3] Beach", phone.Step("tap btnAlbums"));
        }

        [Fact]
        public void ACameraRollWithoutPlacesTellsHowToGetThem()
        {
            // Without GPS, both the geo button and a dialog explain that there are no places.
            Phone phone = Picker(false);

            string screen = phone.Screen();
            Assert.Contains("btnGeoTag Button \"These photos are not geotagged.\"", screen);
            Assert.Contains("[dialog] \"No location information\"", screen);
        }

        [Fact]
        public void SinglePhotoModeAndAnInvalidSelection()
        {
            Phone phone = Picker();
            // The mode button switches to single-photo picking.
            Assert.Contains("@toggle_photos", phone.Step("tap btnPickMode"));
            phone.Step("tap pickerList 0 1");

            // One photo on its own is an invalid selection: Next stays on the picker and shows a
            // dialog.
            string screen = phone.Step("tap btnNext");
            Assert.Contains("== PickerActivity", screen);
            Assert.Contains("[dialog] \"Invalid selection\"", screen);
            phone.Step("dialog positive");
            // A second photo makes the selection valid, and the player receives both photos.
            phone.Step("tap pickerList 1 0");
            Assert.Contains("== OpenGlActivity", phone.Step("tap btnNext"));
            Assert.Equal(2, phone.CurrentActivity.Intent.Extras.GetStringArray("PHOTOS").Length);
        }

        [Fact]
        public void NextWithAStaleSelectionLeavesThePickerUsable()
        {
            Phone phone = Picker();
            phone.Step("tap pickerList 0 0");
            phone.Step("tap pickerList 1 0");
            // The selection reaches past the album's rows, as one left from a longer album would.
            Zaltenex.Storytelling.SpaceTime.PickerSelection.SelectedIndexes = new List<Tuple<int, int>> { Tuple.Create(0, 0), Tuple.Create(9, 0) };

            // Next should stay on the picker, and the albums button should still work afterwards.
            Assert.Contains("== PickerActivity", phone.Step("tap btnNext"));
            Assert.Contains("[0] All photos", phone.Step("tap btnAlbums"));
        }

        [Fact]
        public void AThumbnailFromTheMemoryCacheSurvivesItsRowBeingBoundAgain()
        {
            Phone phone = Picker();
            GeoTimeRecord record = Quavorix.ClusterMan.AlbumsData[0].AlbumImgsPerSectionAll.SelectMany(s => s).First(r => Path.GetFileName(r.Name) == "3.jpg");
            Android.Graphics.Bitmap cached = Android.Graphics.Bitmap.CreateBitmap(8, 8, Android.Graphics.Bitmap.Config.Argb8888);
            // The bitmap goes into the memory cache under the photo's name, so binding the row
            // takes it from there.
            Quavorix.ThumbsMemoryCache.Put(record.Name, cached);
            PhotoLineView line = new PhotoLineView(phone.CurrentActivity, 8, 4, false);
            // One real record and three empty cells.
            GeoTimeRecord[] row = { record, null, null, null };
            line.SetSectionLine(row, 0, null, false, null);
            phone.Wait(1);

            // The row is cleared and bound to the same photo again: the cache hands out the thumbnail it shows.
            line.Clear();
            line.SetSectionLine(row, 0, null, false, null);
            phone.Wait(1);
            // The cached bitmap must still be usable after the second bind.
            Assert.False(cached.IsRecycled);
        }

        [Fact]
        public void ANewStoryIsBuiltFromThePickedPhotosAndPlays()
        {
            Phone phone = Player();
            OpenGlActivity player = (OpenGlActivity)phone.CurrentActivity;
            Assert.Equal(new[] { "1.jpg", "2.jpg", "4.jpg" }, player.Clustering.Records.Select(r => Path.GetFileName(r.Name)));
            int playing = SeekBar(phone);
            // Playback has moved the seek bar within the first second.
            Assert.True(playing > 0);

            string pausedScreen = phone.Step("tap btnPause");
            Assert.Contains("btnPlay Button \"Play\"", pausedScreen);
            // A new, unsaved story offers no Delete.
            Assert.DoesNotContain("btnDelete", pausedScreen);
            int paused = SeekBar(phone);
            phone.Wait(0.5);
            // While paused, the progress holds still for half a second.
            Assert.Equal(paused, SeekBar(phone));
            phone.Step("tap btnPlay");
            phone.Wait(0.5);
            Assert.True(SeekBar(phone) > paused);

            phone.Step("tap btnPause");
            phone.Step("tap btnRewind");
            // Rewind moves the position back to before the paused point.
            Assert.True(SeekBar(phone) < paused);
        }

        [Fact]
        public void ThemeAndLengthButtonsRestartTheStory()
        {
            Phone phone = Player();
            OpenGlActivity player = (OpenGlActivity)phone.CurrentActivity;
            foreach (string theme in new[] { "Matik", "Blurd", "Blunote", "Noir", "Parallax", "Flip" })
            {
                // Each round waits a second so the bar has moved. It then checks that a theme tap
                // sets that theme and restarts from an earlier point.
                phone.Wait(1);
                int before = SeekBar(phone);
                phone.Step("tap btnTheme" + theme);
                Assert.Equal(theme, player.Settings.Theme.ToString());
                Assert.True(SeekBar(phone) < before);
            }
            // Lengths 60, 15 and 30 each set the duration, ending on 30, and no 120 option is
            // shown.
            foreach (int length in new[] { 60, 15, 30 })
            {
                phone.Step("tap btn" + length);
                Assert.Equal(length, player.Settings.Duration);
            }
            Assert.DoesNotContain("lblNumber120", phone.Screen());
        }

        [Fact]
        public void SavingWithoutACoverKeepsThePlayerInUse()
        {
            Phone phone = Picker();
            phone.Step("tap pickerList 0 0");
            phone.Step("tap pickerList 1 0");
            // The photos go from the device after they were picked: the story has no picture for a cover.
            Directory.Delete(gallery, true);
            phone.Step("tap btnNext");
            phone.Wait(1);

            // Saving without a cover stays in the player, stores no story and leaves playback
            // usable.
            Assert.Contains("== OpenGlActivity", phone.Step("tap btnSave"));
            Assert.Empty(StoryDB.GetStoriesIDs(false));
            Assert.Contains("btnPlay Button \"Play\"", phone.Screen());
            phone.Step("tap btnPlay");
            Assert.Contains("btnPause", phone.Screen());
        }

        [Fact]
        public void ARecreatedSavedStoryStillOffersDelete()
        {
            Phone phone = Player();
            phone.Step("tap btnSave");
            phone.Step("tap gvUserStories 0");
            Android.App.Activity shown = phone.CurrentActivity;
            Android.OS.Bundle state = new Android.OS.Bundle();
            // The player's state is saved into a bundle through the non-public lifecycle method.
            Call(shown, "PerformSaveInstanceState", state);

            // Android makes the screen again (after a rotation or the process' end) from its intent and saved state.
            OpenGlActivity again = new OpenGlActivity { Intent = shown.Intent };
            // The new instance gets the old intent and the saved bundle, but no other setup.
            Call(again, "PerformCreate", state);

            // Delete must still be offered, because the story is a saved one.
            Assert.NotNull(again.FindViewById(Zaltenex.QuavorixSDK_UI.Droid.Resource.Id.btnDelete));
        }

        static void Call(Android.App.Activity activity, string method, Android.OS.Bundle state)
        {
            // Looks up a non-public instance method on Activity and invokes it with the bundle as
            // its only argument.
            typeof(Android.App.Activity).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(activity, new object[] { state });
        }

        [Fact]
        public void APlayerStartedWithoutAStoryDoesNotFail()
        {
            Phone phone = new Phone();
            phone.Start(null, gallery + "-data");
            // The player is started with a bare intent that carries no story extras.
            Android.App.Application.Context.StartActivity(new Android.Content.Intent(Android.App.Application.Context, typeof(OpenGlActivity)));

            string screen = phone.Step("screen");
            Assert.Contains("== OpenGlActivity", screen);
            Assert.DoesNotContain("app error", screen);
        }

        [Fact]
        public void SaveGoesHomeAndTheSavedStoryPlaysAgainAndIsDeleted()
        {
            Phone phone = Player();
            string home = phone.Step("tap btnSave");
            Assert.Contains("== MyStoriesActivity", home);
            Assert.Contains("gvUserStories GridView (1 rows)", home);
            int id = StoryDB.GetStoriesIDs(false).Single();
            StoryDB story = StoryDB.GetStory(id);
            Assert.NotNull(story.CoverImage);
            // Records holds the binary-serialized photo list, three photos here.
            Assert.Equal(3, ((List<GeoTimeRecord>)Zaltenex.Serialization.SerializationTools.DeSerializeBinarySerializer(story.Records)).Count);
            // Seen is reset so that the tap below can show that opening a saved story marks it
            // seen.
            story.Seen = false;
            StoryDB.UpdateStory(story);

            phone.Step("tap gvUserStories 0");
            Assert.False(phone.CurrentActivity.Intent.Extras.GetBoolean("NEW_STORY"));
            Assert.True(StoryDB.GetStorySeen(id));
            phone.Wait(1);
            Assert.True(SeekBar(phone) > 0);

            phone.Step("tap btnPause");
            // Delete asks for confirmation. Confirming returns home with no saved stories and
            // removes the row from the database.
            Assert.Contains("Do you want to delete this story?", phone.Step("tap btnDelete"));
            string after = phone.Step("dialog positive");
            Assert.Contains("gvUserStories GridView (0 rows)", after);
            Assert.Null(StoryDB.GetStory(id));
        }
    }
}
