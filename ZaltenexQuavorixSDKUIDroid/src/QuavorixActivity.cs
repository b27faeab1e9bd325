using System;
using Android.Content;
using Android.OS;
using Android.Content.Res;
using Android.App;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Android.Text.Style;
using Android.Text;
using System.Collections.Generic;
using Android.Content.PM;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Stats;
using CommonResources;

namespace Zaltenex.QuavorixSDK_UI.Droid{
	/// <summary>
	/// Base for all screens. It works out the screen-size class and tracks app
	/// foreground/background across activities through the static sessionDepth.
	/// </summary>
	public abstract class QuavorixActivity : Activity
	{
		/// <summary>
		/// This counts screens that are currently resumed and not yet stopped. 0 means the app is
		/// in the background.
		/// </summary>
		static int sessionDepth = 0;
		// True while this screen is counted in sessionDepth: from its first resume to its stop.
		bool inSession;
		ScreenLayout layout;
		float aspectRatio;
		bool isLargeLayout;
		protected Typeface tfRobotoMedium;
		// Read by the free-space check; a test raises it above the real free space.
		internal static long SPACE_REQUIRED_IN_MB = 3L;

		protected AlertDialog activeDialog;

		string lastPushReceived = string.Empty;

        protected QuavorixActivity()
		{
		}
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			layout = Resources.Configuration.ScreenLayout & Android.Content.Res.ScreenLayout.SizeMask;
			aspectRatio = (float)Resources.Configuration.ScreenHeightDp / (float)Resources.Configuration.ScreenWidthDp;
			// The Layout property returns the same value as the layout field, so this is a test
			// for large or xlarge.
			isLargeLayout = Layout == Android.Content.Res.ScreenLayout.SizeLarge || layout == Android.Content.Res.ScreenLayout.SizeXlarge;
			tfRobotoMedium = Typeface.CreateFromAsset (Quavorix.AndroidContext.Assets, "Fonts/Roboto-Medium.ttf");
		}
        public override View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
			if (parent != null) {
				// The handler detaches itself on the first attach, so no subscription is left
				// behind.
				parent.ViewAttachedToWindow += OnViewAttachedToWindowHandle;
			}
            return base.OnCreateView(parent, name, context, attrs);
        }
		void OnViewAttachedToWindowHandle(object sender, View.ViewAttachedToWindowEventArgs e)
		{
			if (sender is View)
			{
				var v = sender as View;
				v.ViewAttachedToWindow -= OnViewAttachedToWindowHandle;
			}
		}
		protected void ShowMsgPopup (string title, string message, Action okCallback = null)
		{
			activeDialog = new AlertDialog.Builder (this).Create ();
			activeDialog.SetCanceledOnTouchOutside (false);
			Utils_android.SetLongTitle (activeDialog, title);
			activeDialog.SetMessage (message);
			// okCallback runs once: from the OK button, which clears it for the dismissal that
			// follows, or from the dismissal when the popup is closed another way.
			activeDialog.SetButton ((int)DialogButtonType.Positive, QuavorixStrings.OK, (object s, DialogClickEventArgs args) =>
			{
				if (okCallback != null)
					okCallback ();
				okCallback = null;
			});
			activeDialog.DismissEvent += (object s, EventArgs ea) =>
			{
				if (okCallback != null)
					okCallback ();
			};

			activeDialog.Show ();
		}

		protected override void OnPause ()
		{
			IsVisible = false;

			GC.Collect ();

			base.OnPause ();
		}
		protected override void OnResume ()
		{
			IsVisible = true;

			base.OnResume ();

			var bundle = this.Intent.Extras;
			if (bundle != null) {
				var parsePayload = bundle.GetString("com.parse.Data");
				// The same push payload stays in the intent across resumes, so it is only reported
				// when it differs from the last one sent. The second argument is false only for
				// the first push this screen sees.
				if (parsePayload != null && lastPushReceived != parsePayload) {
					if (Analytics.PushFeedback != null) {
						Analytics.PushFeedback.SendPushFeedback(parsePayload, lastPushReceived != string.Empty);
						lastPushReceived = parsePayload;
					}
				}
			}

			// This only fires on the transition from no visible screen to one. When moving between
			// activities, B resumes before A stops, so the count never drops to 0 and no
			// background/foreground pair is sent. A resume after a pause without a stop (a screen
			// partly covering this one) does not count this screen again.
			if (sessionDepth == 0) {
				OnForeground ();
			}

			if (!inSession)
				sessionDepth++;
			inSession = true;

			Quavorix.PauseBackgroundExecutions = false;
		}
		protected override void OnStop ()
		{
			IsVisible = false;

			base.OnStop ();

			// Only a screen counted by OnResume is taken off; the count is also clamped at 0.
			if (inSession && sessionDepth > 0)
				sessionDepth--;
			inSession = false;
			if (sessionDepth == 0) {
				OnBackground ();
			}
		}
		protected override void OnDestroy ()
		{
			if (activeDialog != null) {
				if (activeDialog.IsShowing) {
					activeDialog.Dismiss ();
				}
				activeDialog.Dispose ();
			}
				
			base.OnDestroy ();
		}

		protected virtual void OnBackground()
		{
			Analytics.Send ("App", "Background");

			Quavorix.OnBackground (this);
		}
		protected virtual void OnForeground()
		{
			Analytics.Send ("App", "Foreground");

			Quavorix.OnForeground (this);
		}

		protected bool NotifyUser_EnoughSpaceInCacheFolder(string category)
		{
			// Check if there is enough space
			float cacheFolderFreeMB = Utils_android.GetFreeMB (Utils_android.GetCachePath ());
			// Needs at least 3 MB free in the cache folder. When there is less, the user sees a
			// popup, the event is logged, and the method returns false.
			if (cacheFolderFreeMB < SPACE_REQUIRED_IN_MB)
			{
				var msg = string.Format (QuavorixStrings.REQUIRES_AT_LEAST_MB, 
					SPACE_REQUIRED_IN_MB.ToString (),
					cacheFolderFreeMB.ToString ("0.0"));
				
				Dictionary<string, string> eventInfo = new Dictionary<string, string> ();
				eventInfo.Add ("Free disk", cacheFolderFreeMB.ToString ("0.0"));
				Analytics.Send (category, "Insufficient disk space", eventInfo);
				ShowMsgPopup (QuavorixStrings.NO_DISK_SPACE, msg);

				return false;
			}

			return true;
		}

		public ScreenLayout Layout {
			get {
				return layout;
			}
		}
		public bool IsLargeLayout {
			get {
				return isLargeLayout;
			}
		}
		public bool IsLowAspectRatio {
			get {
				// Taller-than-wide ratios below 1.5 are treated as low. For example, 1280x800 dp
				// gives 1.6, which is not low, while 1024x768 gives 1.33, which is low.
				return aspectRatio < 1.5f;
			}
		}
		public int SessionDepth
		{
			get
			{
				return sessionDepth;
			}
		}

		public bool IsVisible { get; private set;}
	}
}
