/*
 * Runs the settings screen: its buttons open bundled help pages in ShowTextActivity, start an
 * email chooser with version details filled in, or close the screen with a slide animation. Every
 * handler shares one static TouchEnabled flag. A handler returns at once when the flag is false,
 * clears it before acting so a second tap is ignored, and sets it back on an exception. OnResume
 * sets it true again when the user returns to this screen. OnDestroy unhooks the handlers and
 * disposes the views it found in OnCreate.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Zaltenex.QuavorixSDK_UI.Droid;
using Zaltenex.QuavorixSDK.Stats;
using Zaltenex.QuavorixSDK.Sys;
using Zaltenex.QuavorixSDK;
using System.Threading;
using Android.Net;
using Android.Content;
using Zaltenex.Core;

namespace BelreRo
{

	[Activity (Label = "AppSettingsActivity", Theme="@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class AppSettingsActivity : QuavorixActivity
	{
		Button btnBack;
		Button btnTerms;
		Button btnLibraries;
		Button btnMaps;
		Button btnFAQ;
		Button btnEmail;
		TextView tvVersion;
		CheckBox cbFacebook;

		/// <summary>
		/// Incremented in OnCreate and decremented in OnDestroy, so it tracks how many instances of
		/// this activity exist.
		/// </summary>
		static int countInstances = 0;

		/// <summary>
		/// Static, so the gate is shared by every instance of this activity, not held per screen.
		/// </summary>
		public static bool TouchEnabled { get; set; }

		protected override void OnCreate (Bundle bundle)
		{
			try 
			{
				base.OnCreate (bundle);

				OverridePendingTransition (Resource.Animation.SlideFromRight, Resource.Animation.SlideToPartialLeft);
				
				// Set to true so a new screen accepts taps even if an earlier instance left the
				// flag false.
				TouchEnabled = true;

				countInstances ++;

				// Create your application here
				SetContentView (Resource.Layout.AppSettingsLayout);
				btnBack = FindViewById<Button> (Resource.Id.btnBack);
				btnBack.Click += HandleBtnBackClick;
				btnTerms = FindViewById<Button> (Resource.Id.btnTerms);
				btnTerms.Click += HandleBtnTermsClick;
				btnLibraries = FindViewById<Button> (Resource.Id.btnLibraries);
				btnLibraries.Click += HandleBtnLibrariesClick;
				btnMaps = FindViewById<Button> (Resource.Id.btnMaps);
				btnMaps.Click += HandleBtnMapsClick;
				btnFAQ = FindViewById<Button> (Resource.Id.btnFAQ);
				btnFAQ.Click += HandleBtnFAQClick;
				btnEmail = FindViewById<Button> (Resource.Id.btnEmail);
				btnEmail.Click += HandleBtnEmailClick;
				tvVersion = FindViewById<TextView> (Resource.Id.tvVersion);
				tvVersion.Text = "Quavorix " +SystemInfo_Droid.GetShortVersion();
			} 
			catch (Exception ex) 
			{
				Analytics.SendBtnClickError ("AppSettingsActivity.OnCreate", ex);
				// Waits two seconds after reporting, then rethrows so creating the activity still
				// fails with the original exception.
				Thread.Sleep (2000);
				throw;
			}
		}

		void HandleBtnEmailClick(object sender, EventArgs e)
		{
			try {
				if (TouchEnabled == false)
					return;
				
				TouchEnabled = false;
				
				var uri = Android.Net.Uri.FromParts ("mailto", "hello@mail.example", null);
				var emailIntent = new Intent (Intent.ActionSendto, uri);
				// The message body starts with two blank lines followed by the version summary.
				emailIntent.PutExtra (Intent.ExtraText, "\n\n" + SystemInfo_Droid.GetVersionSummary ());
				StartActivity (Intent.CreateChooser (emailIntent, CommonResources.QuavorixStrings.SEND_EMAIL));
			}
			catch(Exception) {
				// Turns taps back on so a failed launch does not leave every button dead.
				TouchEnabled = true;
			}
		}

		void HandleBtnFAQClick(object sender, EventArgs e)
		{
			try 
			{
				if (TouchEnabled == false)
					return;
				
				TouchEnabled = false;

				var intent = new Intent (Quavorix.AndroidContext, typeof(ShowTextActivity));
				// The "url" extra holds a relative page path; the Maps, Libraries and Terms
				// handlers differ only in this value.
				intent.PutExtra ("url", "Faq/faq.html");
				StartActivity (intent);
			}
			catch(Exception) {
				TouchEnabled = true;
			}
		}

		void HandleBtnMapsClick(object sender, EventArgs e)
		{
			try {
				if (TouchEnabled == false)
					return;
				
				TouchEnabled = false;
				var intent = new Intent (Quavorix.AndroidContext, typeof(ShowTextActivity));
				intent.PutExtra ("url", "Maps/maps.html");
				StartActivity (intent);
			}
			catch(Exception) {
				TouchEnabled = true;
			}
		}

		void HandleBtnLibrariesClick(object sender, EventArgs e)
		{
			try {
				if (TouchEnabled == false)
					return;
				
				TouchEnabled = false;
				var intent = new Intent (Quavorix.AndroidContext, typeof(ShowTextActivity));
				intent.PutExtra ("url", "Libraries/Libraries.html");
				StartActivity (intent);
			}
			catch(Exception) {
				TouchEnabled = true;
			}
		}

		void HandleBtnTermsClick(object sender, EventArgs e)
		{
			try 
			{
				if (TouchEnabled == false)
					return;
				
				TouchEnabled = false;

				var intent = new Intent (Quavorix.AndroidContext, typeof(ShowTextActivity));
				intent.PutExtra ("url", "Terms/Terms.html");
				StartActivity (intent);
			}
			catch(Exception) {
				TouchEnabled = true;
			}
		}	

		public override void OnBackPressed ()
		{
			// The hardware back key goes through the same handler, so it obeys the TouchEnabled
			// gate and plays the same exit animation.
			HandleBtnBackClick (this, null);
		}

		void HandleBtnBackClick(object sender, EventArgs e)
		{
			try 
			{
				if (TouchEnabled == false)
					return;
				
				TouchEnabled = false;
				Finish ();
				// Called after Finish so the closing slide replaces the default transition.
				OverridePendingTransition (Resource.Animation.SlideFromPartialLeft, Resource.Animation.SlideToRight);

			}
			catch(Exception) {
				TouchEnabled = true;
			}
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			// Handlers that opened another screen left the flag false, so coming back must turn
			// taps on again.
			TouchEnabled = true;

			Analytics.SendScreenEvent (this.GetType ().ToString ());

		}

		protected override void OnDestroy ()
		{
			// The using block disposes only the managed wrapper of the root layout after its
			// drawables are unbound.
			using (var layout = FindViewById<LinearLayout> (Resource.Id.appSettingsLayout)) 
			{
				Quavorix.UnbindDrawables (layout);
			}

			// Dispose of the Java side bits
			if (btnBack != null) 
			{
				// Unhooked before Dispose; the null checks cover an OnCreate that failed before
				// reaching this view.
				btnBack.Click -= HandleBtnBackClick;
				btnBack.Dispose ();
			}

			if (btnTerms != null) 
			{
				btnTerms.Click -= HandleBtnTermsClick;
				btnTerms.Dispose ();
			}

			if (btnLibraries != null) 
			{
				btnLibraries.Click -= HandleBtnLibrariesClick;
				btnLibraries.Dispose ();
			}

			if (btnMaps != null) 
			{
				btnMaps.Click -= HandleBtnMapsClick;
				btnMaps.Dispose ();
			}

			if (btnFAQ != null) 
			{
				btnFAQ.Click -= HandleBtnFAQClick;
				btnFAQ.Dispose ();
			}

			if (btnEmail != null) 
			{
				btnEmail.Click -= HandleBtnEmailClick;
				btnEmail.Dispose ();
			}

			if (tvVersion != null) 
			{
				tvVersion.Dispose ();
			}

			countInstances--;
			base.OnDestroy ();
		}

	}

}
