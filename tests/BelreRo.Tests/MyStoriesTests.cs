/*
 * Drives the home screen through a simulated phone and reads its text dump. The tests check which
 * story grid shows, where the new-story and settings buttons lead, and how home handles the static
 * return flags. They also check which extras a tile hands to the player. Each test starts its own
 * phone on a fresh data folder, so stories and settings don't carry over from one test to the
 * next.
 */
using System;
using System.IO;
using AndroidHost;
using Xunit;
using Zaltenex.Data;
using Zaltenex.QuavorixSDK;

namespace BelreRo.Tests
{
    /// <summary>The home screen (MyStoriesActivity), driven through the phone.</summary>
    public class MyStoriesTests
    {
        /// <summary>The temp folder when the first test began (a phone points TMPDIR at its app's cache).</summary>
        static readonly string Temp = Path.GetTempPath();

        static Phone StartPhone()
        {
            // A new GUID on each call gives every phone an empty data folder. Temp was read before
            // any phone changed TMPDIR, so these folders never nest inside an earlier phone's
            // cache.
            string data = Path.Combine(Temp, "MyStoriesTests-" + Guid.NewGuid().ToString("N"));
            Phone phone = new Phone();
            // A null gallery folder leaves the camera roll empty.
            phone.Start(null, data);
            return phone;
        }

        [Fact]
        public void HomeShowsTheAutomaticTabAndOpensThePickerAndTheSettings()
        {
            Phone phone = StartPhone();

            string home = phone.Screen();
            Assert.Contains("== MyStoriesActivity", home);
            Assert.Contains("gvAutoStories", home);
            Assert.DoesNotContain("gvUserStories", home);
            Assert.Contains("== PickerActivity", phone.Step("tap btnNew"));
            phone.Step("dialog positive");  // the camera roll (empty) has no places: the picker says so once
            Assert.Contains("== MyStoriesActivity", phone.Step("back"));
            Assert.Contains("== AppSettingsActivity", phone.Step("tap imgBtnSettings"));
        }

        [Fact]
        public void AfterASaveHomeResetsTheFlagsAndOpensTheSavedTab()
        {
            Phone phone = StartPhone();
            // Both flags are static. They are set before the tap, and the test expects home to
            // clear them, so they don't leak into later tests.
            Quavorix.RetunToHome = true;
            Quavorix.ShowSavedStories = true;

            // With RetunToHome set the picker closes itself at once, as it does after a save.
            string screen = phone.Step("tap btnNew");

            Assert.Contains("== MyStoriesActivity", screen);
            Assert.Contains("gvUserStories", screen);
            Assert.DoesNotContain("gvAutoStories", screen);
            Assert.False(Quavorix.RetunToHome);
            Assert.False(Quavorix.ShowSavedStories);
        }

        [Fact]
        public void ATileOpensThePlayerWithTheStoryAndTheSplashStaysDismissed()
        {
            Phone phone = StartPhone();
            int id = StoryDB.InsertStory(new StoryDB { IsAuto = true, Timestamp = DateTime.Now.AddYears(1), Title = "Tile test", Duration = 30f });
            // Dismissing the splash, then going to the picker and back, checks that returning home
            // doesn't bring the splash back.
            phone.Step("tap btnGotit");
            phone.Step("tap btnNew");
            phone.Step("dialog positive");
            phone.Step("back");

            Assert.DoesNotContain("rlSplash", phone.Screen());
            phone.Step("tap gvAutoStories 0");
            // The extras should mark an existing automatic story: not new, and carrying the id
            // that was inserted.
            Android.OS.Bundle extras = phone.CurrentActivity.Intent.Extras;
            Assert.Equal(typeof(Zaltenex.QuavorixSDK_UI.Droid.OpenGlActivity), phone.CurrentActivity.GetType());
            Assert.False(extras.GetBoolean("NEW_STORY"));
            Assert.Equal(id, extras.GetInt("STORY_ID"));
            Assert.True(extras.GetBoolean("AUTO"));
        }
    }
}
