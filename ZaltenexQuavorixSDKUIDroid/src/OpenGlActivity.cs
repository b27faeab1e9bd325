/*
 * Runs the story playback screen on Android. A play manager builds the story timeline, a video
 * player renders its frames into an OpenGL view, and the activity maps their events onto the
 * on-screen controls. A story comes from a photo selection in the intent, from a saved story read
 * from the database by ID, or from the state bundle when the activity is recreated; in each case
 * the play manager and player are replaced together and hooked up again. Playback normally begins
 * once the GL view raises ReadyToRender, which also applies results that child screens returned
 * while no surface existed. Theme, duration, settings, music and edit changes push cloned
 * StorySettings or new data into the play manager and then restart with a fresh player, while
 * sharing exports a 640 × 640 video through a VideoMaker and sends the file to the chosen target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using OpenTK.Platform.Android;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;

using Zaltenex.Drawing;
using Zaltenex.Geographic;
using Zaltenex.OpenGL.Animations2D;
using Zaltenex.OpenGL.Extensions;
using Zaltenex.Serialization;
using Zaltenex.OpenGL.Extensions.IO;
using Zaltenex.QuavorixSDK.BrandedThemes;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations;
using Zaltenex.Storytelling.SpaceTime.Timeline;
using Zaltenex.QuavorixSDK.IO;
using Zaltenex.Core;
using Zaltenex.QuavorixSDK.Droid;
using Zaltenex.Data;
using Zaltenex.QuavorixSDK.Stats;

using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations.Easy;
using Zaltenex.AI.SmartAlbums;
using Zaltenex.OpenGL;
using OpenTK;
using Zaltenex.DataMining.SpaceTimeClustering.Clustering;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Views.CustomSeekBar;
using Zaltenex.QuavorixSDK_UI.Droid;
using Zaltenex.Storytelling.SpaceTime;

using CommonResources;

using Android.Text;
using Java.Lang;
using Font = Android.Graphics.Typeface;
using System.Threading;
using Android.Animation;
using ProgressBar = Android.Widget.ProgressBar;
using Android.Views.Animations;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	/// <summary>
	/// The screen is locked to portrait and hardware acceleration is off for this activity's
	/// window. The OpenGL view created in OnCreate draws through its own context, and several views
	/// are sized as squares from the display width.
	/// </summary>
	[Activity(Label = "OpenGlActivity", Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
	          HardwareAccelerated = false)]			
	public class OpenGlActivity: QuavorixActivity
	{
		/// <summary>
		/// Static, so every instance of the activity shares it. Handlers that open a child screen,
		/// start an export or animate a panel set it to false. The matching completion path, a
		/// catch block or OnResume sets it back to true, and most tap handlers return early while
		/// it is false.
		/// </summary>
		public static bool TouchEnabled { get; set; }
		private EAGLView glView;
		/// <summary>
		/// Side length in pixels for textures, templates and the video player. Displays up to 640
		/// px wide use their full width, while wider ones add only half of the excess: a 1080 px
		/// display gives 640 + 0.5 × 440 = 860.
		/// </summary>
		private int screenWidth;
        /// <summary>
        /// Ratio of screenWidth to Quavorix.GetScreenReferenceWidthPx(). It is computed once in
        /// OnCreate and handed to each branded settings loader the activity creates.
        /// </summary>
        private float scaleToReferenceScreen;
        private const int SCREEN_RESOLUTION_REFERENCE = 640;

		/// <summary>
		/// JPEG bytes of the story cover. Share and SaveStory capture it only when it is null.
		/// SetNewSelection, LoadFromSaved and Restart set it back to null, so a cover taken from
		/// the previous timeline is not reused.
		/// </summary>
		private byte[] imageCoverBytes;

		private Button btnBack;
		private Button btnSave;
		private Button btnDelete;

		private LinearLayout llSettings;
        private LinearLayout llEdit;
		private LinearLayout llMusic;
		private Button btnShare;
        private Button btnPause;
		private Button btnPlay;
		private Button btnRewind;
		private Button btnBackShare;

		private Button btnThemeMatik;
		private Button btnThemeBlurd;
		private Button btnThemeBlunote;
		private Button btnThemeNoir;
		private Button btnThemeFlip;
		private Button btnThemeParallax;
		protected Button btnCancel;

		private ImageButton imgBtnBack;
		private ImageButton imgBackShare;

		private RelativeLayout viewMain;

		private ProgressBar pbSeekBar;
		private RelativeLayout rlLoading;
		private RelativeLayout rlNavBar;
		private View pbLoading;
		/// <summary>
		/// Ring drawable behind pbLoading that shows preparation progress. HandleProgressChanged
		/// only moves it forward, and the reset paths set it back to zero without animation.
		/// </summary>
		private RoundProgressBar_android progressDrawable;

		private RoundProgressBar_android progressExportDrawable;

		private ProgressBar pbProcessing;

		private ListView lvShare;

		private LinearLayout llMain;
		private TextView txtLoading;

		private LinearLayout llButtonsPanel;
		private LinearLayout llShare;
		private LinearLayout llPlayRewindPanel;

		private LinearLayout openGLContainer;

		private LinearLayout llThemes;
		private HorizontalScrollView scrollViewThemes;
		private RelativeLayout rlDurationBtns;
		private Button btn15;
		private Button btn30;
		private Button btn60;
		private Button btn120;
		private TextView lblNumber15;
		private TextView lblNumber30;
		private TextView lblNumber60;
		private TextView lblNumber120;
		private TextView lblUnit15;
		private TextView lblUnit30;
		private TextView lblUnit60;
		private TextView lblUnit120;
		private TextView tvBlackTransparent;
		protected View pbExporting;
		private RelativeLayout rlExporting;
        protected TextView txtExporting;

		private View viewTimeHighlight;
		private View viewWave;
		private WaveFormView_android waveFormView;

		private PlayManager playManager;
		protected VideoPlayer videoPlayer;
		private VideoMaker videoMaker;

		/// <summary>
		/// When true, the next ReadyToRender from the GL view only clears the flag and returns.
		/// OnPause sets it so that returning from a child screen does not rebuild the story.
		/// HandleGLViewReadyToRender sets it after applying a stored activity result, and an
		/// accepted settings or edit result clears it.
		/// </summary>
		private bool doNothingOnAppear;

		/// <summary>
		/// Read from the AUTO extra. Every fade-in of the delete button is skipped while it is
		/// true.
		/// </summary>
		private bool isAutoStory;
		/// <summary>
		/// True for a story loaded from the database. It is passed to playManager.Begin, and it
		/// makes delete remove the stored story instead of dismissing a new one.
		/// </summary>
		private bool playingSavedStory;

		protected ActivityInfo shareActivityInfo;

		/// <summary>
		/// True from the moment Share starts an export until the saved, error or cancel callback
		/// runs. While it is set, Back cancels the export instead of closing the screen.
		/// </summary>
		private bool makingVideo;

		/// <summary>
		/// Set when an export starts and cleared by Restart and by HandleGLViewReadyToRender. While
		/// it is set, the play button rebuilds the story instead of resuming the paused player.
		/// </summary>
		private bool texturesDestroyed;

		/// <summary>
		/// Set only by OnRestoreInstanceState. When true, activity results are handled as soon as
		/// they arrive, and the ready and preparing handlers do not fade in the loading overlay.
		/// </summary>
		private bool activityRestored;
		/// <summary>
		/// Set when an accepted result arrives on a restored activity. The next ReadyToRender then
		/// begins playback even if the player is not in the None state.
		/// </summary>
		private bool restartAfterRestore;
		/// <summary>
		/// Set while a save is in progress, so that the Paused state reached by pausing the player
		/// does not bring back the paused controls on a screen that is about to finish.
		/// </summary>
		private bool willFinish;

		/// <summary>
		/// Request codes passed to StartActivityForResult; HandleActivityResult switches on them.
		/// </summary>
		private const int MUSIC_ACTIVITY = 1;
		private const int SETTINGS_ACTIVITY = 2;
		private const int EDIT_ACTIVITY = 3;
        private const int SHARE_ACTIVITY = 4;

		/// <summary>
		/// Request code that OnActivityResult forwards to Analytics.UserInfoReader instead of
		/// storing it for HandleActivityResult.
		/// </summary>
		private const int FACEBOOK_ACTIVITY = 64206;

		/// <summary>
		/// Copy of an OnActivityResult call, kept until the GL view reports it is ready to render,
		/// so the story is rebuilt only once a surface exists.
		/// </summary>
		internal class ActivityResult
		{
			internal int RequestCode;
			internal Result ResultCode;
			internal Intent Data;
		}

		private ActivityResult activityResult;

		/// <summary>
		/// ValidClick accepts a tap only when more than 300 ms have passed since the last accepted
		/// tap.
		/// </summary>
		DateTime lastClick = DateTime.MinValue;
		TimeSpan min_dt_betweenClicks = TimeSpan.FromMilliseconds(300);

		/// <summary>
		/// Send intent held back when fetching user info in HandleSavedInDisk reports failure.
		/// OnActivityResult starts it when the special request code returns Ok. Opening the share
		/// panel and resuming the activity both clear it.
		/// </summary>
		private Intent facebookSharingIntent;

		/// <summary>
		/// Database ID of the story; it stays -1 until read from the intent extras. LoadFromSaved,
		/// SaveStory and the delete dialog use it.
		/// </summary>
		private int storyID = -1;

		/// <summary>
		/// Shared by all instances: incremented in OnCreate and decremented in OnDestroy.
		/// </summary>
		private static int countInstances = 0;

		/// <summary>
		/// Subclasses can override this to supply another layout. OnCreate null-checks the optional
		/// views, so a layout may leave them out.
		/// </summary>
		protected virtual int GetContentViewId()
		{
			if (IsLowAspectRatio)
				return Resource.Layout.OpenGlLayout_low_aspect_ratio;
			else
				return Resource.Layout.OpenGlLayout;
		}

		/// <summary>
		/// Inflates the layout, wires the controls, sizes the render area and builds the play
		/// manager and video player from the intent. Playback is not started here but when the GL
		/// view raises ReadyToRender. Views such as btnPause, btnPlay, btnRewind, imgBtnBack,
		/// pbSeekBar and btnCancel are used without null checks, so every layout must contain them.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			OverridePendingTransition(Resource.Animation.SlideFromRight, Resource.Animation.SlideToPartialLeft);

			// The static touch gate is reset because an earlier instance may have left it false.
			TouchEnabled = true;
			activityRestored = false;

			countInstances++;

			SetContentView(GetContentViewId());

			llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
			llShare = FindViewById<LinearLayout>(Resource.Id.llShare);

			// The share panel starts hidden and slides in only from HandleBtnShareClick.
			if (llShare != null)
			{
				llShare.Visibility = ViewStates.Invisible;
			}

			llMain.Clickable = true;

			llMain.SetBackgroundColor(ZaltenexColors.VeryLightGray);

			btnBack = FindViewById<Button>(Resource.Id.btnBack);
			btnBack.Click += HandleBtnBackClick;

			btnBackShare = FindViewById<Button>(Resource.Id.btnBackShare);

			if (btnBackShare != null)
				btnBackShare.Click += HandleBtnBackShareClick;

			imgBackShare = FindViewById<ImageButton>(Resource.Id.imgBtnBackShare);

			if (imgBackShare != null)
				imgBackShare.Click += HandleBtnBackShareClick;

			btnSave = FindViewById<Button>(Resource.Id.btnSave);

			// Save and delete start hidden and disabled; the player state and play-called handlers
			// fade them in once playback begins.
			if (btnSave != null)
			{
				btnSave.Click += HandleBtnSaveClick;
				btnSave.Alpha = 0;
				btnSave.Visibility = ViewStates.Invisible;
				btnSave.Enabled = false;
			}

			btnDelete = FindViewById<Button>(Resource.Id.btnDelete);

			if (btnDelete != null)
			{
				btnDelete.Click += HandleBtnDeleteClick;
				btnDelete.Alpha = 0;
				btnDelete.Visibility = ViewStates.Invisible;
				btnDelete.Enabled = false;
			}

			llSettings = FindViewById<LinearLayout>(Resource.Id.llSettings);

			if (llSettings != null)
				llSettings.Click += HandleBtnSettingsClick;

			llEdit = FindViewById<LinearLayout>(Resource.Id.llEdit);

			if (llEdit != null)
				llEdit.Click += HandleBtnEditClick;

			llMusic = FindViewById<LinearLayout>(Resource.Id.llMusic);

			if (llMusic != null)
				llMusic.Click += HandleBtnMusicClick;

			btnShare = FindViewById<Button>(Resource.Id.btnShare);

			if (btnShare != null)
				btnShare.Click += HandleBtnShareClick;
			
			btnPause = FindViewById<Button>(Resource.Id.btnPause);
            btnPause.Click += HandleBtnPauseClick;

			btnPlay = FindViewById<Button>(Resource.Id.btnPlay);
			btnPlay.Click += HandleBtnPlayClick;

			btnRewind = FindViewById<Button>(Resource.Id.btnRewind);
			btnRewind.Click += HandleBtnRewindClick;

			imgBtnBack = FindViewById<ImageButton>(Resource.Id.imgBtnBack);
			imgBtnBack.Click += HandleBtnBackClick;

			pbSeekBar = FindViewById<ProgressBar>(Resource.Id.pbSeekBar);
			// Progress is kept in thousandths. HandleFrameAnimated_RenderingContext writes the
			// frame position times 1000, so a position of 0.25 shows as 250.
			pbSeekBar.Max = 1000;
			pbSeekBar.Progress = 0;

			rlLoading = FindViewById<RelativeLayout>(Resource.Id.rlLoading);
			rlNavBar = FindViewById<RelativeLayout>(Resource.Id.rlNavBar);

			btnCancel = FindViewById<Button>(Resource.Id.btnCancel);
			btnCancel.Click += HandleBtnBackClick;
			SetBtnCancel();

			pbLoading = FindViewById<View>(Resource.Id.pbLoading);
			// The ring is inset by the margin on every side of the square view. If the view is 300
			// px wide and the margin converts to 36 px, the arc spans 36 to 264 on both axes. The
			// background track is white at alpha 76.
			int size = pbLoading.LayoutParameters.Width;
			int margin = Quavorix.DpiToPixels(18);
			int strokeWidth = Quavorix.DpiToPixels(11);	
			RectF rect = new RectF (margin, margin, size - margin, size - margin); 
			progressDrawable = new RoundProgressBar_android(rect, strokeWidth, margin, Color.White, Color.Argb (76, 255, 255, 255));
			pbLoading.Background = progressDrawable;
			progressDrawable.SetProgress(0f, false);

			pbExporting = FindViewById<View>(Resource.Id.pbExporting);
			// The export ring is built through a virtual method so a subclass can change it. It
			// must exist before HandleExportingProgressChanged runs.
			progressExportDrawable = GetExportRoundProgressDrawable();
			pbExporting.Background = progressExportDrawable;
            progressExportDrawable.SetProgress(0f, false);

			viewWave = FindViewById<View>(Resource.Id.viewWave);

			if (viewWave != null)
			{
				viewWave.Visibility = ViewStates.Invisible;
			}

			scrollViewThemes = FindViewById<HorizontalScrollView>(Resource.Id.scrollViewThemes);

			if (scrollViewThemes != null)
			{
                // ScrollToTheme needs the buttons' measured Left and Width, so the first highlight
                // and scroll wait for the first layout pass. The handler unsubscribes itself after
                // one run.
                scrollViewThemes.LayoutChange += HandleScrollViewThemesLayoutChange;

				btnThemeMatik = FindViewById<Button>(Resource.Id.btnThemeMatik);
				btnThemeMatik.Click += HandleBtnMatikClick;

				btnThemeBlurd = FindViewById<Button>(Resource.Id.btnThemeBlurd);
				btnThemeBlurd.Click += HandleBtnBlurdClick;

				btnThemeBlunote = FindViewById<Button>(Resource.Id.btnThemeBlunote);
				btnThemeBlunote.Click += HandleBtnBlunoteClick;

				btnThemeNoir = FindViewById<Button>(Resource.Id.btnThemeNoir);
				btnThemeNoir.Click += HandleBtnNoirClick;

				btnThemeFlip = FindViewById<Button>(Resource.Id.btnThemeFlip);
				btnThemeFlip.Click += HandleBtnFlipClick;

				btnThemeParallax = FindViewById<Button>(Resource.Id.btnThemeParallax);
				btnThemeParallax.Click += HandleBtnParallaxClick;
			}

			rlDurationBtns = FindViewById<RelativeLayout>(Resource.Id.rlDurationBtns);
			llThemes = FindViewById<LinearLayout>(Resource.Id.llThemes);

            btn15 = FindViewById<Button>(Resource.Id.btn15);

			if (btn15 != null)
            {
				btn15.Click += HandleBtn15Click;

                btn15.SetBackgroundColor(Color.Transparent);

				lblNumber15 = FindViewById<TextView>(Resource.Id.lblNumber15);
				lblUnit15 = FindViewById<TextView>(Resource.Id.lblUnit15);
			}

			btn30 = FindViewById<Button>(Resource.Id.btn30);

			if (btn30 != null)
			{
				btn30.SetBackgroundColor(Color.Transparent);
				btn30.Click += HandleBtn30Click;

				lblNumber30 = FindViewById<TextView>(Resource.Id.lblNumber30);
				lblUnit30 = FindViewById<TextView>(Resource.Id.lblUnit30);
			}

			btn60 = FindViewById<Button>(Resource.Id.btn60);

			if (btn60 != null)
			{
				btn60.Click += HandleBtn60Click;
				btn60.SetBackgroundColor(Color.Transparent);

				lblNumber60 = FindViewById<TextView>(Resource.Id.lblNumber60);
				lblUnit60 = FindViewById<TextView>(Resource.Id.lblUnit60);
			}

			btn120 = FindViewById<Button>(Resource.Id.btn120);

            if (btn120 != null)
			{
                // Without the two-minute feature, the 120 button is removed and the rounded
                // container is narrowed by 81 dp on large layouts or 44 dp otherwise. The button
                // reference and its labels are still kept, so SetTimeButtons can still colour
                // them.
                if (Quavorix.Feature2Min)
				{
					btn120.Click += HandleBtn120Click;
				}
				else
				{
					rlDurationBtns.RemoveView(btn120);
					ViewGroup.LayoutParams layoutParams = rlDurationBtns.LayoutParameters;
					layoutParams.Width -= Quavorix.DpiToPixels(IsLargeLayout ? 81 : 44);
					rlDurationBtns.LayoutParameters = layoutParams;
				}

				btn120.SetBackgroundColor(Color.Transparent);

				lblNumber120 = FindViewById<TextView>(Resource.Id.lblNumber120);
				lblUnit120 = FindViewById<TextView>(Resource.Id.lblUnit120);
			}

			viewTimeHighlight = FindViewById<View>(Resource.Id.viewTimeHighlight);

			if (viewTimeHighlight != null)
			{
				GradientDrawable backgroundDrawable = new GradientDrawable();
				// Large layouts use a 37 dp radius whatever the aspect ratio. Other layouts use 18
				// dp when the aspect ratio is low and 20 dp otherwise.
				backgroundDrawable.SetCornerRadius (Quavorix.DpiToPixels(IsLargeLayout ? IsLowAspectRatio ? 37 : 37 : IsLowAspectRatio ? 18 : 20));
				backgroundDrawable.SetStroke(Quavorix.DpiToPixels(1), ZaltenexColors.Blue);
				backgroundDrawable.SetColor ((int)ZaltenexColors.Blue);

				viewTimeHighlight.Background = backgroundDrawable;
				// Alpha 0 marks that no duration has been highlighted yet. SetTimeButtons then
				// jumps to the position and fades in instead of sliding, and the duration handlers
				// accept a tap even on the current duration.
				viewTimeHighlight.Alpha = 0;
			}

			if (rlDurationBtns != null)
			{
				GradientDrawable backgroundDrawable = new GradientDrawable();
				backgroundDrawable.SetCornerRadius (Quavorix.DpiToPixels(IsLargeLayout ? 40 : 22));
				backgroundDrawable.SetStroke(Quavorix.DpiToPixels(1), ZaltenexColors.LightWhite);
				backgroundDrawable.SetColor ((int)ZaltenexColors.LightWhite);

				rlDurationBtns.SetBackgroundDrawable(backgroundDrawable);
			}

			tvBlackTransparent = FindViewById<TextView>(Resource.Id.tvBlackTransparent);

			rlExporting = FindViewById<RelativeLayout>(Resource.Id.rlExporting);

			txtExporting = FindViewById<TextView>(Resource.Id.txtExporting);

			pbProcessing = FindViewById<ProgressBar>(Resource.Id.pbProcessing);
			pbProcessing.Visibility = ViewStates.Invisible;

			llButtonsPanel = FindViewById<LinearLayout>(Resource.Id.llButtonsPanel);
			llPlayRewindPanel = FindViewById<LinearLayout>(Resource.Id.llPlayRewindPanel);

			txtLoading = FindViewById<TextView>(Resource.Id.txtLoading);

			openGLContainer = FindViewById<LinearLayout>(Resource.Id.openGLContainer);

			viewMain = FindViewById<RelativeLayout>(Resource.Id.viewMain);

			Display display = WindowManager.DefaultDisplay;


			Point displaySize = new Point();
			display.GetSize(displaySize);


			// Render width examples: a 600 px display stays 600, 720 px becomes 640 + 40 = 680,
			// and 1440 px becomes 640 + 400 = 1040.
			if(displaySize.X <= SCREEN_RESOLUTION_REFERENCE)
			{
				screenWidth = displaySize.X;
			}
			else
			{
				int countPixels = displaySize.X - SCREEN_RESOLUTION_REFERENCE;

				screenWidth = (int)((SCREEN_RESOLUTION_REFERENCE) + (0.5 * countPixels));
			}

			scaleToReferenceScreen = screenWidth / Quavorix.GetScreenReferenceWidthPx();

			// The dimming overlay and the full-screen pause button are made as tall as the display
			// is wide, matching the square render area.
			ViewGroup.LayoutParams lp1 = tvBlackTransparent.LayoutParameters;
			lp1.Height = displaySize.X;
			tvBlackTransparent.LayoutParameters = lp1;

			ViewGroup.LayoutParams lp2 = btnPause.LayoutParameters;
			lp2.Height = displaySize.X;
			btnPause.LayoutParameters = lp2;

			// The GL view is sized from the full display width, while textures and templates use
			// the reduced screenWidth.
			glView = new EAGLView(Quavorix.AndroidContext, Quavorix.UI_ExecutionContext, displaySize.X);
			glView.RenderingExecutionContext = Quavorix.Rendering_ExecutionContext;

			openGLContainer.AddView (glView, 0);
			// Playback starts from this event, which also applies results from child screens that
			// arrived while there was no surface.
			glView.ReadyToRender += HandleGLViewReadyToRender;

			glView.RenderThreadExited += GlView_RenderThreadExited;
			glView.ErrorInitializingGraphicsContext += GlView_ErrorInitializingGraphicsContext;


			if(Intent.Extras != null)
			{
				// A false NEW_STORY flag means the intent names a saved story by STORY_ID.
				bool newSelection = Intent.Extras.GetBoolean("NEW_STORY");

				storyID = Intent.Extras.GetInt("STORY_ID");

				if(!newSelection)
				{
					isAutoStory = Intent.Extras.GetBoolean("AUTO");

					if(Intent.Extras.GetBoolean("NOTIFICATION"))
					{
						int storyType = Intent.Extras.GetInt("STORY_TYPE");

						Dictionary<string, string> analyticsInfo = new Dictionary<string, string>();
						analyticsInfo.Add("AutoStoryType", ((AutoStoryType)storyType).ToString());

						Analytics.Send("VideoPlay", "PlayAutomaticStoryFromNotification", analyticsInfo);
					}

					// A non-null bundle means the activity is being recreated. The player is then
					// rebuilt in OnRestoreInstanceState instead, still as a saved story.
					playingSavedStory = true;
					// When the story is missing, LoadFromSaved has already called Back, so the
					// rest of the setup is skipped.
					if(bundle == null)
						if(!LoadFromSaved())
							return;
				}
				else if(bundle == null)
				{
					string[] selectedPhotos = Intent.Extras.GetStringArray("PHOTOS");
					double[] latitudes = Intent.Extras.GetDoubleArray("LATITUDES");
					double[] longitudes = Intent.Extras.GetDoubleArray("LONGITUDES");
					string album = Intent.Extras.GetString("ALBUM");
					bool geoOnly = Intent.Extras.GetBoolean("GEO_ONLY");
					float duration = Intent.Extras.GetFloat("DURATION");
					ThemeName theme = (ThemeName)Intent.Extras.GetInt("THEME");
					DateTime startDate = DateTime.FromBinary(Intent.Extras.GetLong("START_DATE"));
					DateTime endDate = DateTime.FromBinary(Intent.Extras.GetLong("END_DATE"));
					string brandedTheme = Intent.Extras.GetString("BRANDED_THEME");

					// The arguments follow the order used in LoadFromSaved. geoOnly feeds
					// GeoTaggedOnly, ShowMaps and UseLocations, chronology is not forced, dates
					// are shown, and the branded theme comes from the intent.
					StorySettings storySettings = new StorySettings(geoOnly, false, true, geoOnly, geoOnly, theme, duration, brandedTheme);

					List<Tuple<double, double>> geoPoints = new List<Tuple<double, double>>();

					// Pairs are built by index over the longitudes, so the latitude array must be
					// at least as long. Two empty arrays give an empty list.
					for(int i = 0; i < longitudes.Length; i++)
					{
						geoPoints.Add(new Tuple<double, double>(latitudes[i], longitudes[i]));
					}

                    SetNewSelection(album, startDate, endDate, selectedPhotos, storySettings, geoPoints, true, storyID);
				}
			}

			viewMain.SetBackgroundColor(Color.Black);
			rlNavBar.SetBackgroundColor(Color.White);

			// The controls start in their preparing state. Only the pause button is active;
			// everything else is transparent and hidden until the player state handler fades it
			// in.
			btnPlay.Alpha = 0;
			tvBlackTransparent.Alpha = 0;

			btnPause.Visibility = ViewStates.Visible;
			btnPause.Enabled = true;

			if (llEdit != null)
			{
				llEdit.Alpha = 0;
				llEdit.Visibility = ViewStates.Invisible;
				llEdit.Enabled = true;
			}

			if (llMusic != null)
			{
				llMusic.Alpha = 0;
				llMusic.Visibility = ViewStates.Invisible;
				llMusic.Enabled = false;
			}

			if (btnShare != null)
			{
				btnShare.Alpha = 0;
				btnShare.Visibility = ViewStates.Invisible;
				btnShare.Enabled = false;
			}

			if (llSettings != null)
			{
				llSettings.Alpha = 0;
				llSettings.Visibility = ViewStates.Invisible;
				llSettings.Enabled = false;
			}

			btnPlay.Visibility = ViewStates.Invisible;
			tvBlackTransparent.Visibility = ViewStates.Invisible;
			btnPlay.Enabled = false;
			SetRewindVisibility(false, false);

			lvShare = FindViewById<ListView>(Resource.Id.lvShare);

			if (lvShare != null)
			{
				// The share list offers every installed activity that accepts ACTION_SEND with
				// type video/mp4, which is the type HandleSavedInDisk sends.
				Intent sendIntent = new Intent(Intent.ActionSend);
				sendIntent.SetType ("video/mp4");

				IList<Android.Content.PM.ResolveInfo> resolveInfo = Quavorix.AndroidContext.PackageManager.QueryIntentActivities(sendIntent,0);

				ShareAdapter adapter = new ShareAdapter(resolveInfo);
				adapter.IsLargeLayout = IsLargeLayout;

				lvShare.Adapter = adapter;
				lvShare.ItemClick += HandleShareItemClick;

				lvShare.LayoutParameters.Width = displaySize.X;
			}

			if (llButtonsPanel != null)
			{
				// Delete is removed from the panel for new selections and for automatic stories.
				if (!playingSavedStory || isAutoStory)
				{
					llButtonsPanel.RemoveView (btnDelete);
				}
			}
		}

		/// <summary>
		/// Ring for export progress, with the same inset and colours as the loading ring but sized
		/// from pbExporting. Subclasses can replace it.
		/// </summary>
		protected virtual RoundProgressBar_android GetExportRoundProgressDrawable()
		{
			int size = pbExporting.LayoutParameters.Width;
			int margin = Quavorix.DpiToPixels(18);
			int strokeWidth = Quavorix.DpiToPixels(11);
			RectF rect = new RectF(margin, margin, size - margin, size - margin); 
			return new RoundProgressBar_android(rect, strokeWidth, margin, Color.White, Color.Argb(76, 255, 255, 255));
		}

		/// <summary>
		/// Gives the cancel button a transparent background with a 2 dp white outline and 10 dp
		/// corners. The method is virtual so subclasses can restyle it.
		/// </summary>
		protected virtual void SetBtnCancel()
		{
			GradientDrawable backgroundDrawable = new GradientDrawable();
			backgroundDrawable.SetCornerRadius (Quavorix.DpiToPixels(10));
			backgroundDrawable.SetStroke(Quavorix.DpiToPixels(2), Color.White);
			backgroundDrawable.SetColor ((int)Color.Transparent);

			btnCancel.SetBackgroundDrawable (backgroundDrawable);
		}

		/// <summary>
		/// Runs when the GL view cannot set up its graphics context. If the activity is still
		/// alive, the failure is reported and the screen is left through Back; when an export is
		/// running, Back cancels the export instead.
		/// </summary>
		private void GlView_ErrorInitializingGraphicsContext (object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			try
			{
				// A zero Handle means the Java peer of the activity is gone. This check and
				// IsDestroyed stop callbacks that arrive after teardown from touching views.
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				Analytics.SendError("OpenGL", e.Exception);

				Back();
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("GlView_ErrorInitializingGraphicsContext", ex);
			}
		}

		/// <summary>
		/// Raised when the GL render thread stops. It is reported as a MakeCurrent failure and the
		/// screen is closed through Back.
		/// </summary>
		private void GlView_RenderThreadExited (object sender, EventArgs e)
		{
			try
			{
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				Analytics.SendError("OpenGL", new System.Exception("MakeCurrent Failed"));

				Back();
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("GlView_RenderThreadExited", ex);
			}
		}

		/// <summary>
		/// Reuses the running activity for a new saved story. It resets the controls, cancels a
		/// running export, stops the current player and reloads from the new extras. If the GL
		/// surface already exists, playback starts at once; otherwise the stored result is dropped
		/// and playback waits for ReadyToRender.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);

			if (Handle == IntPtr.Zero || IsDestroyed)
			{
				return;
			}

			btnPlay.Visibility = ViewStates.Invisible;
			SetRewindVisibility(false, false);
			tvBlackTransparent.Visibility = ViewStates.Invisible;
			btnPause.Visibility = ViewStates.Visible;
			btnPause.Enabled = true;

			if (btnSave != null)
			{
				btnSave.Visibility = ViewStates.Invisible;
			}

			if (llEdit != null)
			{
				llEdit.Visibility = ViewStates.Invisible;
			}

			if (llMusic != null)
			{
				llMusic.Visibility = ViewStates.Invisible;
			}

			if (btnShare != null)
			{
				btnShare.Visibility = ViewStates.Invisible;
			}

			if (llSettings != null)
			{
				llSettings.Visibility = ViewStates.Invisible;
			}

			if (btnDelete != null)
			{
				btnDelete.Visibility = ViewStates.Invisible;
			}

			// An export in progress is cancelled and the main panel is shown again in place of the
			// share panel.
			if (makingVideo)
			{
				videoMaker.Cancel();

				if (llShare != null)
				{
					llShare.Visibility = ViewStates.Invisible;
				}

				llMain.Visibility = ViewStates.Visible;
			}

			StopPlayerAndClearData();

			if (progressDrawable != null)
			{
				progressDrawable.Cancel();
			}

			// Without extras, the current play manager stays in place, stopped, and is begun again
			// below.
			if(intent.Extras != null)
			{
				storyID = intent.Extras.GetInt("STORY_ID");

				isAutoStory = intent.Extras.GetBoolean("AUTO");

				if(intent.Extras.GetBoolean("NOTIFICATION"))
				{
					int storyType = intent.Extras.GetInt("STORY_TYPE");

					Dictionary<string, string> analyticsInfo = new Dictionary<string, string>();
					analyticsInfo.Add("AutoStoryType", ((AutoStoryType)storyType).ToString());

					Analytics.Send("VideoPlay", "PlayAutomaticStoryFromNotification", analyticsInfo);
				}

				// The new intent names a saved story here; if that story is missing, the screen
				// starts closing and nothing else runs.
				if(!LoadFromSaved())
					return;
			}

			// The surface is checked through the GL view's AndroidWindow. With a surface, the view
			// is cleared and the new story is begun immediately.
			if (glView != null && glView.WindowInfo != null && ((AndroidWindow)glView.WindowInfo).Surface != null)
			{
				glView.Clear();
				// The async lambda is invoked without being awaited. It runs until
				// playManager.Begin yields, then passes the prepared timeline to
				// HandleReadyToPlay.
				new Action(async () =>
					{
						if(Handle == IntPtr.Zero || IsDestroyed)
						{
							return;
						}

						ReadyToPlayEventArgs args = await playManager.Begin(playingSavedStory);

						HandleReadyToPlay(this, args);
					}).Invoke();
			}
			else
			{
				// Without a surface, any stored child-screen result belongs to the previous story,
				// so it is discarded before ReadyToRender can apply it.
				activityResult = null;
			}
		}

		/// <summary>
		/// Debounce used by the tap handlers. lastClick moves only on accepted taps, so taps at 0,
		/// 200 and 350 ms give true, false, true: the third comes 350 ms after the first accepted
		/// one, over the 300 ms limit.
		/// </summary>
		protected bool ValidClick()
		{
			var now = DateTime.UtcNow;

			if (now - lastClick > min_dt_betweenClicks)
			{
				lastClick = now;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Sends a VideoPlay/Play event. The settings fields are added only when a play manager
		/// with settings exists. SetNewSelection calls this before its new play manager is built,
		/// so on first creation only Theme and EntryPoint are sent.
		/// </summary>
		private void ReportThemeToAnalytics(string theme, string brandedTheme, string entryPoint)
		{
			Dictionary<string, string> analyticsInfo = new Dictionary<string, string>();

			if(playManager != null && playManager.StorySettings != null)
			{
				string localMusicUrl = playManager.MusicPath;

				analyticsInfo.Add("Duration", Settings.Duration.ToString());
				analyticsInfo.Add("Music", localMusicUrl);
				analyticsInfo.Add("GeoTaggedOnly", Settings.GeoTaggedOnly.ToString());
				analyticsInfo.Add("ShowMaps", Settings.ShowMaps.ToString());
				analyticsInfo.Add("UseLocations", Settings.UseLocations.ToString());
				analyticsInfo.Add("ForceChronology", Settings.ForceChronology.ToString());
				if(Settings.BrandedTheme != null)
				{
					analyticsInfo.Add("BrandedTheme", Settings.BrandedTheme);
				}
			}

			analyticsInfo.Add("Theme", theme);
			analyticsInfo.Add("EntryPoint", entryPoint);

			Analytics.Send("VideoPlay", "Play", analyticsInfo);
		}

		/// <summary>
		/// Runs once, after the first layout pass when button positions are known, and then
		/// unsubscribes itself.
		/// </summary>
		private void HandleScrollViewThemesLayoutChange (object sender, View.LayoutChangeEventArgs e)
		{
			if (Handle == IntPtr.Zero || IsDestroyed)
			{
				return;
			}

			
			scrollViewThemes.LayoutChange -= HandleScrollViewThemesLayoutChange;

			SetThemeButtons();
		}

		/// <summary>
		/// Slides the share panel out to the right over 200 ms. The main panel is made visible
		/// first, so it lies under the panel as the panel leaves. Touch stays off until the
		/// animation ends, or the catch block restores it.
		/// </summary>
		private void HandleBtnBackShareClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				if(!TouchEnabled) return;

				TouchEnabled = false;

				llMain.Visibility = ViewStates.Visible;

				LeftMarginAnimation animation = new LeftMarginAnimation(llShare, llShare.Width);
				animation.AnimationEnd += (object s, Animation.AnimationEndEventArgs ev) => 
				{
						if (Handle == IntPtr.Zero || IsDestroyed)
						{
							return;
						}

						llShare.Visibility = ViewStates.Invisible;
						TouchEnabled = true;
				};
				animation.Duration = 200;
				llShare.StartAnimation(animation);
			}
			catch(System.Exception ex)
			{
				TouchEnabled = true;
				Analytics.SendBtnClickError("HandleBtnBackShareClick", ex);
			}
		}

		/// <summary>
		/// Records the chosen share target and starts the export; HandleSavedInDisk uses the target
		/// once the file is written. A null item leaves shareActivityInfo null, which saves the
		/// video without sending it.
		/// </summary>
		private void HandleShareItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				if (!TouchEnabled)
				{
					return;
				}

				TouchEnabled = false;

				Java.Lang.Object selectedItem = ((ShareAdapter)lvShare.Adapter).GetItem(e.Position);

				if (selectedItem != null)
				{
					ResolveInfo riSelected = (ResolveInfo)selectedItem;
					shareActivityInfo = riSelected.ActivityInfo;
				}
				else
				{
					shareActivityInfo = null;
				}

				Share();
			}
			catch(System.Exception ex)
			{
				TouchEnabled = true;
				Analytics.SendBtnClickError("HandleShareItemClick", ex);
			}
		
		}

		/// <summary>
		/// Exports the current timeline to a 640 × 640 video. The cover is captured first if
		/// needed, the main panel is swapped for the export overlay, and the wake lock is held with
		/// no timeout. The VideoMaker is created once, with its four handlers, and reused.
		/// Completion arrives through HandleSavedInDisk, HandleErrorMakingVideo or
		/// HandleVideoWasCanceled, and each of these clears makingVideo, restores touch and sets a
		/// 10 s wake lock timeout.
		/// </summary>
		protected void Share()
		{
			try
			{
				// Without a timeline there is nothing to export, so the call returns before
				// changing any view.
				if (playManager.Timeline == null)
				{
					return;
				}

				if(imageCoverBytes == null)
				{
					imageCoverBytes = videoPlayer.GetCoverImageAsJpg();
				}

				if (llShare != null)
				{
					llShare.Visibility = ViewStates.Invisible;
				}

				llMain.Visibility = ViewStates.Invisible;
				rlExporting.Visibility = ViewStates.Visible;
				rlExporting.Invalidate();

				if (txtExporting != null)
				{
					txtExporting.Text = QuavorixStrings.EXPORTING_VIDEO;
				}

				// This makes the play button rebuild the story through Restart instead of resuming
				// the paused player.
				texturesDestroyed = true;

				AcquireLock(-1);

				if (videoMaker == null)
				{
					videoMaker = new VideoMaker(Quavorix.UI_ExecutionContext, Quavorix.Rendering_ExecutionContext);
					videoMaker.SavedInDisk += HandleSavedInDisk;
					videoMaker.ErrorMakingVideo += HandleErrorMakingVideo;
					videoMaker.ProgressChanged += HandleExportingProgressChanged;
					videoMaker.WasCanceled += HandleVideoWasCanceled;
				}

				progressExportDrawable.SetProgress(0, false);

				makingVideo = true;

				// ReuseVideoFile becomes true in HandleSavedInDisk after a successful save and is
				// passed back here on later shares.
				videoMaker.MakeVideo(new System.Drawing.SizeF (640, 640), playManager.Timeline, playManager.StorySettings, videoPlayer.BrandedSettingsLoader, playManager.Duration, playManager.ReuseVideoFile, videoPlayer.GetLocalMusicPath());
			}
			catch (System.Exception ex)
			{
				// A synchronous failure restores the panels and then takes the same error path as
				// an asynchronous one, which also restores touch and the wake lock timeout.
				if (llShare != null)
				{
					llShare.Visibility = ViewStates.Invisible;
				}

				llMain.Visibility = ViewStates.Visible;
				rlExporting.Visibility = ViewStates.Invisible;

				HandleErrorMakingVideo(this, ex);
			}
		}

		/// <summary>
		/// Export cancel callback: restores the main panel, hides the overlays and clears
		/// makingVideo. The finally block re-enables touch and sets a 10 s wake lock timeout even
		/// when the activity is already gone.
		/// </summary>
		private void HandleVideoWasCanceled (object sender, bool e)
		{
			try
			{
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				llMain.Visibility = ViewStates.Visible;
				rlLoading.Alpha = 0;
				rlExporting.Visibility = ViewStates.Invisible;

				makingVideo = false;
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleVideoWasCanceled", ex);
			}
			finally
			{
				TouchEnabled = true;

				AcquireLock(10000);
			}
		}

        /// <summary>
        /// Export error callback. A UserFriendlyException supplies its own message for the popup,
        /// and any other exception gets the generic one. The error is reported either way, and the
        /// finally block restores touch and the wake lock timeout.
        /// </summary>
        private void HandleErrorMakingVideo(object sender, System.Exception e)
        {
            try
            {
                if (Handle == IntPtr.Zero || IsDestroyed)
                {
                    return;
                }

                llMain.Visibility = ViewStates.Visible;
                rlLoading.Alpha = 0;
                rlExporting.Visibility = ViewStates.Invisible;

                makingVideo = false;

                if (e is Zaltenex.Core.UserFriendlyException)
				{
					ShowMsgPopup(QuavorixStrings.ERROR_MAKING_VIDEO, ((Zaltenex.Core.UserFriendlyException)e).FriendlyMsg, null);
				}
				else
				{
					ShowMsgPopup(QuavorixStrings.ERROR_MAKING_VIDEO, QuavorixStrings.ERROR_GENERATING_VIDEO, null);
				}
			
				Analytics.SendError("Making Video", e);
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleErrorMakingVideo", ex);
			}
			finally
			{
				TouchEnabled = true;

				AcquireLock(10000);
			}
		}

		protected override void OnStart()
		{
			base.OnStart();
		}

		protected override void OnStop()
		{
			base.OnStop();
		}

		protected override void OnRestart()
		{
			base.OnRestart();
		}

		/// <summary>
		/// Tears down in order: GL animation stops, drawables are unbound, and each control has its
		/// handler removed before its wrapper is disposed, so no event reaches a disposed object.
		/// The GL view's shaders are destroyed before the view is removed and disposed. The player
		/// is stopped and disposed, and the video maker's handlers are removed.
		/// </summary>
		protected override void OnDestroy()
		{
			glView.StopAnimating();

			// The view is looked up again and wrapped in using, so its managed wrapper is disposed
			// after Quavorix.UnbindDrawables walks it.
			using (RelativeLayout view = FindViewById<RelativeLayout>(Resource.Id.viewMain))
			{
				Quavorix.UnbindDrawables(view);
			}

			if (btnBack != null)
			{
				btnBack.Click -= HandleBtnBackClick;
				btnBack.Dispose();
			}

			if (btnBackShare != null)
			{
				btnBackShare.Click -= HandleBtnBackShareClick;
				btnBackShare.Dispose();
			}

			if (imgBackShare != null)
			{
				imgBackShare.Click -= HandleBtnBackShareClick;
				imgBackShare.Dispose();
			}

			if (btnSave != null)
			{
				btnSave.Click -= HandleBtnSaveClick;
				btnSave.Dispose();
			}

			if (btnDelete != null)
			{
				btnDelete.Click -= HandleBtnDeleteClick;
				btnDelete.Dispose();
			}

			if (llSettings != null)
			{
				llSettings.Click -= HandleBtnSettingsClick;
				llSettings.Dispose();
			}

			if (llEdit != null)
			{
				llEdit.Click -= HandleBtnEditClick;
				llEdit.Dispose();
			}

			if (llMusic != null)
			{
				llMusic.Click -= HandleBtnMusicClick;
				llMusic.Dispose();
			}

			if (btnShare != null)
			{
				btnShare.Click -= HandleBtnShareClick;
				btnShare.Dispose();
			}

			if (btnPause != null)
			{
				btnPause.Click -= HandleBtnPauseClick;
				btnPause.Dispose();
			}

			if (btnPlay != null)
			{
				btnPlay.Click -= HandleBtnPlayClick;
				btnPlay.Dispose();
			}

			if (btnRewind != null)
			{
				btnRewind.Click -= HandleBtnRewindClick;
				btnRewind.Dispose();
			}

			if (btn15 != null)
			{
				btn15.Click -= HandleBtn15Click;
				btn15.Dispose();
			}

			if (btn30 != null)
			{
				btn30.Click -= HandleBtn30Click;
				btn30.Dispose();
			}

			if (btn60 != null)
			{
				btn60.Click -= HandleBtn60Click;
				btn60.Dispose();
			}

			if (btn120 != null)
			{
				btn120.Click -= HandleBtn120Click;
				btn120.Dispose();
			}

			if (imgBtnBack != null)
			{
				imgBtnBack.Click -= HandleBtnBackClick;
				imgBtnBack.Dispose();
			}

			if (btnThemeMatik != null)
			{
				btnThemeMatik.Click -= HandleBtnMatikClick;
				btnThemeMatik.Dispose();
			}

			if (btnThemeBlurd != null)
			{
				btnThemeBlurd.Click -= HandleBtnBlurdClick;
				btnThemeBlurd.Dispose();
			}

			if (btnThemeBlunote != null)
			{
				btnThemeBlunote.Click -= HandleBtnBlunoteClick;
				btnThemeBlunote.Dispose();
			}

			if (btnThemeNoir != null)
			{
				btnThemeNoir.Click -= HandleBtnNoirClick;
				btnThemeNoir.Dispose();
			}

			if (btnThemeFlip != null)
			{
				btnThemeFlip.Click -= HandleBtnFlipClick;
				btnThemeFlip.Dispose();
			}

			if (btnThemeParallax != null)
			{
				btnThemeParallax.Click -= HandleBtnParallaxClick;
				btnThemeParallax.Dispose();
			}

			if (btnCancel != null)
			{
				btnCancel.Click -= HandleBtnBackClick;
				btnCancel.Dispose();
			}

			if (pbSeekBar != null) pbSeekBar.Dispose();
			if (pbLoading != null) pbLoading.Dispose();

			if (progressDrawable != null)
			{
				progressDrawable.Dispose();
			}

			if (pbProcessing != null) pbProcessing.Dispose();
			if (txtLoading != null) txtLoading.Dispose();
			if (rlLoading != null) rlLoading.Dispose();
			if (llButtonsPanel != null) llButtonsPanel.Dispose();
			if (llPlayRewindPanel != null) llPlayRewindPanel.Dispose();

			if (glView != null)
			{
				glView.DestroyShaders ();
				glView.RenderThreadExited -= GlView_RenderThreadExited;
				glView.ReadyToRender -= HandleGLViewReadyToRender;
				glView.ErrorInitializingGraphicsContext -= GlView_ErrorInitializingGraphicsContext;
				openGLContainer.RemoveView(glView);
				glView.Dispose();
				openGLContainer.Dispose();
			}

			if (viewMain != null)	viewMain.Dispose();
			if (llMain != null)	llMain.Dispose();

			if (lvShare != null)
			{
				lvShare.ItemClick -= HandleShareItemClick;
				lvShare.Adapter = null;
				lvShare.Dispose();
			}

			if (llShare != null) llShare.Dispose();

			if (videoPlayer != null)
			{
				videoPlayer.Stop();
				DisposeVideoPlayer();
			}

			if (videoMaker != null)
			{
				videoMaker.SavedInDisk -= HandleSavedInDisk;
				videoMaker.ErrorMakingVideo -= HandleErrorMakingVideo;
				videoMaker.ProgressChanged -= HandleExportingProgressChanged;
				videoMaker.WasCanceled -= HandleVideoWasCanceled;

				videoMaker = null;
			}

			// Branded theme buttons are created at run time, so they are unhooked and disposed
			// separately.
			RemoveBrandedButtons();

			countInstances--;

			base.OnDestroy();
		}

		/// <summary>
		/// Stops the player and the play manager, then resets the seek bar, loading ring, loading
		/// overlay and processing spinner. Failures while stopping are swallowed so the reset still
		/// runs. The play manager is stopped only when a player exists.
		/// </summary>
		private void StopPlayerAndClearData()
		{
			try
			{
				if (videoPlayer != null)
				{
					videoPlayer.Stop();
					playManager.Stop();
				}
			}
			catch(System.Exception)
			{
			}

			pbSeekBar.Progress = 0;
			progressDrawable.SetProgress(0f, false);
			rlLoading.Alpha = 0;

			pbProcessing.Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Rewind rebuilds the story and replays it from the start through Restart.
		/// </summary>
		private void HandleBtnRewindClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				if(!TouchEnabled) return;
				if(!btnRewind.Enabled) return;

				Restart();
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("btnRewindClick", ex);
			}
		}

		/// <summary>
		/// Starts the current story again from scratch. It holds the wake lock, clears the cover,
		/// stops the player and shows the loading overlay at once. It then queues, through
		/// ExecuteOnUIAfterRendering, the reset of the controls and the call to playManager.Begin.
		/// Theme, duration, settings and retry paths call ReInstantiateVideoPlayer right after
		/// this, and HandleReadyToPlay reads the videoPlayer field at the time it runs.
		/// </summary>
		protected virtual void Restart()
		{
			if (Handle == IntPtr.Zero || IsDestroyed)
			{
				return;
			}

			AcquireLock(-1);

			imageCoverBytes = null;
			doNothingOnAppear = false;

			StopPlayerAndClearData();

			Utils_android.FadeIn(rlLoading, 200, null);
			rlLoading.Invalidate ();
			txtLoading.Text = QuavorixStrings.CREATING_STORY;

			pbSeekBar.Progress = 0;

			progressDrawable.SetProgress(0f, false);

			btnPause.Visibility = ViewStates.Visible;
			btnPause.Enabled = true;

			Quavorix.ExecuteOnUIAfterRendering (()=>
				{
					if (Handle == IntPtr.Zero || IsDestroyed)
					{
						return;
					}

					btnPlay.Alpha = 0;
					tvBlackTransparent.Alpha = 0;

					if (btnSave != null)
					{
						btnSave.Alpha = 0;
						btnSave.Enabled = false;
					}

					if (llEdit != null)
					{
						llEdit.Alpha = 0;
						llEdit.Enabled = true;
					}

					if (llMusic != null)
					{
						llMusic.Alpha = 0;
						llMusic.Enabled = false;
					}

					if (btnShare != null)
					{
						btnShare.Alpha = 0;
						btnShare.Enabled = false;
					}

					if (llSettings != null)
					{
						llSettings.Alpha = 0;
						llSettings.Enabled = false;
					}

					if (btnDelete != null)
					{
						btnDelete.Alpha = 0;
						btnDelete.Enabled = false;
					}

					btnPlay.Enabled = false;
					SetRewindVisibility(false, false);

					tvBlackTransparent.Enabled = false;

					new Action(async () =>
					{
						if(Handle == IntPtr.Zero || IsDestroyed) return;

						HandleReadyToPlay(this, await playManager.Begin(playingSavedStory));
					}).Invoke();
				});

			// These two steps run immediately, before the queued block: the surface is cleared and
			// a later resume is allowed again.
			glView.Clear();
			texturesDestroyed = false;
		}

		/// <summary>
		/// Resumes only a paused player whose textures were not marked destroyed by an export.
		/// Every other case, including Finished, rebuilds the story through Restart.
		/// </summary>
		private void HandleBtnPlayClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				if(!TouchEnabled) return;
				if(!btnPlay.Enabled) return;

				if (videoPlayer.CurrentState == VideoPlayerState.Paused && !texturesDestroyed)
				{
					videoPlayer.Resume();
					videoPlayer.Play(true);

					// During playback the wake lock is held with no timeout until a pause, finish
					// or error sets a 10 s timeout.
					AcquireLock(-1);
				}
				else
				{
					Restart();
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("btnPlayClick", ex);
			}
		}

		/// <summary>
		/// Runs each time the GL surface becomes ready, including after OnResume. A stored
		/// child-screen result is applied first and then ends the call, because the result handler
		/// restarts playback itself when the child changed something. Otherwise a skip requested by
		/// OnPause is used up. Playback begins only when restartAfterRestore is set or the player
		/// is still in state None, so a paused player keeps its state.
		/// </summary>
		private void HandleGLViewReadyToRender(object sender, ReadyToRenderEventArgs e)
		{
			try
			{
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				AcquireLock(-1);

				if (activityResult != null)
				{
					HandleActivityResult(activityResult.RequestCode, activityResult.ResultCode, activityResult.Data);
					activityResult = null;
					doNothingOnAppear = true;
				}

				if (doNothingOnAppear)
				{
					doNothingOnAppear = false;
					return;
				}

				if (!activityRestored)
				{
					Utils_android.FadeIn(rlLoading, 200, null);
					rlLoading.Invalidate ();
					txtLoading.Text = QuavorixStrings.CREATING_STORY;
				}

				texturesDestroyed = false;

				if (restartAfterRestore || videoPlayer.CurrentState == VideoPlayerState.None)
				{
					restartAfterRestore = false;

					new Action(async () =>
						{
							if(Handle == IntPtr.Zero || IsDestroyed) return;

							HandleReadyToPlay(this, await playManager.Begin(playingSavedStory));
						}).Invoke();
				}
			}
			catch(System.Exception ex)
			{
				// Any failure during start-up is reported and the screen is closed.
				Analytics.SendBtnClickError("OpenGLActivity.HandleGLViewLoad", ex);

				Back();
			}
		}

		private void HandleBtnPauseClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				Pause();
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnPauseClick", ex);
			}
		}

		/// <summary>
		/// Goes straight to the player. The controls change only when
		/// VideoPlayer_VideoPlayerStateChanged handles the Paused state.
		/// </summary>
		protected void Pause()
		{
			videoPlayer.Pause();
		}

		/// <summary>
		/// Replaces the story with one built from a photo selection. The old player and play
		/// manager are unhooked and disposed. A new PlayManager_android is then made from the
		/// album, dates, photos, settings and geo points, with square loaders and templates of
		/// screenWidth. A new player gets the play manager's music path, and doNothingOnAppear is
		/// cleared so the next ReadyToRender begins playback.
		/// </summary>
		private void SetNewSelection(string albumName, DateTime startDate, DateTime endDate, string[] selectedPhotos, StorySettings storySettings, List<Tuple<double, double>> selectedGeoPoints, bool newStory, int storyID = -1)
		{
			this.storyID = storyID;

			isAutoStory = false;
			playingSavedStory = false;

			// Reported as a Flip start before the new play manager exists, so any settings fields
			// come from the previous manager.
			ReportThemeToAnalytics("Flip", null, "Start");

			imageCoverBytes = null;

			DisposeVideoPlayer();
			DisposePlayManager();

			playManager = new PlayManager_android(Quavorix.UI_ExecutionContext, Quavorix.SmartAlbumsManager, albumName, startDate, endDate, selectedPhotos, storySettings, newStory, selectedGeoPoints);

			playManager.Loader = new TextureLoader_android(screenWidth, screenWidth);
			playManager.TemplateFactory = new TemplateFactory_Easy(screenWidth, screenWidth, 1F);
			HookToPlayManager();

            ThemeConfig.IBrandedSettingsLoader brandedSettingsLoader = null;

            if (BrandedThemes.BrandedSettingsLoaderFactory != null)
            {
				brandedSettingsLoader = BrandedThemes.BrandedSettingsLoaderFactory.Create(Quavorix.Rendering_ExecutionContext, this.scaleToReferenceScreen);
            }

			bool fireBrandedSettings = !string.IsNullOrEmpty(storySettings.BrandedTheme);

			videoPlayer = new VideoPlayer_android(Quavorix.UI_ExecutionContext, Quavorix.Rendering_ExecutionContext, screenWidth, 1f, Quavorix.ThemeMapConfigManager, brandedSettingsLoader, 4, 
				playManager.MusicPath, false);

			HookToVideoPlayer(fireBrandedSettings);

			doNothingOnAppear = false;
		}

		/// <summary>
		/// Every subscription here is removed again in DisposeVideoPlayer, which runs before each
		/// player is replaced.
		/// </summary>
		private void HookToVideoPlayer(bool hasBrandedTheme)
		{
			if (videoPlayer != null)
			{
				videoPlayer.PlayCalled += HandlePlayCalled;
				videoPlayer.FrameAnimated_RenderingContext += HandleFrameAnimated_RenderingContext;
				videoPlayer.PlayStarted += HandlePlayStarted;
				videoPlayer.ErrorOccurred += HandleErrorOccurred;
				videoPlayer.WarningOccurred += HandleWarningOccurred;
				videoPlayer.ProgressChanged += HandleProgressChanged;
				videoPlayer.StartPreparing += HandleStartPreparing;
				videoPlayer.VideoPlayerStateChanged += VideoPlayer_VideoPlayerStateChanged;
				videoPlayer.BeforeStartRendering_RenderingContext += HandleVideoPlayer_BeforeStartRendering_RenderingContext;

				videoPlayer.AudioPrepared += VideoPlayer_AudioPrepared;
			}
		}

		/// <summary>
		/// Passes the analysed waveform, frame duration and beat indices to the wave view, when one
		/// is set.
		/// </summary>
		private void VideoPlayer_AudioPrepared(object sender, AudioAnalyser e)
		{
			if (waveFormView == null)
			{
				return;
			}

			waveFormView.SetWaveForm (e.GetWaveFormArray(), e.GetFrameDuration(), e.GetBeatsIdxs());
		}

		/// <summary>
		/// Raised on the rendering context before the player starts drawing. UI work is posted to
		/// the UI context: the loading overlay is hidden, and if a dialog is showing, playback is
		/// paused right away so the story does not run behind it. The rendering thread then sleeps
		/// 100 ms before returning.
		/// </summary>
		private void HandleVideoPlayer_BeforeStartRendering_RenderingContext(object sender, BeforeStartRenderingEventArgs e)
		{
			Quavorix.UI_ExecutionContext.BeginInvoke(new Action(() => 
				{
					try 
					{
						if (Handle == IntPtr.Zero || IsDestroyed) 
						{
							return;
						}

						rlLoading.Alpha = 0;

						if (this.activeDialog != null && this.activeDialog.IsShowing) 
						{
							this.Pause ();
						}
					}
					catch(System.Exception ex)
					{
						Analytics.SendBtnClickError("HandleVideoPlayer_BeforeStartRendering_RenderingContext", ex);
					}
				}), null);

			System.Threading.Thread.Sleep (100);
		}

		/// <summary>
		/// Maps player states to controls. Playing shows pause, save, share and delete and hides
		/// play, rewind, edit, music and settings. Paused shows play, rewind and all the actions,
		/// and Finished does the same without rewind. Preparing shows the processing spinner.
		/// Paused and Finished also set a 10 s wake lock timeout.
		/// </summary>
		private void VideoPlayer_VideoPlayerStateChanged (object sender, VideoPlayerStateChangedEventArgs e)
		{
			if (Handle == IntPtr.Zero || IsDestroyed)
			{
				return;
			}

			if (e.State == VideoPlayerState.Playing)
			{
				SetRewindVisibility(false, true);

				Utils_android.FadeOut(btnPlay, 200, null);
				Utils_android.FadeOut(tvBlackTransparent, 200, null);

				btnPause.Visibility = ViewStates.Visible;
				btnPause.Enabled = true;

				if (btnSave != null)
				{
					Utils_android.FadeIn(btnSave, 200, null);
				}

				if (llEdit != null)
				{
					Utils_android.FadeOut(llEdit, 200, null);
				}

				if (llMusic != null)
				{
					Utils_android.FadeOut(llMusic, 200, null);
				}

				if (btnShare != null)
				{
					Utils_android.FadeIn(btnShare, 200, null);
				}

				if (llSettings != null)
				{
					Utils_android.FadeOut(llSettings, 200, null);
				}

				if (!isAutoStory && btnDelete != null)
				{
					Utils_android.FadeIn(btnDelete, 200, null);
				}
			}
			else if (e.State == VideoPlayerState.Paused && !willFinish)
			{
				// This Paused branch is skipped while a save is in progress: willFinish is set
				// before the save pauses the player, so the closing screen does not flash the
				// paused controls.
				Utils_android.FadeIn(btnPlay, 200, null);
				ShowRewind();
				Utils_android.FadeIn(tvBlackTransparent, 200, null);

				btnPause.Visibility = ViewStates.Invisible;
				btnPause.Enabled = false;

				if (btnSave != null)
				{
					Utils_android.FadeIn(btnSave, 200, null);
				}

				if (llEdit != null)
				{
					Utils_android.FadeIn(llEdit, 200, null);
				}

				if (llMusic != null)
				{
					Utils_android.FadeIn(llMusic, 200, null);
				}

				if (btnShare != null)
				{
					Utils_android.FadeIn(btnShare, 200, null);
				}

				if (llSettings != null)
				{
					Utils_android.FadeIn(llSettings, 200, null);
				}

				if (pbProcessing.Visibility == ViewStates.Visible)
				{
					pbProcessing.Visibility = ViewStates.Invisible;
				}

				if (!isAutoStory && btnDelete != null)
				{
					Utils_android.FadeIn(btnDelete, 200, null);
				}

				AcquireLock(10000);
			}
			else if (e.State == VideoPlayerState.Finished)
			{
				// At the end, rewind is taken out of the panel and only play remains. Play then
				// restarts the story, because the player is not in the Paused state.
				HideRewind();
				Utils_android.FadeIn(btnPlay, 200, null);
				Utils_android.FadeIn(tvBlackTransparent, 200, null);

				btnPause.Visibility = ViewStates.Invisible;
				btnPause.Enabled = false;

				if (btnSave != null)
				{
					Utils_android.FadeIn(btnSave, 200, null);
				}

				if (llEdit != null)
				{
					Utils_android.FadeIn(llEdit, 200, null);
				}

				if (llMusic != null)
				{
					Utils_android.FadeIn(llMusic, 200, null);
				}

				if (btnShare != null)
				{
					Utils_android.FadeIn(btnShare, 200, null);
				}

				if (llSettings != null)
				{
					Utils_android.FadeIn(llSettings, 200, null);
				}

				if (!isAutoStory && btnDelete != null)
				{
					Utils_android.FadeIn(btnDelete, 200, null);
				}

				AcquireLock(10000);
			}
			else if (e.State == VideoPlayerState.Preparing)
			{
				// The spinner is hidden again by the next animated frame or by the Paused branch.
				pbProcessing.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Unhooks every handler added by HookToVideoPlayer, disposes the player and sets the field
		/// to null. Handlers that compare the sender to videoPlayer then ignore late events from
		/// the old player.
		/// </summary>
		private void DisposeVideoPlayer()
		{
			if (videoPlayer != null)
			{
				videoPlayer.PlayCalled -= HandlePlayCalled;
				videoPlayer.FrameAnimated_RenderingContext -= HandleFrameAnimated_RenderingContext;
				videoPlayer.PlayStarted -= HandlePlayStarted;
				videoPlayer.ErrorOccurred -= HandleErrorOccurred;
				videoPlayer.WarningOccurred -= HandleWarningOccurred;
				videoPlayer.ProgressChanged -= HandleProgressChanged;
				videoPlayer.StartPreparing -= HandleStartPreparing;
				videoPlayer.VideoPlayerStateChanged -= VideoPlayer_VideoPlayerStateChanged;
				videoPlayer.BeforeStartRendering_RenderingContext -= HandleVideoPlayer_BeforeStartRendering_RenderingContext;
				videoPlayer.AudioPrepared -= VideoPlayer_AudioPrepared;

				videoPlayer.Dispose();
				videoPlayer = null;
			}
		}

		/// <summary>
		/// Loads the story named by storyID from the database, and returns false and starts closing
		/// the screen when it does not exist. Otherwise it deserialises the timeline and records
		/// and rebuilds the clustering tree. It then marks the story as seen and builds a new play
		/// manager and player with the stored music and edit flags.
		/// </summary>
		private bool LoadFromSaved()
		{
			StoryDB story = StoryDB.GetStory(storyID);

			if(story == null)
			{
				this.Back();

				return false;
			}

			byte[] data = story.Timeline;

			AnimationTemplateTimeline loadedTimeline = (AnimationTemplateTimeline)SerializationTools.DeSerializeBinarySerializer(data);

			data = story.Records;

			List<GeoTimeRecord> loadedRecords = (List<GeoTimeRecord>)SerializationTools.DeSerializeBinarySerializer(data);

			// The first timeline entry carries the cluster node that the clustering tree is
			// rebuilt from.
			IAnimationTemplate animationTemplate = loadedTimeline.GetEntry(0).AnimationTemplate;

			SpaceTimeClusteringTree_ExecutionManager clusteringTree = new SpaceTimeClusteringTree_ExecutionManager(animationTemplate.ClusterNode, loadedRecords, Quavorix.UI_ExecutionContext);

			// Saved stories are rebuilt with an empty branded theme, so fireBrandedSettings below
			// is false on this path.
			StorySettings storySettings = new StorySettings(story.GeoTaggedOnly
				, story.ForceChronology
				, story.ShowDates
				, story.ShowMaps
				, story.UseLocations
				, (ThemeName)story.Theme
				, story.Duration
				, string.Empty
				);

			// The seen flag is written back only once, on the first playback.
			if (!story.Seen)
			{
				story.Seen = true;
				StoryDB.UpdateStory(story);
			}

			playingSavedStory = true;
			imageCoverBytes = null;
			doNothingOnAppear = false;

			bool shouldCalculateTitles = false;

			// Titles are recalculated only when the first entry has no upper, middle or lower
			// title at all.
			if (loadedTimeline.GetEntry(0).UpperTitle == null && loadedTimeline.GetEntry(0).MiddleTitle == null && loadedTimeline.GetEntry(0).LowerTitle == null)
			{
				shouldCalculateTitles = true;
			}

			DisposeVideoPlayer();
			DisposePlayManager();

			playManager = new PlayManager_android(Quavorix.UI_ExecutionContext, string.Empty, loadedTimeline, clusteringTree, Quavorix.SmartAlbumsManager, story.AlbumName, story.MusicUrl, storySettings, 
				shouldCalculateTitles, story.Editted, story.EditedMusic);

			playManager.Loader = new TextureLoader_android(screenWidth, screenWidth);
			playManager.TemplateFactory = new TemplateFactory_Easy(screenWidth, screenWidth, 1F);
			HookToPlayManager();
            
            ThemeConfig.IBrandedSettingsLoader brandedSettingsLoader = null;

			if (BrandedThemes.BrandedSettingsLoaderFactory != null)
			{
				brandedSettingsLoader = BrandedThemes.BrandedSettingsLoaderFactory.Create(Quavorix.Rendering_ExecutionContext, this.scaleToReferenceScreen);
            }

			bool fireBrandedSettings = !string.IsNullOrEmpty(storySettings.BrandedTheme);

			videoPlayer = new VideoPlayer_android(Quavorix.UI_ExecutionContext, Quavorix.Rendering_ExecutionContext, screenWidth, 1F, Quavorix.ThemeMapConfigManager, brandedSettingsLoader, 4, 
				playManager.MusicPath, story.EditedMusic);

			HookToVideoPlayer(fireBrandedSettings);

			return true;
		}

		/// <summary>
		/// Pauses the story if it is playing or preparing, then slides the share panel in from the
		/// right. Its left margin starts at the main panel's width and animates to 0 over 200 ms,
		/// after which the main panel is hidden. The grey filter on the button is set and cleared
		/// within this call.
		/// </summary>
		private void HandleBtnShareClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				if(!TouchEnabled) return;
				if(!btnShare.Enabled) return;

				if (videoPlayer.CurrentState == VideoPlayerState.Playing || 
                    videoPlayer.CurrentState == VideoPlayerState.Preparing)
				{
					Pause();
				}

				btnShare.Background.SetColorFilter (new Color (150, 150, 150, 150), PorterDuff.Mode.SrcAtop);
				btnShare.Invalidate ();

				llShare.Visibility = ViewStates.Visible;
				(llShare.LayoutParameters as RelativeLayout.MarginLayoutParams).LeftMargin = llMain.Width;

                LeftMarginAnimation animation = new LeftMarginAnimation(llShare, 0);
				animation.AnimationEnd += (object s, Animation.AnimationEndEventArgs ev) => 
				{
						if (Handle == IntPtr.Zero || IsDestroyed)
						{
							return;
						}
						llMain.Visibility = ViewStates.Invisible;
				};
				animation.Duration = 200;
				llShare.StartAnimation(animation);

				btnShare.Background.ClearColorFilter ();
				btnShare.Invalidate ();

				facebookSharingIntent = null;
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnShareClick", ex);
			}
		}

		/// <summary>
		/// Touch stays disabled after the music screen opens, and OnResume turns it back on when
		/// the user returns.
		/// </summary>
		private async void HandleBtnMusicClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				if(!TouchEnabled) return;
				if(!llMusic.Enabled) return;

				TouchEnabled = false;


				await CallMusicScreen();
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnMusicClick", ex);
				TouchEnabled = true;
			}
		}

		/// <summary>
		/// Runs OpenMusicScreen in a Task started with Task.Start and awaits it, so an exception
		/// thrown there reaches the caller's catch block.
		/// </summary>
		protected async Task CallMusicScreen()
		{
			Task run = new Task(OpenMusicScreen);
			
			run.Start();

			await run;
		}

		protected virtual Intent GetMusicIntent()
		{
			return new Intent (Quavorix.AndroidContext, typeof(MusicsActivity));
		}

		/// <summary>
		/// Pauses the player and opens the music picker with the current music, the branded music,
		/// the story duration and the theme index. The chosen path comes back through
		/// OnActivityResult under MUSIC_ACTIVITY.
		/// </summary>
		private void OpenMusicScreen()
		{
			videoPlayer.Pause ();

			Intent i = GetMusicIntent();
			i.PutExtra("MUSIC_PATH", videoPlayer.MusicUrl);
			i.PutExtra("BRANDED_MUSIC_PATH", videoPlayer.BrandedMusicUrl);
			i.PutExtra("BRANDED_MUSIC_NAME", videoPlayer.BrandedMusicName);
            i.PutExtra("DURATION", playManager.Duration);
            i.PutExtra("THEME_IDX", (int)playManager.StorySettings.Theme);

			StartActivityForResult(i, MUSIC_ACTIVITY);
		}

		/// <summary>
		/// Opens the settings screen with the current flags. Chronological order is reported as
		/// forced when clustering is by time or when no node clusters by space. SPACE_NODES is true
		/// when either the current or the original clustering has a space node.
		/// </summary>
		private void OpenSettingsScreen()
		{
			bool atLeastOneSpaceNode = Clustering.AtLeastOneNodeClusteringBySpace || Clustering.OriginalAtLeastOneNodeClusteringBySpace;
			bool blockToSpace = Clustering.ClusteringBy == ClusteringBy.Time || !Clustering.AtLeastOneNodeClusteringBySpace;

			Intent i = new Intent(Quavorix.AndroidContext, typeof(SettingsActivity));
			i.PutExtra("CHRONOLOGICAL_ORDER", blockToSpace);
			i.PutExtra("SHOW_LOCATIONS", Settings.UseLocations);
			i.PutExtra("SHOW_MAPS", Settings.ShowMaps);
			i.PutExtra("GEO_ONLY", Settings.GeoTaggedOnly);
			i.PutExtra("SPACE_NODES", atLeastOneSpaceNode);
			i.PutExtra("EDITED", playManager.EditedStory);

			StartActivityForResult(i, SETTINGS_ACTIVITY);
		}

		protected virtual void HandleSavedInDisk(object sender, string path)
		{
			try
			{
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				Android.Media.MediaScannerConnection.ScanFile(this, new string[] { path }, new string[] { "video/mp4" }, null);

				makingVideo = false;

				playManager.ReuseVideoFile = true;

				llMain.Visibility = ViewStates.Visible;

				rlLoading.Alpha = 0;
				rlExporting.Visibility = ViewStates.Invisible;

				Dictionary<string, string> analyticsInfo = new Dictionary<string, string>();
				analyticsInfo.Add("Duration", Settings.Duration.ToString());
				analyticsInfo.Add("Theme", Settings.Theme.ToString());
				analyticsInfo.Add("GeoTaggedOnly", Settings.GeoTaggedOnly.ToString());
				analyticsInfo.Add("ShowMaps", Settings.ShowMaps.ToString());
				analyticsInfo.Add("UseLocations", Settings.UseLocations.ToString());
				analyticsInfo.Add("ForceChronology", Settings.ForceChronology.ToString());
				if(Settings.BrandedTheme != null)
				{
					analyticsInfo.Add("BrandedTheme", Settings.BrandedTheme);
				}

				if (shareActivityInfo != null)
				{
					Intent i = new Intent(Intent.ActionSend);
					Android.Net.Uri uri = Android.Net.Uri.Parse("file://" + path);

					i.SetType("video/mp4");
					i.PutExtra(Intent.ExtraStream, uri);
					i.SetClassName(shareActivityInfo.PackageName, shareActivityInfo.Name);

					// For targets whose activity name contains that text, user info is fetched
					// first. If the fetch reports failure, the intent is kept in the held send
					// intent field and started later from OnActivityResult.
					if (shareActivityInfo.Name.ToLower().Contains("facebook"))
					{
						bool success = true;

						if (Analytics.UserInfoReader != null)
						{
							success = Analytics.UserInfoReader.FetchUserInfo(this);
						}

						if (success)
						{
							StartActivityForResult(i, SHARE_ACTIVITY);
						}
						else
						{
							facebookSharingIntent = i;
						}
					}
					else
					{
						StartActivityForResult(i, SHARE_ACTIVITY);
					}


					analyticsInfo.Add("Channel", shareActivityInfo.PackageName);
					analyticsInfo.Add("ChannelInfo", shareActivityInfo.Name);

					Analytics.Send("Share", shareActivityInfo.PackageName, analyticsInfo);
				}
				else
				{
					analyticsInfo.Add("Channel", "CameraRoll");

					Analytics.Send("Share", "CameraRoll", analyticsInfo);
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleSavedInDisk", ex);
			}
			finally
			{
				TouchEnabled = true;

				AcquireLock(10000);
			}
		}

		/// <summary>
		/// Moves the shared Quavorix.WakeLock to a new timeout. -1 holds it until the next call,
		/// and any other value lets it lapse after that many milliseconds, so AcquireLock(10000)
		/// lets the screen sleep 10 s later. A temporary screen-bright lock is held while the
		/// shared lock is released and taken again, then released. Failures are only reported.
		/// </summary>
		private void AcquireLock(long timeout)
		{
			try
			{
				PowerManager pm = (PowerManager)GetSystemService(Context.PowerService);
				PowerManager.WakeLock wl = pm.NewWakeLock(WakeLockFlags.ScreenBright, "Temp Lock");
				wl.Acquire();

				if (Quavorix.WakeLock.IsHeld)
				{
					Quavorix.WakeLock.Release();
				}

				if (timeout == -1)
				{
					Quavorix.WakeLock.Acquire();
				}
				else
				{
					Quavorix.WakeLock.Acquire(timeout);
				}

				wl.Release();
				wl.Dispose();
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("AquireLock", ex);
			}
		}

		/// <summary>
		/// Opens the edit screen. After the cache space check and the touch gate, it collects the
		/// map URLs to hand over, then builds the intent in a task. The timeline and clustering
		/// records go as temp file paths, the settings are serialised, and the map reader's base
		/// URL and extension and the canvas width go along. The result returns under EDIT_ACTIVITY.
		/// </summary>
		private async void HandleBtnEditClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

                if (!NotifyUser_EnoughSpaceInCacheFolder("OpenGL")) return;

				if(!TouchEnabled) return;
				if(!llEdit.Enabled) return;

				TouchEnabled = false;

				TemplateAnimationEntry ate = playManager.Timeline.GetEntry (0);

                List<string> lstMapsUrls = new List<string>();

				AsyncTextureReader mapTexturesReader = videoPlayer.AsyncMapReader;

				// The walk starts after entry 0. For each map URL it moves to the next map entry
				// and keeps the URL only if the entry after it is not a map. With entries photo,
				// mapA, photo, mapB, mapC, photo and URLs u0, u1, u2: u0 is kept, u1 is dropped
				// because mapB is followed by mapC, and u2 is kept.
				for (int i = 0; i < mapTexturesReader.ContentUrl.Length; i++)
				{
					do 
					{
						ate = ate.NextEntry;
					}
					while (ate.TemplateAnimationType != TemplateAnimationType.MapFromTimeframe && ate.TemplateAnimationType != TemplateAnimationType.MapFromLocation);

					if (ate.NextEntry.TemplateAnimationType != TemplateAnimationType.MapFromTimeframe && ate.NextEntry.TemplateAnimationType != TemplateAnimationType.MapFromLocation)
					{
                        lstMapsUrls.Add(mapTexturesReader.ContentUrl[i]);
					}
                }

                Task run = new Task(() =>
                {
					Intent i = new Intent(Quavorix.AndroidContext, typeof(EditActivity));

					// The timeline and records travel as paths returned by
					// Utils_android.SerializeToTempFile. The edited timeline comes back the same
					// way and is read with DeserializeFromFile.
					i.PutExtra("TIMELINE", Utils_android.SerializeToTempFile("Timeline.intent", playManager.Timeline));
					i.PutExtra("CLUSTERING_RECORDS", Utils_android.SerializeToTempFile("Records.intent", Clustering.Records));
					i.PutExtra("CLUSTERING_BY", (int)Clustering.ClusteringBy);
					i.PutExtra("CLUSTERING_ONE_SPACE_NODE", Clustering.AtLeastOneNodeClusteringBySpace);
					i.PutExtra("CLUSTERING_ORIGINAL_ONE_SPACE_NODE", Clustering.OriginalAtLeastOneNodeClusteringBySpace);
					i.PutExtra("DURATION", playManager.Duration);
					i.PutExtra("SETTINGS", SerializationTools.SerializeBinarySerializer(Settings));

					i.PutExtra("MAPS_READER_BASE_URL", videoPlayer.MapBaseUrl);
					i.PutExtra("MAPS_READER_EXTENSION", videoPlayer.MapExtention);
                    i.PutExtra("MAPS_READER_URLS", lstMapsUrls.ToArray ());
					i.PutExtra("CANVAS_WIDTH", screenWidth);
					i.PutExtra ("SHOW_LOCATIONS", playManager.StorySettings.UseLocations);

					StartActivityForResult(i, EDIT_ACTIVITY);

					Analytics.Send("Edit", "Open");
				});

				run.Start();

				await run;
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnEditClick", ex);
				TouchEnabled = true;
			}
        }

		/// <summary>
		/// Opens the settings screen on a task. A new selection first needs a clustering tree with
		/// a base node and records; without them nothing opens.
		/// </summary>
		private async void HandleBtnSettingsClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				if(!TouchEnabled) return;
				if(!llSettings.Enabled) return;

				TouchEnabled = false;

				if (!playingSavedStory)
				{
					if (Clustering == null || Clustering.BaseNode == null || Clustering.Records == null)
					{
						return;
					}
				}

                Task run = new Task(OpenSettingsScreen);

				run.Start();

				await run;
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnSettingsClick", ex);
				TouchEnabled = true;
			}
        }

		/// <summary>
		/// Pauses a playing story and asks for confirmation. OK deletes the stored story when it
		/// was saved, or sets Quavorix.RetunToHome for a new one, and closes the screen either way.
		/// Cancel does nothing.
		/// </summary>
		private void HandleBtnDeleteClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				if(!TouchEnabled) return;
				if(!btnDelete.Enabled) return;

				if (videoPlayer.CurrentState == VideoPlayerState.Playing)
				{
					Pause();
				}

				btnDelete.Background.SetColorFilter (new Color (150, 150, 150, 150), PorterDuff.Mode.SrcAtop);
				btnDelete.Invalidate ();

				string message = QuavorixStrings.CONFIRM_DELETE_STORY;

				if(!playingSavedStory)
				{
					message = QuavorixStrings.CONFIRM_DISMISS_STORY;
				}

				activeDialog = new Android.App.AlertDialog.Builder(this).Create();
				activeDialog.SetCanceledOnTouchOutside(false);
				activeDialog.SetLongTitle (message);
				activeDialog.SetMessage(string.Empty);
				activeDialog.SetButton((int)DialogButtonType.Positive, QuavorixStrings.OK, (s, args) =>
					{
						if(playingSavedStory)
						{
							StoryDB.DeleteStory(storyID);
						}
						else
						{
							Quavorix.RetunToHome = true;
						}

						FinishThisActivity();
					});
				activeDialog.SetButton((int)DialogButtonType.Negative, QuavorixStrings.CANCEL, (s, args) =>
					{								
					});
				activeDialog.Show ();

				btnDelete.Background.ClearColorFilter ();
				btnDelete.Invalidate ();
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("btnTrashClick", ex);
			}
		}
											

		/// <summary>
		/// Saves the story and closes the screen. It needs a clustering tree with a base node.
		/// willFinish is set before pausing, so the paused controls are not shown on the way out.
		/// </summary>
		private void HandleBtnSaveClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				if(!TouchEnabled) return;
				if(!btnSave.Enabled) return;

				TouchEnabled = false;

				if (playManager.Clustering == null || playManager.Clustering.BaseNode == null)
				{
					TouchEnabled = true;
					return;
				}

				willFinish = true;

				if (videoPlayer.CurrentState == VideoPlayerState.Playing)
				{
					Pause();
				}

				// When no cover can be captured, nothing is saved and the screen stays open, its
				// controls back in use.
				bool saved = SaveStory();

				// On success Quavorix.RetunToHome and Quavorix.ShowSavedStories are set, the
				// activity finishes and the save is reported with its theme.
				if(saved)
				{
					Quavorix.RetunToHome = true;
					Quavorix.ShowSavedStories = true;

					FinishThisActivity();

					Analytics.Send("Save", "Theme: " + Settings.Theme.ToString());
				}
				else
				{
					willFinish = false;
					TouchEnabled = true;
				}
			}
			catch(System.Exception ex)
			{
				willFinish = false;
				Analytics.SendBtnClickError("btnSaveClick", ex);
				TouchEnabled = true;
			}
		}

		/// <summary>
		/// Cancels the loading ring, stops GL animation and the player, destroys the shaders and
		/// finishes with a slide-out transition. When this activity is the task root,
		/// Quavorix.TaskRootType is started in a new task so the task is not left empty.
		/// </summary>
		private void FinishThisActivity()
		{
			if (progressDrawable != null)
			{
				progressDrawable.Cancel();
			}

			if (glView != null)
			{
				glView.StopAnimating ();

				StopPlayerAndClearData ();

				glView.DestroyShaders();
			}

			Finish ();
            OverridePendingTransition(Resource.Animation.SlideFromPartialLeft, Resource.Animation.SlideToRight);

			if(IsTaskRoot)
			{
					Intent intent = new Intent(Quavorix.AndroidContext, Quavorix.TaskRootType);
					intent.AddFlags(ActivityFlags.NewTask);
					StartActivity(intent);
			}
		}

		/// <summary>
		/// Captures a square cover, half the display width on each side, when none is cached; a
		/// 1080 px display gives a 540 × 540 JPEG. Without a cover it returns false and nothing is
		/// saved; otherwise it returns the play manager's result.
		/// </summary>
		private bool SaveStory()
		{
			if (imageCoverBytes == null)
			{
				Display display = WindowManager.DefaultDisplay;
				Point size = new Point();
				display.GetSize(size);

				int coverSide = size.X / 2;

                imageCoverBytes = videoPlayer.GetCoverImageAsJpg(new Zaltenex.Drawing.Size (coverSide, coverSide));

				if (imageCoverBytes == null)
				{
					return false;
				}
			}

			return playManager.SaveStory(storyID, imageCoverBytes, null);
		}

		/// <summary>
		/// When play is called, shows the pause control and fades in save, share and delete. The
		/// sender check drops events from a player that has since been replaced.
		/// </summary>
		protected virtual void HandlePlayCalled(object sender, EventArgs e)
		{
			try
			{
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				if (videoPlayer == null || videoPlayer != sender)
				{
					return;
				}

				btnPause.Visibility = ViewStates.Visible;
				btnPause.Enabled = true;

				rlLoading.Alpha = 0;

				if (btnSave != null)
				{
					Utils_android.FadeIn(btnSave, 200, null);
				}

				if (btnShare != null)
				{
					Utils_android.FadeIn(btnShare, 200, null);
				}

				if (!isAutoStory && btnDelete != null)
				{
					Utils_android.FadeIn(btnDelete, 200, null);
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandlePlayCalled", ex);
			}
		}

		/// <summary>
		/// Raised on the rendering context for every animated frame. The seek bar update is posted
		/// to the UI context as the position times 1000, so 0.5 shows as 500, and the processing
		/// spinner is hidden. The frame texture is drawn on this thread unless the player is
		/// paused.
		/// </summary>
		private void HandleFrameAnimated_RenderingContext(object sender, FrameAnimatedEventArgs e)
		{
			try
			{
				Quavorix.UI_ExecutionContext.BeginInvoke(new Action(() =>
				{
						try
						{
							if (Handle == IntPtr.Zero || IsDestroyed)
							{
								return;
							}

							if (videoPlayer == null || videoPlayer != sender)
							{
								return;
							}


                            pbSeekBar.Progress = Convert.ToInt32 (e.Pos * 1000);

							if (pbProcessing.Visibility == ViewStates.Visible)
							{
								pbProcessing.Visibility = ViewStates.Invisible;
							}
						}
						catch(System.Exception ex)
						{
							Analytics.SendBtnClickError("OpenGlActivity.HandleFrameAnimated_RenderingContext->UIBeginInvoke", ex);
						}
				}), null);




		        if (videoPlayer != null && videoPlayer.CurrentState != VideoPlayerState.Paused)
				{
		            glView.DrawFrame(e.Texture);
		        }
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("OpenGlActivity.HandleFrameAnimated_RenderingContext", ex);
			}
		}

		/// <summary>
		/// Only checks that the activity is alive; nothing else is done when play starts.
		/// </summary>
		private void HandlePlayStarted(object sender, EventArgs e)
		{
			try
			{
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandlePlayStarted", ex);
			}
		}

		/// <summary>
		/// Takes the rewind button out of the panel instead of hiding it; ShowRewind puts it back.
		/// </summary>
		protected virtual void HideRewind()
		{
			for (int i = 0; i < llPlayRewindPanel.ChildCount; i++)
			{
				if (llPlayRewindPanel.GetChildAt(i) == btnRewind)
				{	
					llPlayRewindPanel.RemoveView(btnRewind);

					break;
				}
			}
		}

		/// <summary>
		/// Puts the rewind button back at the front of the panel if it was removed, then fades it
		/// in.
		/// </summary>
		protected virtual void ShowRewind()
		{
			bool rewindExists = false;

			for (int i = 0; i < llPlayRewindPanel.ChildCount; i++)
			{
				if (llPlayRewindPanel.GetChildAt(i) == btnRewind)
				{	
					rewindExists = true;

					break;
				}
			}

			if (!rewindExists)
			{
				llPlayRewindPanel.AddView(btnRewind, 0);
			}

			SetRewindVisibility(true, true);
		}

		/// <summary>
		/// Non-animated changes set alpha, enabled state and visibility directly. Animated changes
		/// go through the Utils_android fades.
		/// </summary>
		protected virtual void SetRewindVisibility(bool visible, bool animated)
		{
			if (visible)
			{
				if (animated)
				{
					Utils_android.FadeIn(btnRewind, 200, null);
				}
				else
				{
					btnRewind.Alpha = 1;
					btnRewind.Enabled = true;
					btnRewind.Visibility = ViewStates.Visible;
				}
			}
			else
			{
				if (animated)
				{
					Utils_android.FadeOut(btnRewind, 200, null);
				}
				else
				{
					btnRewind.Alpha = 0;
					btnRewind.Enabled = false;
					btnRewind.Visibility = ViewStates.Invisible;
				}
			}
		}

		/// <summary>
		/// Play is taken out of and put back into the panel the same way as rewind, except that
		/// ShowPlay appends it at the end. OnResume calls ShowPlay on every resume.
		/// </summary>
		private void HidePlay()
		{
			for (int i = 0; i < llPlayRewindPanel.ChildCount; i++)
			{
				if (llPlayRewindPanel.GetChildAt(i) == btnPlay)
				{	
					llPlayRewindPanel.RemoveView(btnPlay);

					break;
				}
			}
		}

		private void ShowPlay()
		{
			bool playExists = false;

			for (int i = 0; i < llPlayRewindPanel.ChildCount; i++)
			{
				if (llPlayRewindPanel.GetChildAt(i) == btnPlay)
				{	
					playExists = true;

					break;
				}
			}

			if (!playExists)
			{
				llPlayRewindPanel.AddView(btnPlay);
			}
		}

		/// <summary>
		/// Warnings are only reported, with their message and state history, and playback
		/// continues.
		/// </summary>
		private void HandleWarningOccurred(object sender, ErrorOccurredEventArgs e)
		{
			Dictionary<string, string> analyticsInfo = new Dictionary<string, string>();
			analyticsInfo.Add("Message", e.Msg);
			analyticsInfo.Add("STATE HISTORY", e.StateHistoryAsString);

			Analytics.Send("Warning", e.Category, analyticsInfo);
		}

		/// <summary>
		/// Handles failures from the current player or the current play manager and ignores events
		/// from replaced objects. Playback is stopped, the error is reported and the surface is
		/// cleared. When the user is to be told, a graphics context error closes the screen and any
		/// other error shows a retry dialog. The loading UI is reset, pause is hidden and the dim
		/// overlay fades in; the wake lock then gets a 10 s timeout.
		/// </summary>
		private void HandleErrorOccurred(object sender, ErrorOccurredEventArgs e)
		{
			try
			{
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				if (videoPlayer == null || (videoPlayer != sender && playManager != sender))
				{
					return;
				}

				StopPlayerAndClearData();

				Dictionary<string, string> analyticsInfo = new Dictionary<string, string>();
				analyticsInfo.Add("STATE HISTORY", e.StateHistoryAsString);

				Analytics.SendError(e.Category, e.Exception, analyticsInfo);

				glView.Clear();

				if(e.NotifyUser)
				{
					if(e.Exception is Zaltenex.OpenGL.OpenGLContextException)
					{
						Back();
					}
					else
					{
						activeDialog = new Android.App.AlertDialog.Builder(this).Create();
						activeDialog.SetCanceledOnTouchOutside(false);
						activeDialog.SetLongTitle (e.Title);
						activeDialog.SetMessage(e.Msg);
						// Retry restarts the story and also replaces the player when it is in the
						// ReadyToPlay state.
						activeDialog.SetButton((int)DialogButtonType.Positive, QuavorixStrings.RETRY, (s, args) =>
							{
								Restart();

								if(videoPlayer != null && videoPlayer.CurrentState == VideoPlayerState.ReadyToPlay)
								{
									ReInstantiateVideoPlayer();
								}
							});
						activeDialog.SetButton((int)DialogButtonType.Negative, QuavorixStrings.DISMISS, (s, args) =>
							{								
							});
						activeDialog.Show ();
					}
				}

				rlLoading.Animation = null;
				rlLoading.Alpha = 0;
				progressDrawable.SetProgress(0f, false);
				btnPause.Visibility = ViewStates.Invisible;
				btnPause.Enabled = false;


				Utils_android.FadeIn(tvBlackTransparent, 200, null);
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleErrorOccurred", ex);
			}
			finally
			{
				AcquireLock(10000);
			}
		}

		private void HandleExportingProgressChanged(object sender, float progress)  
		{
			if (Handle == IntPtr.Zero || IsDestroyed)
			{
				return;
			}

			// The export view's own handle is checked as well before its drawable is touched.
			if (pbExporting.Handle == IntPtr.Zero || IsDestroyed)
			{
				return;
			}

			SetExportingProgress(progress);
		}

		/// <summary>
		/// Moves the export ring only forward. After 0.4, a report of 0.3 is ignored, and an equal
		/// value causes no redraw. The method is virtual so subclasses can show progress another
		/// way.
		/// </summary>
		protected virtual void SetExportingProgress(float progress)
		{
            if (progressExportDrawable.Progress < progress)
            {
                progressExportDrawable.SetProgress(progress, true);
            }
		}

		/// <summary>
		/// Looks up the display name of the current music by searching the jagged
		/// AppConfig.MusicsURLs array and returning MusicsNames at the outer index of the first
		/// match. A path equal to MusicsURLs[2][1] returns MusicsNames[2]. An empty path, or no
		/// match, gives an empty string.
		/// </summary>
		protected string MusicName
		{
			get
			{
                if (string.IsNullOrEmpty(playManager.MusicPath))
                {
					return string.Empty;
                }

				for (int i = 0; i < AppConfig.MusicsURLs.Length; i++)
				{
					for (int j = 0; j < AppConfig.MusicsURLs[i].Length; j++)
					{
                        if (AppConfig.MusicsURLs[i][j] == playManager.MusicPath)
						{
							return AppConfig.MusicsNames[i];
						}
					}
				}

                return string.Empty;
			}
		}

		/// <summary>
		/// Both the player and the play manager report preparation progress here, and a sender of
		/// either type must be the current instance. playManager.ComputeProgress turns the
		/// per-category progress into one overall value. The ring only moves forward, so a lower
		/// value from another category does not pull it back.
		/// </summary>
		private void HandleProgressChanged(object sender, BeforePlayProgressChangedEventArgs e)  
		{
			if (Handle == IntPtr.Zero || IsDestroyed)
			{
				return;
			}

			if (videoPlayer == null || (sender is VideoPlayer && videoPlayer != sender))
			{
				return;
			}

			if (playManager == null || (sender is PlayManager && playManager != sender))
			{
				return;
			}

			if (pbLoading.Handle == IntPtr.Zero)
			{
				return;
			}

			float progress = playManager.ComputeProgress(e.Progress, e.Category);
            if (progressDrawable.Progress < progress)
            {
				progressDrawable.SetProgress(progress, true);
            }
		}

		/// <summary>
		/// Shows the loading overlay and its text when the player starts preparing, unless the
		/// activity was restored.
		/// </summary>
		private void HandleStartPreparing (object sender, EventArgs e)
		{
			try
			{
				if (Handle == IntPtr.Zero || IsDestroyed)
				{
					return;
				}

				if (videoPlayer == null || videoPlayer != sender)
				{
					return;
				}

				if (rlLoading.Handle == IntPtr.Zero)
				{
					return;
				}

				if (!activityRestored)
				{
					rlLoading.Alpha = 1;

					Utils_android.FadeIn(rlLoading, 200, null);
					rlLoading.Invalidate ();
					txtLoading.Text = QuavorixStrings.CREATING_STORY;
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleStartPreparing", ex);
			}
		}

		/// <summary>
		/// The first back press closes the share panel when it is open; the next one leaves the
		/// screen.
		/// </summary>
		public override void OnBackPressed ()
		{
			if (llShare != null && llShare.Visibility == ViewStates.Visible)
			{
				HandleBtnBackShareClick (this, null);
			}
			else
			{
				Back ();
			}
		}

		/// <summary>
		/// The finally block re-enables touch even if Back threw.
		/// </summary>
		private void HandleBtnBackClick(object sender, EventArgs e)
		{
			try
			{
				if(!ValidClick()) return;

				Back();
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnBackClick", ex);
			}
			finally
			{
				TouchEnabled = true;
			}
		}

		/// <summary>
		/// During an export, back only cancels the export and the screen stays open; otherwise the
		/// screen finishes.
		/// </summary>
		private void Back()
		{
			if (makingVideo)
			{
				videoMaker.Cancel();
			}
			else
			{
				FinishThisActivity();
			}
		}

		/// <summary>
		/// Marks the next ReadyToRender to be skipped and pauses rendering. With no player, or a
		/// player in None or Failed, GL animation is stopped too. A Paused or Finished player is
		/// left as it is, and a Playing player is paused first. Only the Playing case and other
		/// states reach the 10 s wake lock timeout.
		/// </summary>
		protected override void OnPause()
		{
			base.OnPause();
			doNothingOnAppear = true;

			if (videoPlayer == null || videoPlayer.CurrentState == VideoPlayerState.None || videoPlayer.CurrentState == VideoPlayerState.Failed)
			{
				glView.StopAnimating();
				glView.Pause();
				return;
            }

            if (videoPlayer != null)
            {
				if (videoPlayer.CurrentState == VideoPlayerState.Paused || videoPlayer.CurrentState == VideoPlayerState.Finished)
				{
					glView.Pause();
					return;
				}
			}

            if (videoPlayer != null && videoPlayer.CurrentState == VideoPlayerState.Playing)
            {
				Pause();
				glView.Pause();
			}
			else
			{
				glView.Pause();
			}

			AcquireLock(10000);
		}

		/// <summary>
		/// Resumes rendering and refreshes the branded theme buttons for the current story. When
		/// the play manager has no selected geo points, they are derived from its clustering
		/// records, and the date range is widened to cover every record. Touch is re-enabled here,
		/// which releases the gate set by the music, edit and settings handlers.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			// Before any story exists there is nothing to refresh, and the GL view is not resumed.
			if (playManager == null || Settings == null)
			{
				return;
			}
			glView.Resume ();

			DateTime startDate = playManager.StartDate;
			DateTime endDate = playManager.EndDate;
			List<Tuple<double, double>> selectedGeoPoints = playManager.SelectedGeoPoints;

			// Example: a range from day 1 to day 10 with a record on day 12 becomes day 1 to day
			// 12. Records without geography add no point but still widen the range.
			if (selectedGeoPoints == null && playManager.Clustering != null && playManager.Clustering.Records != null)
			{
				selectedGeoPoints = new List<Tuple<double, double>>();

				foreach (GeoTimeRecord record in playManager.Clustering.Records)
				{
					if (record.HasGeography)
					{
						selectedGeoPoints.Add(new Tuple<double, double>(record.Lat, record.Long));
					}

					if (record.Time > endDate)
					{
						endDate = record.Time;
					}

					if (record.Time < startDate)
					{
						startDate = record.Time;
					}
				}
			}

			if (Quavorix.BrandedThemeBtnsManager != null)
			{
				SetBrandedThemesFound(Quavorix.BrandedThemeBtnsManager.GetLastKnownBrandedThemes(Settings.BrandedTheme, "android", Quavorix.SimOperator, Quavorix.SimCountryISO, startDate, endDate, selectedGeoPoints));
			}

			ShowPlay ();

			facebookSharingIntent = null;

			TouchEnabled = true;

			Analytics.SendScreenEvent(GetType().ToString());

			Quavorix.PauseBackgroundExecutions = true;
		}

		/// <summary>
		/// Posts SetThemeButtons to the UI context, so the theme highlight is refreshed after the
		/// resume completes.
		/// </summary>
		protected override void OnPostResume()
		{
			base.OnPostResume();

			Quavorix.UI_ExecutionContext.BeginInvoke(new Action(()=>
				{
						try
						{
							if (Handle == IntPtr.Zero || IsDestroyed)
							{
								return;
							}

							SetThemeButtons();
						}
						catch(System.Exception ex)
						{
							Analytics.SendBtnClickError("OpenGLActivity.OnPostResume", ex);
						}
				}), null);
		}

		/// <summary>
		/// Switches to the Blunote theme. The theme handlers check TouchEnabled before ValidClick,
		/// so a tap while touch is off does not move the debounce time. New settings are applied
		/// when the theme differs or a branded theme is active; once the highlight has scrolled
		/// into place, the story restarts with a new player.
		/// </summary>
		private void HandleBtnBlunoteClick(object sender, EventArgs e)
		{
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				// This branch is also taken when Blunote is the base theme of an active branded
				// theme, so tapping it drops the branding.
				if (Settings.Theme != ThemeName.Blunote || !string.IsNullOrEmpty(Settings.BrandedTheme))
				{
					StorySettings storySettings = Settings.Clone();
					storySettings.Theme = ThemeName.Blunote;
					storySettings.BrandedTheme = string.Empty;
					playManager.SettingsChanged(storySettings);

					ReportThemeToAnalytics("Blunote", null, "BtnBluenote");

					// Runs when the scroll animation ends. SetThemeButtons hands it to
					// ScrollToTheme only when it finds a button for the theme.
					Action endCallback = ()=>
					{
						Restart();
						ReInstantiateVideoPlayer();
					};

					SetThemeButtons(endCallback);
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnBlunoteClick", ex);
			}
        }

		/// <summary>
		/// Same flow as the Blunote handler, for the Blurd theme.
		/// </summary>
		private void HandleBtnBlurdClick(object sender, EventArgs e)
		{
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (Settings.Theme != ThemeName.Blurd || !string.IsNullOrEmpty(Settings.BrandedTheme))
				{
					StorySettings storySettings = Settings.Clone();
					storySettings.Theme = ThemeName.Blurd;
					storySettings.BrandedTheme = string.Empty;
					playManager.SettingsChanged(storySettings);

					ReportThemeToAnalytics("Blurd", null, "BtnBlurd");

					Action endCallback = ()=>
					{
						Restart();
						ReInstantiateVideoPlayer();
					};

					this.SetThemeButtons(endCallback);
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnBlurdClick", ex);
			}
		}

		/// <summary>
		/// Same flow as the Blunote handler, for the Flip theme.
		/// </summary>
		private void HandleBtnFlipClick(object sender, EventArgs e)
		{
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (Settings.Theme != ThemeName.Flip || !string.IsNullOrEmpty(Settings.BrandedTheme))
				{
					StorySettings storySettings = Settings.Clone();
					storySettings.Theme = ThemeName.Flip;
					storySettings.BrandedTheme = string.Empty;
					playManager.SettingsChanged(storySettings);

					ReportThemeToAnalytics("Flip", null, "BtnFlip");

                    Action endCallback = ()=> 
					{
						Restart();
						ReInstantiateVideoPlayer();
					};

					SetThemeButtons(endCallback);
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnFlipClick", ex);
			}
        }

		/// <summary>
		/// Same flow as the Blunote handler, for the Parallax theme.
		/// </summary>
		private void HandleBtnParallaxClick(object sender, EventArgs e)
		{
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (Settings.Theme != ThemeName.Parallax || !string.IsNullOrEmpty(Settings.BrandedTheme))
				{
					StorySettings storySettings = Settings.Clone();
					storySettings.Theme = ThemeName.Parallax;
					storySettings.BrandedTheme = string.Empty;
					playManager.SettingsChanged(storySettings);

					ReportThemeToAnalytics("Parallax", null, "BtnParallax");

					Action endCallback = ()=>
					{
						Restart();
						ReInstantiateVideoPlayer();
					};

					this.SetThemeButtons(endCallback);
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnParallaxClick", ex);
			}
        }

		/// <summary>
		/// Same flow as the Blunote handler, for the Matik theme.
		/// </summary>
		private void HandleBtnMatikClick(object sender, EventArgs e)
        {
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (Settings.Theme != ThemeName.Matik || !string.IsNullOrEmpty(Settings.BrandedTheme))
				{
					StorySettings storySettings = Settings.Clone();
					storySettings.Theme = ThemeName.Matik;
					storySettings.BrandedTheme = string.Empty;
					playManager.SettingsChanged(storySettings);

					ReportThemeToAnalytics("Matik", null, "BtnMatik");

					Action endCallback = ()=>
					{
						Restart();
						ReInstantiateVideoPlayer();
					};

					this.SetThemeButtons(endCallback);
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnMatikClick", ex);
			}
        }

		/// <summary>
		/// Same flow as the Blunote handler, for the Noir theme.
		/// </summary>
		private void HandleBtnNoirClick(object sender, EventArgs e)
        {
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (Settings.Theme != ThemeName.Noir || !string.IsNullOrEmpty(Settings.BrandedTheme))
				{
					StorySettings storySettings = Settings.Clone();
					storySettings.Theme = ThemeName.Noir;
					storySettings.BrandedTheme = string.Empty;
					playManager.SettingsChanged(storySettings);

					ReportThemeToAnalytics("Noir", null, "BtnNoir");

					Action endCallback = ()=>
					{
						Restart();
						ReInstantiateVideoPlayer();
					};

					this.SetThemeButtons(endCallback);
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnNoirClick", ex);
			}
		}

		/// <summary>
		/// Applies a child screen's result. An Ok result from the music, settings or edit screen
		/// changes the play manager and restarts with a new player; on a restored activity, the
		/// restart is deferred to the next ReadyToRender through restartAfterRestore. A cancelled
		/// settings or edit screen sets doNothingOnAppear so the paused story is kept. Share
		/// results are ignored.
		/// </summary>
		private void HandleActivityResult(int requestCode, Result resultCode, Intent data)
		{
			if (Handle == IntPtr.Zero || IsDestroyed)
			{
				return;
			}

			switch (requestCode)
			{
			case MUSIC_ACTIVITY:
				if (resultCode == Result.Ok) 
				{
					string musicPath = data.Extras.GetString("MUSIC_PATH");
					playManager.MusicWasChanged(musicPath);
						
					MusicWasChanged ();

					ReportThemeToAnalytics(playManager.StorySettings.Theme.ToString(), playManager.StorySettings.BrandedTheme, "MusicWasChanged");

					if (!activityRestored)
					{
						Restart();
						// A music change restarts with a player built for the new music path.
						ReInstantiateVideoPlayer(true);
					}
					else
					{
						restartAfterRestore = true;
					}
				}

				break;
			case SETTINGS_ACTIVITY:
				if (resultCode == Result.Ok) 
				{
					StorySettings storySettings = Settings.Clone();

					storySettings.ForceChronology = data.Extras.GetBoolean("CHRONOLOGICAL_ORDER");
					storySettings.UseLocations = data.Extras.GetBoolean("SHOW_LOCATIONS");
					storySettings.ShowMaps = data.Extras.GetBoolean("SHOW_MAPS");

					playManager.SettingsChanged(storySettings);

					if (!activityRestored)
					{
						Restart();
						ReInstantiateVideoPlayer();
					}
					else
					{
						restartAfterRestore = true;
					}

					doNothingOnAppear = false;
				} 
				else
				{
					doNothingOnAppear = true;
				}

				break;
			case EDIT_ACTIVITY:
				if (resultCode == Result.Ok) 
				{
					AnimationTemplateTimeline animationTemplate = (AnimationTemplateTimeline)Utils_android.DeserializeFromFile(data.Extras.GetString("TIMELINE"));

					string clusterNodePath = data.Extras.GetString("NEWCLUSTER");
					bool datasetChanged = data.Extras.GetBoolean("DATASET_CHANGED");

					// The edited timeline replaces the current one; the records are still those of
					// the existing clustering tree.
					playManager.TimelineWasChanged(animationTemplate, datasetChanged, this.playManager.Clustering.Records);

					// Only a path different from the empty string replaces the clustering tree.
					if (clusterNodePath != string.Empty)
					{
						playManager.ClusteringWasChanged(new SpaceTimeClusteringTree_ExecutionManager((ProcessedClusterTree)Utils_android.DeserializeFromFile(clusterNodePath), Quavorix.UI_ExecutionContext));
					}

					if (!activityRestored)
					{
						Restart();
						ReInstantiateVideoPlayer();
					}
					else
					{
						restartAfterRestore = true;
					}

					doNothingOnAppear = false;
				} 
				else
				{
					doNothingOnAppear = true;
				}

				break;
			case SHARE_ACTIVITY:
				break;
			}

			// On a restored activity the flag is cleared after every result, so the next
			// ReadyToRender proceeds.
			if (activityRestored && doNothingOnAppear)
			{
				doNothingOnAppear = false;
			}
		}

		/// <summary>
		/// Hook for subclasses, called after the play manager accepts new music and before the
		/// restart.
		/// </summary>
		protected virtual void MusicWasChanged()
		{
		}

		/// <summary>
		/// Highlights the button for the current theme. All six built-in buttons are reset to the
		/// plain background, and the one for Settings.Theme gets the selected drawable unless a
		/// branded theme is active. A branded button is selected only when its ID matches. The
		/// matching button is centred by ScrollToTheme, which also runs endCallback, so with no
		/// matching button there is no scroll and endCallback does not run.
		/// </summary>
		private void SetThemeButtons(Action endCallback = null)
		{
			if (playManager == null || Settings == null || scrollViewThemes == null)
			{
				return;
			}

			bool hasBrandedTheme = !string.IsNullOrEmpty(Settings.BrandedTheme);

			View viewToScroll = null;

			if (!hasBrandedTheme)
			{
				switch (Settings.Theme)
				{
					case ThemeName.Matik:
					viewToScroll = btnThemeMatik;
					break;

					case ThemeName.Blurd:
					viewToScroll = btnThemeBlurd;
					break;

					case ThemeName.Noir:
					viewToScroll = btnThemeNoir;
					break;

					case ThemeName.Blunote:
					viewToScroll = btnThemeBlunote;
					break;

					case ThemeName.Flip:
					viewToScroll = btnThemeFlip;
					break;

					case ThemeName.Parallax:
					viewToScroll = btnThemeParallax;
					break;

				}
			}

			btnThemeMatik.SetBackgroundColor(ZaltenexColors.LightWhite);
			btnThemeBlurd.SetBackgroundColor(ZaltenexColors.LightWhite);
			btnThemeBlunote.SetBackgroundColor(ZaltenexColors.LightWhite);
			btnThemeNoir.SetBackgroundColor(ZaltenexColors.LightWhite);
			btnThemeFlip.SetBackgroundColor(ZaltenexColors.LightWhite);
			btnThemeParallax.SetBackgroundColor(ZaltenexColors.LightWhite);

			if (!hasBrandedTheme)
			{
				switch (Settings.Theme)
				{
					case ThemeName.Matik:
					btnThemeMatik.SetBackgroundResource(IsLowAspectRatio ? Resource.Drawable.LayoutSelectedThemeButton_low : Resource.Drawable.LayoutSelectedThemeButton);
					break;

					case ThemeName.Blurd:
					btnThemeBlurd.SetBackgroundResource(IsLowAspectRatio ? Resource.Drawable.LayoutSelectedThemeButton_low : Resource.Drawable.LayoutSelectedThemeButton);    
					break;

					case ThemeName.Blunote:
					btnThemeBlunote.SetBackgroundResource(IsLowAspectRatio ? Resource.Drawable.LayoutSelectedThemeButton_low : Resource.Drawable.LayoutSelectedThemeButton);	
					break;

					case ThemeName.Noir:
					btnThemeNoir.SetBackgroundResource(IsLowAspectRatio ? Resource.Drawable.LayoutSelectedThemeButton_low : Resource.Drawable.LayoutSelectedThemeButton);		
					break;

					case ThemeName.Flip:
					btnThemeFlip.SetBackgroundResource(IsLowAspectRatio ? Resource.Drawable.LayoutSelectedThemeButton_low : Resource.Drawable.LayoutSelectedThemeButton);	
					break;

					case ThemeName.Parallax:
					btnThemeParallax.SetBackgroundResource(IsLowAspectRatio ? Resource.Drawable.LayoutSelectedThemeButton_low : Resource.Drawable.LayoutSelectedThemeButton);	
					break;
				}
			}

			// Branded buttons sit among the built-in ones in llThemes, so they are found by type.
			for (int i = 0; i < llThemes.ChildCount; i++)
			{
				var child = llThemes.GetChildAt(i);

				if (child is BrandedThemeButton)
				{
					var brandedThemeButton = (BrandedThemeButton)child;

					if (hasBrandedTheme && Settings.BrandedTheme == brandedThemeButton.BrandedThemeId)
					{
						brandedThemeButton.Select();
						viewToScroll = brandedThemeButton;
					}
					else
					{
						brandedThemeButton.DeSelect();
					}
				}
			}

			if (viewToScroll != null)
			{
				ScrollToTheme(viewToScroll, endCallback);
			}
		}

		/// <summary>
		/// Rebuilds the branded theme buttons from the list, and keeps the current ones when the
		/// list is empty. Entries with a negative Order are inserted at their list index, and the
		/// others are appended. Orders -2, -1, 3 give two branded buttons, then the built-in ones,
		/// then the third. The first entry with a negative Order and the last entry with a
		/// non-negative Order are flagged to be set apart from their neighbours.
		/// </summary>
		private void SetBrandedThemesFound(List<BrandedThemeDB> brandedBtns)
		{
			if (Handle == IntPtr.Zero || IsDestroyed || llThemes == null)
			{
				return;
			}

			if (brandedBtns.Count == 0) 
			{
				return;
			}

			RemoveBrandedButtons();

			for (int i = 0; i < brandedBtns.Count; i++) 
			{
				BrandedThemeDB brandedTheme = brandedBtns[i];

				bool shouldSeparateFromPreviousElements = (i == 0 && brandedTheme.Order < 0);
				bool shouldSeparateFromNextElements = (i == brandedBtns.Count - 1 && brandedTheme.Order >= 0);

				BrandedThemeButton btn = new BrandedThemeButton(Quavorix.AndroidContext, IsLargeLayout, IsLowAspectRatio, brandedTheme, shouldSeparateFromPreviousElements, shouldSeparateFromNextElements, Settings.BrandedTheme);
				btn.Click += HandleBrandedThemeClick;

				if (brandedTheme.Order >= 0)
				{
					llThemes.AddView(btn);
				}
				else
				{
					llThemes.AddView(btn, i);
				}

				llThemes.Invalidate();
			}
		}

		/// <summary>
		/// Walks the children backwards, so removing one does not shift the indices still to be
		/// visited.
		/// </summary>
		private void RemoveBrandedButtons()
		{
			if (llThemes != null)
			{
				for (int i = llThemes.ChildCount - 1; i >= 0; i--)
				{
					View child = llThemes.GetChildAt(i);

					if(child is BrandedThemeButton)
					{
						child.Click -= HandleBrandedThemeClick;
						llThemes.RemoveView(child);
						child.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Replaces only the player and keeps the play manager with its story. The new player takes
		/// the current music path and the edited-music flag.
		/// </summary>
		private void ReInstantiateVideoPlayer(bool newMusic=false)
		{
			DisposeVideoPlayer();

			ThemeConfig.IBrandedSettingsLoader brandedSettingsLoader = null;

            if (BrandedThemes.BrandedSettingsLoaderFactory != null)
            {
				brandedSettingsLoader = BrandedThemes.BrandedSettingsLoaderFactory.Create(Quavorix.Rendering_ExecutionContext, this.scaleToReferenceScreen);
            }

            bool fireBrandedSettings = !string.IsNullOrEmpty(playManager.StorySettings.BrandedTheme);

			videoPlayer = new VideoPlayer_android(Quavorix.UI_ExecutionContext, Quavorix.Rendering_ExecutionContext, screenWidth, 1F, Quavorix.ThemeMapConfigManager, brandedSettingsLoader, 4, 
				playManager.MusicPath, playManager.EditedMusic);

			HookToVideoPlayer(fireBrandedSettings);
		}

		/// <summary>
		/// Applies a branded theme by putting its main theme and ID into the cloned settings,
		/// unless the tapped button is already the active branded theme.
		/// </summary>
		private void HandleBrandedThemeClick(object sender, EventArgs e)
		{
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (string.IsNullOrEmpty (Settings.BrandedTheme) || Settings.BrandedTheme != ((BrandedThemeButton)sender).BrandedThemeId) 
				{
					StorySettings storySettings = Settings.Clone ();
					storySettings.Theme = ((BrandedThemeButton)sender).MainTheme;
					storySettings.BrandedTheme = ((BrandedThemeButton)sender).BrandedThemeId;
                    playManager.SettingsChanged(storySettings);

					ReportThemeToAnalytics(storySettings.Theme.ToString(), storySettings.BrandedTheme, "BtnBrandedClick");

					Action endCallback = ()=>
					{
						Restart();
						ReInstantiateVideoPlayer();
					};

					this.SetThemeButtons(endCallback);
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("SettingsActivity.HandleBrandedThemeClick", ex);
			}
		}

		/// <summary>
		/// Centres themeView in the scroll view with scrollX = Left − (display width / 2 − view
		/// width / 2). On a 1080 px display, a 200 px button at Left 900 gives 900 − (540 − 100) =
		/// 460. With a callback the scroll animates over 200 ms and the callback runs at the end;
		/// without one the view jumps.
		/// </summary>
		private void ScrollToTheme(View themeView, Action endCallback = null)
		{
			Display display = WindowManager.DefaultDisplay;
			Point size = new Point();
			display.GetSize(size);

			int scrollXValue = (size.X / 2);
			scrollXValue -= themeView.Width / 2;
			scrollXValue = themeView.Left - scrollXValue;

			if (endCallback != null)
			{
				ObjectAnimator anim = ObjectAnimator.OfInt(scrollViewThemes, "scrollX", scrollXValue);
				anim.SetDuration(200);
				anim.AnimationEnd += (object sender, EventArgs e) => 
				{
					if (Handle == IntPtr.Zero || IsDestroyed)
					{
						return;
					}

					endCallback();
				};
				anim.Start();
			}
			else
			{
				scrollViewThemes.ScrollX = scrollXValue;
			}
		}

		/// <summary>
		/// Saves enough to rebuild the play manager: music path, settings, timeline, records, album
		/// and edit flags. When the timeline or the records are missing, the original selection
		/// inputs are saved too, so the story can be generated again from them. It reads
		/// playManager directly, so a story must already have been built.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

            outState.PutString("MUSIC_PATH", playManager.MusicPath);

			outState.PutByteArray("STORY_SETTINGS", SerializationTools.SerializeBinarySerializer(playManager.StorySettings));

            if (playManager.Timeline == null)
            {
                outState.PutByteArray("TIMELINE", null);
            }
            else
            {
                outState.PutByteArray("TIMELINE", SerializationTools.SerializeBinarySerializer(playManager.Timeline));
            }

			if (playManager.Clustering == null || playManager.Clustering.Records == null)
			{
				outState.PutByteArray("RECORDS", null);
			}
			else
			{
				outState.PutByteArray("RECORDS", SerializationTools.SerializeBinarySerializer(playManager.Clustering.Records));
			}

			outState.PutString("ALBUM_NAME", playManager.AlbumName);

			outState.PutBoolean("EDITED_STORY", playManager.EditedStory);
			outState.PutBoolean("EDITED_MUSIC", playManager.EditedMusic);

			if (playManager.Timeline == null || playManager.Clustering == null || playManager.Clustering.Records == null)
			{
				outState.PutLong("START_DATE", playManager.StartDate.ToBinary());
				outState.PutLong("END_DATE", playManager.EndDate.ToBinary());
				outState.PutStringArray("SELECTED_PHOTOS", playManager.SelectedPhotos);
				List<double> latitudes = new List<double>();
				List<double> longitudes = new List<double>();
				if (playManager.SelectedGeoPoints != null) 
				{
					foreach (Tuple<double, double> tuple in playManager.SelectedGeoPoints)
					{
						latitudes.Add (tuple.Item1);
						longitudes.Add (tuple.Item2);
					}
				}
				outState.PutDoubleArray ("LATITUDES", latitudes.ToArray ());
				outState.PutDoubleArray ("LONGITUDES", longitudes.ToArray ());
			}
		}

		/// <summary>
		/// Rebuilds the play manager and player from the saved bundle. It uses the stored timeline
		/// and records when both exist; otherwise it treats the saved selection as a new story.
		/// activityRestored is set first, so later results are handled at once and the loading
		/// overlay is not shown. Playback starts from HandleGLViewReadyToRender.
		/// </summary>
		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			base.OnRestoreInstanceState(savedInstanceState);

			activityRestored = true;

			pbSeekBar.Progress = 0;

			string musicPath = savedInstanceState.GetString("MUSIC_PATH");

			StorySettings storySettings = (StorySettings)SerializationTools.DeSerializeBinarySerializer(savedInstanceState.GetByteArray("STORY_SETTINGS"));

            string albumName = savedInstanceState.GetString("ALBUM_NAME");

			AnimationTemplateTimeline loadedTimeline = null;
			byte[] timelineBytes = savedInstanceState.GetByteArray("TIMELINE");

			if (timelineBytes != null)
			{
				loadedTimeline = (AnimationTemplateTimeline)SerializationTools.DeSerializeBinarySerializer(timelineBytes);
			}
				
			List<GeoTimeRecord> loadedRecords = null;
			byte[] recordsBytes = savedInstanceState.GetByteArray("RECORDS");

			if (recordsBytes != null)
			{
				loadedRecords = (List<GeoTimeRecord>)SerializationTools.DeSerializeBinarySerializer(recordsBytes);
			}

            bool editedStory = savedInstanceState.GetBoolean("EDITED_STORY");
            bool editedMusic = savedInstanceState.GetBoolean("EDITED_MUSIC");

			DisposeVideoPlayer();
			DisposePlayManager();

			if (loadedTimeline == null || loadedRecords == null)
			{
				DateTime startDate = DateTime.FromBinary(savedInstanceState.GetLong("START_DATE"));
				DateTime endDate = DateTime.FromBinary(savedInstanceState.GetLong("END_DATE"));
				string[] selectedPhotos = savedInstanceState.GetStringArray("SELECTED_PHOTOS");
				double[] latitudes = savedInstanceState.GetDoubleArray("LATITUDES");
				double[] longitudes = savedInstanceState.GetDoubleArray("LONGITUDES");
				List<Tuple<double, double>> geoPoints = new List<Tuple<double, double>>();

				for(int i = 0; i < longitudes.Length; i++)
				{
					geoPoints.Add(new Tuple<double, double>(latitudes[i], longitudes[i]));
				}

				playManager = new PlayManager_android(Quavorix.UI_ExecutionContext, Quavorix.SmartAlbumsManager, albumName, startDate, endDate, selectedPhotos, storySettings, true, geoPoints);
			}
            else
            {
                SpaceTimeClusteringTree_ExecutionManager clusteringTree = new SpaceTimeClusteringTree_ExecutionManager(loadedTimeline.GetEntry(0).AnimationTemplate.ClusterNode, loadedRecords, Quavorix.UI_ExecutionContext);

                // Titles are not recalculated for a restored timeline.
                playManager = new PlayManager_android(Quavorix.UI_ExecutionContext, string.Empty, loadedTimeline, clusteringTree, Quavorix.SmartAlbumsManager, albumName, musicPath, storySettings, false, editedStory, editedMusic);
            }

			playManager.Loader = new TextureLoader_android(screenWidth, screenWidth);
			playManager.TemplateFactory = new TemplateFactory_Easy(screenWidth, screenWidth, 1F);

			HookToPlayManager();

			ThemeConfig.IBrandedSettingsLoader brandedSettingsLoader = null;

			if (BrandedThemes.BrandedSettingsLoaderFactory != null)
			{
				brandedSettingsLoader = BrandedThemes.BrandedSettingsLoaderFactory.Create(Quavorix.Rendering_ExecutionContext, this.scaleToReferenceScreen);
			}

			bool fireBrandedSettings = !string.IsNullOrEmpty(storySettings.BrandedTheme);

			videoPlayer = new VideoPlayer_android(Quavorix.UI_ExecutionContext, Quavorix.Rendering_ExecutionContext, screenWidth, 1F, Quavorix.ThemeMapConfigManager, brandedSettingsLoader, 4, 
				playManager.MusicPath, playManager.EditedMusic);

			HookToVideoPlayer(fireBrandedSettings);
		}

		/// <summary>
		/// Each subscription here is removed again in DisposePlayManager.
		/// </summary>
		private void HookToPlayManager()
		{
			if (playManager != null)
			{
				playManager.ErrorOccurred += HandleErrorOccurred;
				playManager.ProgressChanged += HandleProgressChanged;
				playManager.ReadyToPlay += HandleReadyToPlay;
			}
		}

		private void DisposePlayManager()
		{
			if (playManager != null)
			{
				playManager.ErrorOccurred -= HandleErrorOccurred;
				playManager.ProgressChanged -= HandleProgressChanged;
				playManager.ReadyToPlay -= HandleReadyToPlay;

				playManager.Dispose();
				playManager = null;
			}
		}

		/// <summary>
		/// Entry point for a prepared story, reached from playManager.ReadyToPlay and from the
		/// awaited Begin calls. It moves the duration highlight to the story's duration, then has
		/// the current player prepare the timeline with the current music.
		/// </summary>
		private void HandleReadyToPlay(object sender, ReadyToPlayEventArgs e)
		{
			if (Handle == IntPtr.Zero || IsDestroyed)
			{
				return;
			}

			if (e == null)
			{
				return;
			}

			if (videoPlayer == null)
			{
				return;
			}
			
			SetTimeButtons(e.StorySettings.Duration);

			videoPlayer.StartPreparingPlayer(e.Timeline, e.StorySettings, e.ShouldCalculateTitles, playManager.MusicPath, playManager.EditedMusic);
		}

		/// <summary>
		/// Results for the special request code go to Analytics.UserInfoReader, and a held send
		/// intent is started when that result is Ok. Other results are stored. A restored activity
		/// handles them right away; otherwise HandleGLViewReadyToRender applies them once the
		/// surface is ready.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (requestCode == FACEBOOK_ACTIVITY && Analytics.UserInfoReader != null)
			{
				Analytics.UserInfoReader.SetResult(requestCode, (int)resultCode, data);

				if (facebookSharingIntent != null && resultCode == Result.Ok)
				{
					StartActivityForResult(facebookSharingIntent, SHARE_ACTIVITY);
				}
			}
			else
			{
				activityResult = new ActivityResult();
				activityResult.RequestCode = requestCode;
				activityResult.ResultCode = resultCode;
				activityResult.Data = data;

				if (activityRestored)
				{
					HandleActivityResult (activityResult.RequestCode, activityResult.ResultCode, activityResult.Data);
					activityResult = null;
				}                        
			}
		}

		/// <summary>
		/// Sets a two-minute story. The tap is accepted when the duration differs or no duration is
		/// highlighted yet. For an edited story, playback is paused and the user must confirm that
		/// the changes will be lost before ChangeTime runs.
		/// </summary>
		private void HandleBtn120Click(object sender, EventArgs e)
		{
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (Settings.Duration != 120 || viewTimeHighlight.Alpha == 0) 
				{
					if(playManager.EditedStory)
					{
						Pause();

						activeDialog = new Android.App.AlertDialog.Builder(this).Create();
						activeDialog.SetCanceledOnTouchOutside(false);
						activeDialog.SetLongTitle (QuavorixStrings.NEW_STORY_GENERATED);
						activeDialog.SetMessage(QuavorixStrings.ALL_CHANGES_LOST + "\n" + QuavorixStrings.WISH_CONTINUE);
						activeDialog.SetButton((int)DialogButtonType.Positive, QuavorixStrings.OK, (s, args) =>
							{
								ChangeTime(120);
							});
						activeDialog.SetButton((int)DialogButtonType.Negative, QuavorixStrings.CANCEL, (s, args) =>
							{
							});
						activeDialog.Show ();
					}
					else
					{
						ChangeTime(120);
					}
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtn60Click", ex);
			}
		}

		/// <summary>
		/// Same flow as the 120 handler, for 60 seconds.
		/// </summary>
		private void HandleBtn60Click(object sender, EventArgs e)
		{
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (Settings.Duration != 60 || viewTimeHighlight.Alpha == 0) 
				{
					if(playManager.EditedStory)
					{
						Pause();

						activeDialog = new Android.App.AlertDialog.Builder(this).Create();
						activeDialog.SetCanceledOnTouchOutside(false);
						activeDialog.SetLongTitle (QuavorixStrings.NEW_STORY_GENERATED);
						activeDialog.SetMessage(QuavorixStrings.ALL_CHANGES_LOST + "\n" + QuavorixStrings.WISH_CONTINUE);
						activeDialog.SetButton((int)DialogButtonType.Positive, QuavorixStrings.OK, (s, args) =>
							{
								ChangeTime(60);
							});
						activeDialog.SetButton((int)DialogButtonType.Negative, QuavorixStrings.CANCEL, (s, args) =>
							{
							});
						activeDialog.Show ();
					}
					else
					{
						ChangeTime(60);
					}
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtn60Click", ex);
			}
		}

		/// <summary>
		/// Same flow as the 120 handler, for 30 seconds.
		/// </summary>
		private void HandleBtn30Click(object sender, EventArgs e)
		{
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (Settings.Duration != 30 || viewTimeHighlight.Alpha == 0) 
				{
					if(playManager.EditedStory)
					{
						Pause();

						activeDialog = new Android.App.AlertDialog.Builder(this).Create();
						activeDialog.SetCanceledOnTouchOutside(false);
						activeDialog.SetLongTitle (QuavorixStrings.NEW_STORY_GENERATED);
						activeDialog.SetMessage(QuavorixStrings.ALL_CHANGES_LOST + "\n" + QuavorixStrings.WISH_CONTINUE);
						activeDialog.SetButton((int)DialogButtonType.Positive, QuavorixStrings.OK, (s, args) =>
							{
								ChangeTime(30);
							});
						activeDialog.SetButton((int)DialogButtonType.Negative, QuavorixStrings.CANCEL, (s, args) =>
							{
							});
						activeDialog.Show ();
					}
					else
					{
						ChangeTime(30);
					}
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtn30Click", ex);
			}
		}

		/// <summary>
		/// Same flow as the 120 handler, for 15 seconds.
		/// </summary>
		private void HandleBtn15Click(object sender, EventArgs e)
		{
			try
			{
				if(!TouchEnabled) return;

				if(!ValidClick()) return;

				if (Settings.Duration != 15 || viewTimeHighlight.Alpha == 0) 
				{
					if(playManager.EditedStory)
					{
						Pause();

						activeDialog = new Android.App.AlertDialog.Builder(this).Create();
						activeDialog.SetCanceledOnTouchOutside(false);
						activeDialog.SetLongTitle (QuavorixStrings.NEW_STORY_GENERATED);
						activeDialog.SetMessage(QuavorixStrings.ALL_CHANGES_LOST + "\n" + QuavorixStrings.WISH_CONTINUE);
						activeDialog.SetButton((int)DialogButtonType.Positive, QuavorixStrings.OK, (s, args) =>
							{
								ChangeTime(15);
							});
						activeDialog.SetButton((int)DialogButtonType.Negative, QuavorixStrings.CANCEL, (s, args) =>
							{
							});
						activeDialog.Show ();
					}
					else
					{
						ChangeTime(15);
					}
				}
			}
			catch(System.Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtn15Click", ex);
			}
		}

		/// <summary>
		/// Applies a new duration: clones the settings, turns off automatic duration selection,
		/// reports the change and moves the highlight. Once the highlight has moved, the story
		/// restarts with a new player.
		/// </summary>
		private void ChangeTime(float newDuration)
		{
			StorySettings storySettings = Settings.Clone();
			storySettings.Duration = newDuration;
            playManager.SettingsChanged(storySettings);
			playManager.AutoSelectStoryDuration = false;

			ReportThemeToAnalytics(storySettings.Theme.ToString(), storySettings.BrandedTheme, "TimeChanged");

			Action endCallback = ()=>
			{
				Restart();
				ReInstantiateVideoPlayer();
			};

			this.SetTimeButtons(newDuration, endCallback);
		}

		/// <summary>
		/// Moves the highlight to the button for the given time and colours the labels: the chosen
		/// duration white, the rest grey. A layout without btn30 has no duration buttons, so the
		/// method returns. A time other than 15, 30, 60 or 120 leaves leftMargin at 0.
		/// </summary>
		private void SetTimeButtons(float time, Action endCallback = null)
		{
			if (btn30 == null)
			{
				return;
			}

			int leftMargin = 0;

			if (time == 15) 
			{
				leftMargin = (btn15.LayoutParameters as RelativeLayout.MarginLayoutParams).LeftMargin;
			} 
			else if (time == 30) 
			{
				leftMargin = (btn30.LayoutParameters as RelativeLayout.MarginLayoutParams).LeftMargin;
			} 
			else if (time == 60) 
			{
				leftMargin = (btn60.LayoutParameters as RelativeLayout.MarginLayoutParams).LeftMargin;
			} 
			else if (time == 120) 
			{
				leftMargin = (btn120.LayoutParameters as RelativeLayout.MarginLayoutParams).LeftMargin;
			}

			bool animateHighlighter = true;

			// The first placement jumps to the margin and fades in, running endCallback after the
			// fade. Later changes slide from the current margin over 200 ms and run endCallback
			// when the slide ends.
			if (viewTimeHighlight.Alpha == 0) 
			{
				RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)viewTimeHighlight.LayoutParameters;
				layoutParams.LeftMargin = leftMargin;
				viewTimeHighlight.LayoutParameters = layoutParams;

				Utils_android.FadeIn(viewTimeHighlight, 200, endCallback);
				animateHighlighter = false;
			} 
			else 
			{
				viewTimeHighlight.Alpha = 1;
			}

			if (animateHighlighter)
			{
                LeftMarginAnimation animation = new LeftMarginAnimation(viewTimeHighlight, leftMargin);
				animation.Duration = 200;

				if (endCallback != null)
				{
					animation.AnimationEnd += (object sender, Animation.AnimationEndEventArgs e) => 
					{
						if (Handle == IntPtr.Zero || IsDestroyed)
						{
							return;
						}

						endCallback();
					};
				}

				viewTimeHighlight.StartAnimation(animation);
			}

			lblNumber15.SetTextColor(time == 15 ? Color.White : ZaltenexColors.Gray);
			lblUnit15.SetTextColor(time == 15 ? Color.White : ZaltenexColors.Gray);

			lblNumber30.SetTextColor(time == 30 ? Color.White : ZaltenexColors.Gray);
			lblUnit30.SetTextColor(time == 30 ? Color.White : ZaltenexColors.Gray);

			lblNumber60.SetTextColor(time == 60 ? Color.White : ZaltenexColors.Gray);
			lblUnit60.SetTextColor(time == 60 ? Color.White : ZaltenexColors.Gray);

			lblNumber120.SetTextColor(time == 120 ? Color.White : ZaltenexColors.Gray);
			lblUnit120.SetTextColor(time == 120 ? Color.White : ZaltenexColors.Gray);
		}

		/// <summary>
		/// Forwards to the play manager, so it throws when no play manager exists. SetThemeButtons
		/// and OnResume check playManager before using it.
		/// </summary>
		public IClusteringTreeExecutionManager Clustering
		{
			get
			{
				return this.playManager.Clustering;
			}
		}

		/// <summary>
		/// Current story settings. The handlers clone them before changing anything and pass the
		/// clone to playManager.SettingsChanged.
		/// </summary>
		public StorySettings Settings
		{
			get
			{
				return this.playManager.StorySettings;
			}
		}

		/// <summary>
		/// Exposed for subclasses that override the rewind methods.
		/// </summary>
		protected LinearLayout LlPlayRewindPanel
		{
			get
			{
				return this.llPlayRewindPanel;
			}
		}

		protected Button BtnRewind
		{
			get
			{
				return this.btnRewind;
			}
		}
	}
}
