/*
 * An activity that shows the OpenGL layout in portrait with no title bar and hardware acceleration
 * turned off. It raises the static Finished event after each call to Finish.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
	[Activity (Label = "BasicOpenGlActivity", Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait, HardwareAccelerated = false)]			
	public class BasicOpenGlActivity : OpenGlActivity
	{
		/// <summary>
		/// This event is static, so subscribers stay referenced across every instance until they
		/// unsubscribe.
		/// </summary>
		public static event EventHandler<EventArgs> Finished;

        protected override int GetContentViewId ()
        {
            return Resource.Layout.BasicOpenGlLayout;
        }

		public override void Finish ()
		{
			base.Finish();
			OnFinished();
		}

		public void OnFinished()
		{
			// The handler is copied first so an unsubscribe between the check and the call cannot
			// null it; handlers receive null instead of EventArgs.
			EventHandler<EventArgs> handler = Finished;
			if (handler != null)
				handler (this, null);
		}
	}
}
