/*
 * Shows an HTML page from the app's bundled Html asset folder in a full-screen WebView, with the
 * page chosen by the "url" intent extra. The back button and the hardware back key both close the
 * activity through one handler, guarded by a static flag so only the first tap takes effect.
 * OnDestroy releases the layout's drawables, the button handler and the views.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using System;
using System.Threading;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Stats;
using Zaltenex.QuavorixSDK_UI.Droid;

namespace BelreRo
{
	[Activity(Label = "ShowTextActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@android:style/Theme.NoTitleBar")]
	public class ShowTextActivity : QuavorixActivity
    {
		/// <summary>
		/// Static, so it counts live instances across the whole process: raised in OnCreate and
		/// lowered in OnDestroy.
		/// </summary>
		static int countInstances = 0;

        /// <summary>
        /// Static gate shared by every instance: cleared by the first back action so repeated taps
        /// skip Finish, and set again on create, on resume or when closing throws.
        /// </summary>
        public static bool TouchEnabled { get; set; }

		private WebView wvControl;
		private Button btnBack;

        protected override void OnCreate(Bundle bundle)
		{
			try
			{
				base.OnCreate(bundle);

				OverridePendingTransition(Resource.Animation.SlideFromRight, Resource.Animation.SlideToPartialLeft);
				ShowTextActivity.TouchEnabled = true;

				countInstances++;
                
				SetContentView(Resource.Layout.ShowTextLayout);

				btnBack = FindViewById<Button>(Resource.Id.btnBack);
				btnBack.Click += HandleBtnBackClick;

				wvControl = FindViewById<WebView>(Resource.Id.wvControl);
				wvControl.Settings.LoadWithOverviewMode = true;
				wvControl.Settings.UseWideViewPort = true;
				var url = Intent.Extras.GetString("url");
				wvControl.SetWebChromeClient(new FBWebChromeClient(this));
                wvControl.LoadUrl("file:///android_asset/Html/" + url);
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("ShowTextActivity.OnCreate", ex);
				// After reporting, the exception is rethrown, so creation still fails.
				Thread.Sleep(2000);
				throw;
			}
		}

        protected override void OnResume()
        {
            base.OnResume();
            TouchEnabled = true;
            Analytics.SendScreenEvent(this.GetType().ToString());
        }

        void HandleBtnBackClick(object sender, EventArgs e)
		{
			try
			{
				if (!ShowTextActivity.TouchEnabled)
				{
					return;
				}

				ShowTextActivity.TouchEnabled = false;

				this.Finish();
				OverridePendingTransition(Resource.Animation.SlideFromPartialLeft, Resource.Animation.SlideToRight);
			}
			catch (Exception ex)
			{
				Analytics.SendBtnClickError("HandleBtnBackClick", ex);
				ShowTextActivity.TouchEnabled = true;
			}
		}

		public override void OnBackPressed()
		{
			// Hardware back uses the same guarded handler and never calls the base implementation.
			HandleBtnBackClick(this, null);
		}

		protected override void OnDestroy()
		{
			using (LinearLayout view = FindViewById<LinearLayout>(Resource.Id.showTextLayout))
			{
				Quavorix.UnbindDrawables(view);
			}

			// Null checks cover fields left unassigned if OnCreate threw before setting them.
			if (btnBack != null)
			{
				btnBack.Click -= HandleBtnBackClick;
				btnBack.Dispose();
			}

			if (wvControl != null)
			{
				wvControl.Dispose();
			}

			countInstances--;

			base.OnDestroy();
		}
	}
}
