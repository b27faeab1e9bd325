/*
 * Shows a landscape list of soundtracks, previews the one the user picks, and returns its path to
 * the calling activity. MusicsActivity reads a duration, a theme index and the current path from
 * its intent, turns the duration into a slot index and builds a MusicsAdapter. The adapter lists
 * the configured tracks sorted by name, with an optional branded track on top. When a row or the
 * theme track is chosen, the adapter raises MusicWasSelected with that row's URL for the slot. The
 * activity then replaces its audio player, awaits Initialize and plays once FinishedLoadingAudio
 * fires. The static TouchEnabled flag, read by both classes, blocks input while a Back, Done or
 * picker action is under way.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Widget;
using CommonResources;
using Zaltenex.Data;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Stats;
using Uri = Android.Net.Uri;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	[Activity(
		Label = "MusicsActivity",
		Theme = "@android:style/Theme.NoTitleBar",
		ScreenOrientation = ScreenOrientation.Landscape)]
	public class MusicsActivity : QuavorixActivity
	{
		private Button btnBack;
		private CheckBox cbSoundTrack;
		private Button btnDone;
		private ListView lvMusics;
		/// <summary>
		/// Value returned by Done. It is seeded from the intent, replaced by list selections and
		/// picker results, and emptied when the soundtrack is unchecked.
		/// </summary>
		private string musicPath = string.Empty;
		private ImageButton btnMyMusic;
		/// <summary>
		/// Request code for the system audio picker, matched again in OnActivityResult.
		/// </summary>
		private const int MUSIC_ACTIVITY = 1;
		/// <summary>
		/// Incremented in OnCreate and decremented in OnDestroy.
		/// </summary>
		private static int countInstances = 0;
		/// <summary>
		/// Current preview player. It is replaced on every selection and released on uncheck, on
		/// opening the picker and on destroy.
		/// </summary>
		private IAudioPlayer audio;
		/// <summary>
		/// Cancelled when a new selection replaces a player whose Initialize may still be pending.
		/// </summary>
		private CancellationTokenSource cancelTokenSource;

		/// <summary>
		/// Static, so MusicsAdapter.HandleClick reads the same flag. OnResume and the failure paths
		/// of the button handlers set it back to true.
		/// </summary>
		public static bool TouchEnabled { get; set; }
		/// <summary>
		/// Slot in each track's URL array: 1 for 30, 2 for 60 and 3 for 120 seconds, otherwise 0.
		/// </summary>
		private int durationIdx;
		private int themeIdx;

		protected override void OnCreate(Bundle bundle)
		{
			try
			{
				base.OnCreate(bundle);

				// The screen slides up on entry; Back and Done pair this with SlideToBottom on
				// exit.
				OverridePendingTransition(Resource.Animation.SlideFromBottom, Resource.Animation.None);
				TouchEnabled = true;

				countInstances++;

				// The layout is virtual. Done, My Music and the checkbox may be absent, so they
				// are null-checked, but Back and the list must exist.
				SetContentView(GetContentViewId());

				btnBack = FindViewById<Button>(Resource.Id.btnBack);
				btnBack.Click += HandleBtnBackClick;

				btnDone = FindViewById<Button>(Resource.Id.btnDone);
				if (btnDone != null)
				{
					// Done stays hidden until the user changes the selection or the checkbox.
					btnDone.Visibility = ViewStates.Invisible;
					btnDone.Click += HandleBtnDoneClick;
				}

				btnMyMusic = FindViewById<ImageButton>(Resource.Id.btnMyMusic);
				if (btnMyMusic != null)
				{
					btnMyMusic.Click += HandleMyMusicClick;
				}

				// Intent.Extras must be present; a missing DURATION reads as 0 and maps to slot 0.
				float duration = Intent.Extras.GetFloat("DURATION");
				themeIdx = Intent.Extras.GetInt("THEME_IDX");
				musicPath = Intent.Extras.GetString("MUSIC_PATH");
                var brandedMusicPath = Intent.Extras.GetString("BRANDED_MUSIC_PATH");
                var brandedMusicName = Intent.Extras.GetString("BRANDED_MUSIC_NAME");
				// Exact float comparisons: 60 gives slot 2, while 45 or 0 give slot 0.
				durationIdx = 0;
				if (duration == 30f)
				{
					durationIdx = 1;
				}
				else if (duration == 60f)
				{
					durationIdx = 2;
				}
				else if (duration == 120f)
				{
					durationIdx = 3;
				}

				lvMusics = FindViewById<ListView>(Resource.Id.lvMusics);
                // The adapter marks the row whose URLs contain musicPath and also needs the slot
                // index.
                var adapter = new MusicsAdapter(Quavorix.AndroidContext, lvMusics, musicPath, durationIdx, (int)duration, brandedMusicPath, brandedMusicName);
                lvMusics.Adapter = adapter;
				adapter.MusicWasSelected += HandleMusicWasSelected;
				// Set after construction; it changes the sizes GetView uses for rows built later.
				adapter.IsLargeLayout = IsLargeLayout;
				cbSoundTrack = FindViewById<CheckBox>(Resource.Id.cbSoundtrack);
				if (cbSoundTrack != null)
				{
					cbSoundTrack.CheckedChange += HandleSoundTrackClick;
					// Set after the handler is attached, so a non-empty path raises CheckedChange
					// and runs HandleSoundTrackClick, which makes Done visible and previews the
					// chosen track.
					cbSoundTrack.Checked = !string.IsNullOrEmpty(musicPath);
				}
			}
			catch (Exception ex)
			{
				Zaltenex.QuavorixSDK.Stats.Analytics.SendBtnClickError("MusicsActivity.OnCreate", ex);
				// Reports the error, waits two seconds on the UI thread, then rethrows, so
				// creation still fails.
				Thread.Sleep(2000);
				throw;
			}
		}

		/// <summary>
		/// Subclasses may return another layout, which still needs the view ids looked up in
		/// OnCreate.
		/// </summary>
		protected virtual int GetContentViewId()
		{
			return Resource.Layout.MusicsLayout;
		}

		/// <summary>
		/// Stores the checkbox, the path and the selected row under keys that
		/// OnRestoreInstanceState reads back.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutBoolean("SOUNDTRACK", cbSoundTrack.Checked);
			outState.PutString("MUSIC_PATH", musicPath);
			outState.PutInt("SEL_IDX", ((MusicsAdapter)lvMusics.Adapter).GetSelectedIdx());
		}

		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			try
			{
				base.OnRestoreInstanceState(savedInstanceState);
				// Checked is restored before musicPath. Any CheckedChange it raises therefore acts
				// on the path read from the intent in OnCreate, and the saved path and row then
				// overwrite what that handler set.
				cbSoundTrack.Checked = savedInstanceState.GetBoolean("SOUNDTRACK");
				musicPath = savedInstanceState.GetString("MUSIC_PATH");
				if (cbSoundTrack.Checked)
				{
					((MusicsAdapter)lvMusics.Adapter).SetSelectedIdx(savedInstanceState.GetInt("SEL_IDX"));
				}
				else
				{
					((MusicsAdapter)lvMusics.Adapter).SetSelectedIdx(-1);
				}

				// Redraws the rows so the restored selection icon shows.
				lvMusics.InvalidateViews();
			}
			catch (Exception ex)
			{
				Zaltenex.QuavorixSDK.Stats.Analytics.SendBtnClickError("MusicsActivity.OnRestoreInstanceState", ex);
				Thread.Sleep(2000);
				throw;
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			// Re-enables input, for example after returning from the picker, which left
			// TouchEnabled false.
			TouchEnabled = true;
			Analytics.SendScreenEvent(GetType().ToString());
		}

		protected override void OnDestroy()
		{
			// Releases the drawables under the root layout; the using block disposes only the
			// managed wrapper.
			using (var layout = FindViewById<LinearLayout>(Resource.Id.musicsLayout))
			{
				Quavorix.UnbindDrawables(layout);
			}

			if (btnBack != null)
			{
				btnBack.Click -= HandleBtnBackClick;
				btnBack.Dispose();
			}

			if (btnDone != null)
			{
				btnDone.Click -= HandleBtnDoneClick;
				btnDone.Dispose();
			}

			if (btnMyMusic != null)
			{
				btnMyMusic.Click -= HandleMyMusicClick;
				btnMyMusic.Dispose();
			}

			if (cbSoundTrack != null)
			{
				cbSoundTrack.CheckedChange -= HandleSoundTrackClick;
				cbSoundTrack.Dispose();
			}

			if (lvMusics != null)
			{
				((MusicsAdapter)lvMusics.Adapter).MusicWasSelected -= HandleMusicWasSelected;
				((MusicsAdapter)lvMusics.Adapter).Dispose();
			}

			// The player is unhooked before Stop, so no later load-complete event from it reaches
			// this activity.
			if (audio != null)
			{
				audio.FinishedLoadingAudio -= HandleFinishedLoadingAudio;
				audio.Stop();
				audio.Dispose();
				audio = null;
			}

			countInstances--;
			base.OnDestroy();
		}

		/// <summary>
		/// Runs on every CheckedChange, including the ones set in code. While TouchEnabled is false
		/// the box still toggles, but the path and player are left unchanged.
		/// </summary>
		private void HandleSoundTrackClick(object sender, EventArgs e)
		{
			try
			{
				if (!TouchEnabled)
				{
					return;
				}

				if (btnDone != null)
				{
					btnDone.Visibility = ViewStates.Visible;
				}
				// Unchecking clears the selection and path, so Done returns an empty MUSIC_PATH.
				// Checking with no path selects the theme's track, which raises MusicWasSelected
				// and starts a preview; a path already chosen (on opening) is kept and previewed.
				if (!cbSoundTrack.Checked)
				{
					((MusicsAdapter)lvMusics.Adapter).SetSelectedIdx(-1);
					musicPath = string.Empty;
					if (audio != null)
					{
						audio.FinishedLoadingAudio -= HandleFinishedLoadingAudio;
						audio.Stop();
						audio.Dispose();
						audio = null;
					}
				}
				else if (string.IsNullOrEmpty(musicPath))
				{
					((MusicsAdapter)lvMusics.Adapter).SetThemeIdx(themeIdx);
				}
				else
				{
					HandleMusicWasSelected(this, musicPath);
				}

				// Redraws so the selection icon matches the new state.
				lvMusics.InvalidateViews();
			}
			catch (Exception ex)
			{
				Zaltenex.QuavorixSDK.Stats.Analytics.SendBtnClickError("HandleSoundTrackClick", ex);
			}
		}

		/// <summary>
		/// An async void handler. Exceptions from the awaited Initialize land in this catch. The
		/// parameter hides the field, so the field is written as this.musicPath.
		/// </summary>
		private async void HandleMusicWasSelected(object sender, string musicPath)
		{
			try
			{
				// The adapter or a late call can reach this after teardown, so a dead activity is
				// skipped.
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				if (btnDone != null)
				{
					btnDone.Visibility = ViewStates.Visible;
				}
				// With the soundtrack off, selections are ignored and musicPath stays empty; the
				// clicked row is unselected again.
				if (cbSoundTrack.Checked)
				{
					this.musicPath = musicPath;
					lvMusics.InvalidateViews();
					if (audio != null)
					{
						// Cancels the pending load of the previous player and unhooks it so that
						// it cannot start playback.
						if (cancelTokenSource != null)
						{
							cancelTokenSource.Cancel();
						}
						audio.FinishedLoadingAudio -= HandleFinishedLoadingAudio;
						audio.Stop();
						audio.Dispose();
						audio = null;
					}
					// A fresh player is created for each selection; playback starts only in
					// HandleFinishedLoadingAudio.
					audio = new AudioPlayer_android(Quavorix.UI_ExecutionContext, Quavorix.AndroidContext);
					audio.FinishedLoadingAudio += HandleFinishedLoadingAudio;
					cancelTokenSource = new CancellationTokenSource();
					await audio.Initialize(this.musicPath, cancelTokenSource.Token);
				}
				else
				{
					((MusicsAdapter)lvMusics.Adapter).SetSelectedIdx(-1);
				}
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("HandleMusicWasSelected", ex);
			}
		}

		/// <summary>
		/// Clears the adapter's loading state so the selected row shows its icon instead of the
		/// spinner, redraws, and starts the current player.
		/// </summary>
		private void HandleFinishedLoadingAudio(object sender, FinishedLoadingAudioEventArgs e)
		{
			try
			{
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				((MusicsAdapter)lvMusics.Adapter).StopLoading();
				lvMusics.InvalidateViews();
				if (audio != null)
				{
					audio.Play();
				}
			}
			catch (Exception ex)
			{
				Analytics.SendError("HandleFinishedLoadingAudio", ex);
			}
		}

		/// <summary>
		/// Works only while the soundtrack is checked. It stops the preview, blocks input and opens
		/// the system audio picker, and the result arrives in OnActivityResult.
		/// </summary>
		private void HandleMyMusicClick(object sender, EventArgs e)
		{
			try
			{
				if (!TouchEnabled || !cbSoundTrack.Checked)
				{
					return;
				}

				if (audio != null)
				{
					audio.FinishedLoadingAudio -= HandleFinishedLoadingAudio;
					audio.Stop();
					audio.Dispose();
					audio = null;
				}

				TouchEnabled = false;
				Intent intent = new Intent(Intent.ActionPick, MediaStore.Audio.Media.ExternalContentUri);
				StartActivityForResult(intent, MUSIC_ACTIVITY);
			}
			catch (Exception ex)
			{
				// If launching the picker fails, input is re-enabled and an error popup is shown.
				TouchEnabled = true;
				ShowMsgPopup(QuavorixStrings.MESSAGE, QuavorixStrings.ERROR_AUDIO_PICKER, null);
				Zaltenex.QuavorixSDK.Stats.Analytics.SendBtnClickError("HandleMyMusicClick", ex);
			}
		}

		/// <summary>
		/// Blocks further input before BackClick, so a second tap cannot finish twice.
		/// </summary>
		private void HandleBtnBackClick(object sender, EventArgs e)
		{
			try
			{
				if (!TouchEnabled)
				{
					return;
				}

				TouchEnabled = false;
				BackClick();
				OverridePendingTransition(Resource.Animation.None, Resource.Animation.SlideToBottom);
			}
			catch (Exception ex)
			{
				Zaltenex.QuavorixSDK.Stats.Analytics.SendBtnClickError("HandleBtnBackClick", ex);
				TouchEnabled = true;
			}
		}

		/// <summary>
		/// Default result is Canceled with no data; subclasses may override.
		/// </summary>
		protected virtual void BackClick()
		{
			SetResult(Result.Canceled);
			Finish();
		}

		/// <summary>
		/// Hardware Back goes through the same guard; base is not called, so only BackClick
		/// finishes the activity.
		/// </summary>
		public override void OnBackPressed()
		{
			HandleBtnBackClick(this, null);
		}

		private void HandleBtnDoneClick(object sender, EventArgs e)
		{
			try
			{
				if (!TouchEnabled)
				{
					return;
				}

				TouchEnabled = false;
				DoneClick();
				OverridePendingTransition(Resource.Animation.None, Resource.Animation.SlideToBottom);
			}
			catch (Exception ex)
			{
				Zaltenex.QuavorixSDK.Stats.Analytics.SendBtnClickError("HandleBtnDoneClick", ex);
				TouchEnabled = true;
			}
		}

		/// <summary>
		/// MUSIC_PATH may be empty (soundtrack off), a list URL, or the picker's data string.
		/// </summary>
		protected void DoneClick()
		{
			Intent resultIntent = new Intent();
			resultIntent.PutExtra("MUSIC_PATH", musicPath);
			SetResult(Result.Ok, resultIntent);
			Finish();
		}

		/// <summary>
		/// On Ok the picked item's data string becomes the path and the list selection is cleared,
		/// because that item has no row. No preview starts. On cancel nothing changes, and OnResume
		/// restores input.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			switch (requestCode)
			{
				case MUSIC_ACTIVITY:
					{
						if (resultCode == Result.Ok)
						{
							musicPath = data.DataString;
							((MusicsAdapter)lvMusics.Adapter).SetSelectedIdx(-1);
							lvMusics.InvalidateViews();
							if (btnDone != null)
							{
								btnDone.Visibility = ViewStates.Visible;
							}
						}
						break;
					}
			}
		}
        /// <summary>
        /// Accessors for subclasses that override the layout or BackClick.
        /// </summary>
        protected CheckBox CheckBoxSoundTrack { get { return cbSoundTrack; } }
        protected MusicsAdapter LvMusicsAdapter { get { return (MusicsAdapter)lvMusics.Adapter; } }
	}

	/// <summary>
	/// Backs the music list. musicsNames and musicsURLs are parallel lists, each row's URL array is
	/// indexed by duration slot, and selectedIdx -1 means no row is marked.
	/// </summary>
	public class MusicsAdapter : BaseAdapter
	{
		private Context context;
		private int margin;
		private int selectedIdx;
		private int imgSize;
		private int lineHeight;
		private int durationIdx;
		private int textSize;
		private int duration;
		private int selectOnResId;
		private int selectOffResId;
		private bool isLargeLayout;
		private ListView owner;
		private string selectedMusicPath;
		private Typeface customFont;
		/// <summary>
		/// Raised from SetThemeIdx and HandleClick with the URL for the chosen row and slot.
		/// </summary>
		public event EventHandler<string> MusicWasSelected;
		private string initialMusicUrl;
		/// <summary>
		/// True from a row click until StopLoading; while set, the selected row shows a spinner.
		/// </summary>
		private bool userClick;
		private bool brandedThemeMusic;
		private List<string[]> musicsURLs;
		private List<string> musicsNames;

		/// <summary>
		/// Builds the rows, then marks the first row whose URLs contain selectedMusicPath.
		/// </summary>
		public MusicsAdapter(Context c, ListView owner, string selectedMusicPath, int durationIdx, int duration, string brandedMusicUrl, string brandedMusicName)
		{
			this.context = c;
			this.durationIdx = durationIdx;
			this.duration = duration;
			selectedIdx = -1;
			this.owner = owner;
			this.selectedMusicPath = selectedMusicPath;
			initialMusicUrl = selectedMusicPath;

			margin = Quavorix.DpiToPixels(15);
			imgSize = Quavorix.DpiToPixels(22);
			lineHeight = Quavorix.DpiToPixels(48);
			textSize = 15;
			selectOnResId = Resource.Drawable.select_on;
			selectOffResId = Resource.Drawable.select_off;

			musicsURLs = new List<string[]>();
			musicsNames = new List<string>();
			for (int idx = 0; idx < AppConfig.MusicsURLs.Length; idx++)
			{
				// Duplicate names keep the first entry in config order. MusicsNames must be at
				// least as long as MusicsURLs.
				if (!musicsNames.Contains(AppConfig.MusicsNames[idx]))
				{
					AddMusic(AppConfig.MusicsNames[idx], AppConfig.MusicsURLs[idx]);
				}
			}

            //add branded theme music
		    if(!string.IsNullOrEmpty(brandedMusicName))
		    {
                musicsNames.Insert(0, brandedMusicName);
                // Four copies, so every slot from 0 to 3 resolves to the branded URL.
                musicsURLs.Insert(0, new[] { brandedMusicUrl, brandedMusicUrl, brandedMusicUrl, brandedMusicUrl });
		        brandedThemeMusic = true;
		    }

			// Any slot may match, not only durationIdx. Example: if the path equals slot 2 of row
			// 4, selectedIdx becomes 4. With no match it stays -1.
			bool found = false;
			for (int i = 0; i < musicsURLs.Count; i++)
			{
				if (!found)
				{
					foreach (var url in musicsURLs[i])
					{
						if (url == selectedMusicPath)
						{
							found = true;
							break;
						}
					}

					if (found)
					{
						selectedIdx = i;
					}
				}
			}
		}

		/// <summary>
		/// Sorted insert: a new name goes before the first existing name that compares greater.
		/// Example: with ["A","C"], "B" goes to index 1; an equal name goes after its twin.
		/// </summary>
		private void AddMusic(string name, string[] urls)
		{
			int pos = 0;
			for (int i = 0; i < musicsNames.Count; i++)
			{
				if (name.CompareTo(musicsNames[i]) < 0)
				{
					break;
				}
				pos = i + 1;
			}

			musicsNames.Insert(pos, name);
			musicsURLs.Insert(pos, urls);
		}

		public void SetSelectedIdx(int selectedIdx)
		{
			this.selectedIdx = selectedIdx;
		}

		public int GetSelectedIdx()
		{
			return selectedIdx;
		}

		/// <summary>
		/// idx is an index into AppConfig.MusicsURLs, not into the sorted rows, so the theme URL is
		/// matched by value. Row 0 is the fallback and is always used when a branded track exists.
		/// The event fires before selectedMusicPath is stored.
		/// </summary>
		public void SetThemeIdx(int idx)
		{
			string themeMusic = AppConfig.MusicsURLs[idx][durationIdx];
			selectedIdx = 0;
		    if (!brandedThemeMusic)
		    {
                for (int i = 0; i < musicsURLs.Count; i++)
                {
                    var urls = musicsURLs[i];
                    if (urls.Length > durationIdx && urls[durationIdx] == themeMusic)
                    {
                        selectedIdx = i;
                        break;
                    }
                }
		    }

		    // Clamps the duration slot to the row's last slot so a row with fewer URLs cannot index
		    // out of range; durationIdx itself is kept for later selections.
		    int slot = Java.Lang.Math.Min(durationIdx, musicsURLs[selectedIdx].Length - 1);
			OnMusicWasSelected(musicsURLs[selectedIdx][slot]);
			this.selectedMusicPath = musicsURLs[selectedIdx][slot];
		}

		/// <summary>
		/// One row per entry in musicsURLs.
		/// </summary>
		public override int Count
		{
			get
			{
				return musicsURLs.Count;
			}
		}

		/// <summary>
		/// Rows are identified by the container's Tag, not by item or id.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		/// <summary>
		/// Recycled containers keep the click handler attached when they were first built and have
		/// their children disposed and rebuilt. Tag is reset each time, so a click reports the
		/// current position.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			RelativeLayout container;
			if (convertView == null)
			{
				container = new RelativeLayout(context);
				container.Click += HandleClick;
			}
			else
			{
				container = (RelativeLayout)convertView;
				for (int i = container.ChildCount - 1; i >= 0; i--)
				{
					var v = container.GetChildAt(i);
					container.RemoveViewAt(i);
					v.Dispose();
				}
			}

			TextView textView = new TextView(context);
			textView.SetTextColor(ZaltenexColors.DarkerGray);
			textView.Text = musicsNames[position];
			if (customFont != null)
			{
				textView.SetTypeface(customFont, TypefaceStyle.Normal);
			}
			RelativeLayout.LayoutParams textParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, lineHeight);
			textParams.LeftMargin = margin;
			textParams.AddRule(LayoutRules.CenterVertical);
			textView.LayoutParameters = textParams;
			textView.Gravity = GravityFlags.CenterVertical;
			textView.SetTextSize(ComplexUnitType.Sp, textSize);
			container.AddView(textView);
			container.Tag = position;

			// Spinner and icon share the right edge, and at most one of them is visible.
			ProgressBar loadingView = new ProgressBar(Quavorix.AndroidContext);
			RelativeLayout.LayoutParams loadingParams = new RelativeLayout.LayoutParams(imgSize, imgSize);
			loadingParams.RightMargin = margin;
			loadingParams.AddRule(LayoutRules.CenterVertical);
			loadingParams.AddRule(LayoutRules.AlignParentRight);
			loadingView.LayoutParameters = loadingParams;
			loadingView.Visibility = ViewStates.Invisible;
			container.AddView(loadingView);

			ImageView img = new ImageView(context);
			if (position == selectedIdx)
			{
				img.SetImageResource(selectOnResId);
				if (userClick)
				{
					img.Visibility = ViewStates.Invisible;
					loadingView.Visibility = ViewStates.Visible;
				}
			}
			else
			{
				img.SetImageResource(selectOffResId);
			}
			RelativeLayout.LayoutParams imgParams = new RelativeLayout.LayoutParams(imgSize, imgSize);
			imgParams.RightMargin = margin;
			imgParams.AddRule(LayoutRules.CenterVertical);
			imgParams.AddRule(LayoutRules.AlignParentRight);
			img.LayoutParameters = imgParams;
			container.AddView(img);

			return container;
		}

		/// <summary>
		/// Called once audio has loaded; the next redraw shows the icon again.
		/// </summary>
		public void StopLoading()
		{
			userClick = false;
		}

		/// <summary>
		/// The event is raised before userClick is set. The redraw the activity requests runs later
		/// on the UI thread, so the clicked row shows the spinner.
		/// </summary>
		private void HandleClick(object sender, EventArgs e)
		{
			try
			{
				if (!MusicsActivity.TouchEnabled)
				{
					return;
				}

				// Position stored in Tag by GetView.
				int i = Convert.ToInt32(((RelativeLayout)sender).Tag);
				selectedIdx = i;
				// Same clamp as SetThemeIdx. Example: durationIdx 3 on a row with 2 URLs gives
				// slot 1 for that row only; a later click on a full row uses slot 3 again.
				int slot = Java.Lang.Math.Min(durationIdx, musicsURLs[i].Length - 1);
				OnMusicWasSelected(musicsURLs[i][slot]);
				this.selectedMusicPath = musicsURLs[i][slot];
				userClick = true;
			}
			catch (Exception ex)
			{
				Zaltenex.QuavorixSDK.Stats.Analytics.SendBtnClickError("MusicsAdapter.HandleClick", ex);
			}
		}

		/// <summary>
		/// Copies the delegate before the null check; exceptions from handlers are reported and
		/// swallowed.
		/// </summary>
		private void OnMusicWasSelected(string musicPath)
		{
			try
			{
				var mw = MusicWasSelected;
				if (mw != null)
				{
					mw(this, musicPath);
				}
			}
			catch (Exception ex)
			{
				Zaltenex.QuavorixSDK.Stats.Analytics.SendBtnClickError("MusicsAdapter.OnMusicWasSelected", ex);
			}
		}

		/// <summary>
		/// Setting true enlarges the sizes, but setting false keeps the current values instead of
		/// restoring the defaults.
		/// </summary>
		public bool IsLargeLayout
		{
			get
			{
				return isLargeLayout;
			}
			internal set
			{
				this.isLargeLayout = value;
				if (value)
				{
					imgSize = Quavorix.DpiToPixels(27);
					margin = Quavorix.DpiToPixels(20);
					lineHeight = Quavorix.DpiToPixels(60);
					textSize = 21;
				}
			}
		}

		/// <summary>
		/// These setters affect only rows built by later GetView calls, and after IsLargeLayout
		/// they override its sizes.
		/// </summary>
		public void SetMargin(int margin)
		{
			this.margin = margin;
		}

		public void SetImgSize(int imgSize)
		{
			this.imgSize = imgSize;
		}

		public void SetLineHeight(int lineHeight)
		{
			this.lineHeight = lineHeight;
		}

		public void SetCustomFont(Typeface font)
		{
			this.customFont = font;
		}

		public void SetSelectOnResId(int resId)
		{
			this.selectOnResId = resId;
		}

		public void SetSelectOffResId(int resId)
		{
			this.selectOffResId = resId;
		}

		public void SetTextSize(int size)
		{
			this.textSize = size;
		}
	}
}
