using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using CommonResources;
using Zaltenex.Data;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Stats;
using Zaltenex.QuavorixSDK_UI.Droid;

namespace BelreRo
{
	/// <summary>
	/// Home screen and launcher: the automatic and the saved stories in two tabs, the counter of
	/// automatic stories not yet seen, an empty state, and a first-run splash. From here the user
	/// opens a story, starts a new one in the picker, or opens the app settings.
	/// </summary>
	[Activity (Label = "BelreRo", MainLauncher = true, Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MyStoriesActivity : QuavorixActivity
	{
		/// <summary>
		/// HintDB id of the first-run splash (1 and 3 are the picker's hints).
		/// </summary>
		const int SPLASH_HINT_ID = 2;

		ImageButton imgBtnSettings;
		ImageButton btnNew;
		Button btnAutoStories;
		Button btnUserStories;
		Button btnGotit;
		TextView txtAutoCounter;
		TextView txtAutoStories;
		TextView txtAutoStoriesUnderline;
		TextView txtUserStories;
		TextView txtUserStoriesUnderline;
		GridView gvAutoStories;
		GridView gvUserStories;
		LinearLayout llNoStories;
		TextView txtNoStories;
		RelativeLayout rlSplash;

		AutoStoriesAdapter autoStoriesAdapter;
		UserStoriesAdapter userStoriesAdapter;
		List<int> autoStoriesIDs;

		bool showingAutoStories = true;

		public static bool TouchEnabled { get; set; }

		protected override void OnCreate (Bundle bundle)
		{
			try
			{
				base.OnCreate (bundle);

				TouchEnabled = true;

				SetContentView (Resource.Layout.MyStoriesLayout);

				imgBtnSettings = FindViewById<ImageButton> (Resource.Id.imgBtnSettings);
				imgBtnSettings.Click += HandleImgBtnSettingsClick;
				btnNew = FindViewById<ImageButton> (Resource.Id.btnNew);
				btnNew.Click += HandleBtnNewClick;
				btnAutoStories = FindViewById<Button> (Resource.Id.btnAutoStories);
				btnAutoStories.Click += HandleBtnAutoStoriesClick;
				btnUserStories = FindViewById<Button> (Resource.Id.btnUserStories);
				btnUserStories.Click += HandleBtnUserStoriesClick;
				txtAutoCounter = FindViewById<TextView> (Resource.Id.txtAutoCounter);
				txtAutoStories = FindViewById<TextView> (Resource.Id.txtAutoStories);
				txtAutoStoriesUnderline = FindViewById<TextView> (Resource.Id.txtAutoStoriesUnderline);
				txtUserStories = FindViewById<TextView> (Resource.Id.txtUserStories);
				txtUserStoriesUnderline = FindViewById<TextView> (Resource.Id.txtUserStoriesUnderline);
				llNoStories = FindViewById<LinearLayout> (Resource.Id.llNoStories);
				rlSplash = FindViewById<RelativeLayout> (Resource.Id.rlSplash);
				btnGotit = FindViewById<Button> (Resource.Id.btnGotit);
				btnGotit.Click += HandleBtnGotitClick;

				txtAutoStories.Text = QuavorixStrings.AUTOMATIC;
				txtUserStories.Text = QuavorixStrings.SAVED;

				// The empty-state text is built here; the layout holds only its container.
				txtNoStories = new TextView (this);
				txtNoStories.Text = QuavorixStrings.NO_STORIES_MSG + " " + QuavorixStrings.NO_STORIES_MSG_BOTTOM;
				llNoStories.AddView (txtNoStories);

				Display display = WindowManager.DefaultDisplay;
				Point displaySize = new Point ();
				display.GetSize (displaySize);

				autoStoriesAdapter = new AutoStoriesAdapter (Quavorix.UI_ExecutionContext, IsLargeLayout, displaySize.X, this);
				autoStoriesIDs = StoryDB.GetStoriesIDs (true);
				autoStoriesAdapter.SetStoriesIDs (autoStoriesIDs);
				autoStoriesAdapter.NewStoriesCountChanged += HandleNewStoriesCountChanged;
				gvAutoStories = FindViewById<GridView> (Resource.Id.gvAutoStories);
				gvAutoStories.Adapter = autoStoriesAdapter;
				gvAutoStories.ItemClick += HandleAutoStoryClick;

				userStoriesAdapter = new UserStoriesAdapter (Quavorix.UI_ExecutionContext, IsLargeLayout, displaySize.X, this);
				userStoriesAdapter.SetStoriesIDs (StoryDB.GetStoriesIDs (false));
				userStoriesAdapter.NewStoriesCountChanged += HandleNewStoriesCountChanged;
				gvUserStories = FindViewById<GridView> (Resource.Id.gvUserStories);
				gvUserStories.Adapter = userStoriesAdapter;
				gvUserStories.ItemClick += HandleUserStoryClick;

				// Automatic stories made while this screen is open join the list at once.
				if (Quavorix.SmartAlbumsManager != null)
				{
					Quavorix.SmartAlbumsManager.StoryCreated += HandleAutoStoryCreated;
				}

				// The splash shows until the user dismisses it once.
				rlSplash.Visibility = HintDB.WasHintRemoved (SPLASH_HINT_ID) ? ViewStates.Invisible : ViewStates.Visible;

				ShowTab (true);
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError ("MyStoriesActivity.OnCreate", ex);
				// The pause gives the error report time to be sent before the rethrown exception
				// ends the process.
				Thread.Sleep (2000);
				throw;
			}
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			TouchEnabled = true;

			// The player sets RetunToHome to close the screens above this one; back home, it is
			// done.
			Quavorix.RetunToHome = false;

			// Stories may have been saved, deleted or created while another screen was open.
			autoStoriesIDs = StoryDB.GetStoriesIDs (true);
			autoStoriesAdapter.SetStoriesIDs (autoStoriesIDs);
			userStoriesAdapter.SetStoriesIDs (StoryDB.GetStoriesIDs (false));
			autoStoriesAdapter.NotifyDataSetChanged ();
			userStoriesAdapter.NotifyDataSetChanged ();

			// After a save the player asks for the saved tab.
			if (Quavorix.ShowSavedStories)
			{
				Quavorix.ShowSavedStories = false;
				ShowTab (false);
			}
			else
			{
				ShowTab (showingAutoStories);
			}

			Analytics.SendScreenEvent (this.GetType ().ToString ());
		}

		/// <summary>
		/// Shows one tab's list and underline, hides the other's, and refreshes the counter and
		/// the empty state.
		/// </summary>
		void ShowTab (bool autoStories)
		{
			showingAutoStories = autoStories;

			gvAutoStories.Visibility = autoStories ? ViewStates.Visible : ViewStates.Invisible;
			txtAutoStoriesUnderline.Visibility = autoStories ? ViewStates.Visible : ViewStates.Invisible;
			txtAutoStories.SetTextColor (autoStories ? ZaltenexColors.Blue : ZaltenexColors.Gray);

			gvUserStories.Visibility = autoStories ? ViewStates.Invisible : ViewStates.Visible;
			txtUserStoriesUnderline.Visibility = autoStories ? ViewStates.Invisible : ViewStates.Visible;
			txtUserStories.SetTextColor (autoStories ? ZaltenexColors.Gray : ZaltenexColors.Blue);

			UpdateCounterAndEmptyState ();
		}

		/// <summary>
		/// The counter shows how many automatic stories have not been seen yet (hidden at 0); the
		/// empty state shows when the open tab has no story.
		/// </summary>
		void UpdateCounterAndEmptyState ()
		{
			int notSeen = 0;
			for (int i = 0; i < autoStoriesAdapter.Count; i++)
			{
				StoryDB story = autoStoriesAdapter.GetStoryAt (i);
				if (story != null && !StoryDB.GetStorySeen (story.ID))
				{
					notSeen++;
				}
			}
			txtAutoCounter.Text = notSeen > 0 ? notSeen.ToString () : string.Empty;
			txtAutoCounter.Visibility = notSeen > 0 ? ViewStates.Visible : ViewStates.Invisible;

			int count = showingAutoStories ? autoStoriesAdapter.Count : userStoriesAdapter.Count;
			llNoStories.Visibility = count == 0 ? ViewStates.Visible : ViewStates.Invisible;
		}

		void HandleNewStoriesCountChanged (object sender, NewStoriesCountChangedEventArgs e)
		{
			((StoriesAdapter)sender).NotifyDataSetChanged ();
			UpdateCounterAndEmptyState ();
		}

		/// <summary>
		/// Raised on a background thread; the id joins the automatic list on the UI thread unless
		/// a reload from StoryDB already brought it in.
		/// </summary>
		void HandleAutoStoryCreated (object sender, int storyId)
		{
			Quavorix.UI_ExecutionContext.BeginInvoke (new Action (() =>
			{
				if (!IsDestroyed && !autoStoriesIDs.Contains (storyId))
				{
					autoStoriesAdapter.AddStoryID (storyId);
				}
			}), null);
		}

		void HandleBtnAutoStoriesClick (object sender, EventArgs e)
		{
			ShowTab (true);
		}

		void HandleBtnUserStoriesClick (object sender, EventArgs e)
		{
			ShowTab (false);
		}

		void HandleAutoStoryClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			OpenStory (autoStoriesAdapter, e.Position, true);
		}

		void HandleUserStoryClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			OpenStory (userStoriesAdapter, e.Position, false);
		}

		/// <summary>
		/// Opens the story at this position in the player (Quavorix.VideoActivityType).
		/// </summary>
		void OpenStory (StoriesAdapter adapter, int position, bool auto)
		{
			try
			{
				if (TouchEnabled == false)
					return;

				StoryDB story = adapter.GetStoryAt (position);
				if (story == null)
					return;

				TouchEnabled = false;

				var intent = new Intent (Quavorix.AndroidContext, Quavorix.VideoActivityType);
				intent.PutExtra ("NEW_STORY", false);
				intent.PutExtra ("STORY_ID", story.ID);
				intent.PutExtra ("AUTO", auto);
				StartActivity (intent);
			}
			catch (Exception ex)
			{
				TouchEnabled = true;
				Analytics.SendBtnClickError ("MyStoriesActivity.OpenStory", ex);
			}
		}

		void HandleBtnNewClick (object sender, EventArgs e)
		{
			StartScreen (typeof (PickerActivity));
		}

		void HandleImgBtnSettingsClick (object sender, EventArgs e)
		{
			StartScreen (typeof (AppSettingsActivity));
		}

		void StartScreen (Type activityType)
		{
			try
			{
				if (TouchEnabled == false)
					return;

				TouchEnabled = false;

				StartActivity (new Intent (Quavorix.AndroidContext, activityType));
			}
			catch (Exception ex)
			{
				TouchEnabled = true;
				Analytics.SendBtnClickError ("MyStoriesActivity.StartScreen", ex);
			}
		}

		void HandleBtnGotitClick (object sender, EventArgs e)
		{
			HintDB.InsertRemovedHint (SPLASH_HINT_ID);
			rlSplash.Visibility = ViewStates.Invisible;
		}

		protected override void OnDestroy ()
		{
			if (Quavorix.SmartAlbumsManager != null)
			{
				Quavorix.SmartAlbumsManager.StoryCreated -= HandleAutoStoryCreated;
			}

			if (autoStoriesAdapter != null)
			{
				autoStoriesAdapter.End ();
			}

			if (userStoriesAdapter != null)
			{
				userStoriesAdapter.End ();
			}

			using (var layout = FindViewById<RelativeLayout> (Resource.Id.myStoriesLayout))
			{
				Quavorix.UnbindDrawables (layout);
			}

			if (imgBtnSettings != null)
			{
				imgBtnSettings.Click -= HandleImgBtnSettingsClick;
			}

			if (btnNew != null)
			{
				btnNew.Click -= HandleBtnNewClick;
			}

			if (btnAutoStories != null)
			{
				btnAutoStories.Click -= HandleBtnAutoStoriesClick;
			}

			if (btnUserStories != null)
			{
				btnUserStories.Click -= HandleBtnUserStoriesClick;
			}

			if (btnGotit != null)
			{
				btnGotit.Click -= HandleBtnGotitClick;
			}

			if (gvAutoStories != null)
			{
				gvAutoStories.ItemClick -= HandleAutoStoryClick;
			}

			if (gvUserStories != null)
			{
				gvUserStories.ItemClick -= HandleUserStoryClick;
			}

			base.OnDestroy ();
		}
	}
}
