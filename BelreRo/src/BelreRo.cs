/*
 * Sets up process-wide services when the Android application starts. It first initializes Xamarin
 * Insights, then registers four analytics trackers in Analytics.Trackers and links AppsFlyer
 * conversion callbacks to the Mixpanel instance. Next it sets the Quavorix SDK globals and calls
 * Quavorix.Init with the music catalogue from MusicMetaInfo. A failure to register for push is
 * held back and reported only after Init has run, and the cluster manager is started last.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Content;

using Zaltenex.Data;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.Stats;
using Zaltenex.QuavorixSDK.Sys;
using Zaltenex.QuavorixSDK.BrandedThemes;
using Zaltenex.QuavorixSDK.Extensions.Stats;
using Zaltenex.QuavorixSDK.Extensions;

using BelreRo;
using Com.Appsflyer;

namespace BelreRo
{
    [Android.App.Application(Debuggable = false)]
    public class BelreRo : Android.App.Application
    {
        const string FacebookAppId = "YOUR_FACEBOOK_APP_ID";

        AppsFlyerConversionListener appsFlyerConversionListener;

        /// <summary>
        /// Xamarin.Android calls this JNI constructor when the Java side creates the application
        /// object.
        /// </summary>
        public BelreRo(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Test mode sends Insights data under the debug-mode key instead of the release API
            // key.
            if (AppConfig.AppInTestMode)
            {
                Xamarin.Insights.Initialize(Xamarin.Insights.DebugModeKey, Android.App.Application.Context, false);
            }
            else
            {
                Xamarin.Insights.Initialize (XamarinInsights.ApiKey, Android.App.Application.Context, false);
            }

            SystemInfo_Droid.Init (this);

            #region Google Analytics

            // False is passed to GoogleAnalyticsTracker as its trackAdvertisingId argument.
            bool trackAdvertisingId = false;
            Analytics.Trackers.Add (new GoogleAnalyticsTracker(Resource.Xml.analytics, trackAdvertisingId, Android.App.Application.Context));  

            #endregion

            #region Insights

            Analytics.Trackers.Add (new InsightsTracker());

            #endregion

            #region AppsFlyersTracker

            Analytics.Trackers.Add (new AppsFlyersTracker(Android.App.Application.Context));

            #endregion

            #region Mixpanel

            // The tracker must exist before the listener, because the listener is given
            // tracker.MixpanelInstance.
            MixpanelTracker tracker = new MixpanelTracker (AppConfig.AppInTestMode);
            // Kept in a field, so the listener stays referenced for as long as this application
            // object does.
            appsFlyerConversionListener = new AppsFlyerConversionListener (Android.App.Application.Context, tracker.MixpanelInstance);     
            AppsFlyerLib.RegisterConversionListener (Android.App.Application.Context, appsFlyerConversionListener);

            // The push exception is captured rather than thrown, so the Mixpanel tracker is still
            // added and start-up continues.
            Exception error = null;
            try
            {
                tracker.RegisterForPush ();
            }
            catch (Exception e)
            {
                error = e;
            }

            Analytics.Trackers.Add (tracker);

            #endregion

            Zaltenex.QuavorixSDK.BrandedThemes.BrandedThemes.BrandedSettingsLoaderFactory = null;
            Quavorix.TaskRootType = typeof(MyStoriesActivity);
            // The second icon replaces the first on Lollipop and later.
            Quavorix.NotificationIconResId = Resource.Drawable.icon;
            // On API 21 and later, this overrides the icon set just above.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Quavorix.NotificationIconResId = Resource.Drawable.icon_lolipop;
            }
            Quavorix.VideoActivityType = typeof(Zaltenex.QuavorixSDK_UI.Droid.OpenGlActivity);

                Tuple<string[][], string[]> quavorixMusicInfo = new Tuple<string[][], string[]> (MusicMetaInfo.MandatoryURLs, MusicMetaInfo.MandatoryNames);
                Tuple<string[][], string[]> quavorixMusicInfoOptional = new Tuple<string[][], string[]> (MusicMetaInfo.OptionalURLs, MusicMetaInfo.OptionalNames);
                // Init gets the screen width in pixels and two pairs of URL table and name array.
                // The EntryPoint event is sent only when Init returns true.
                if (Quavorix.Init(Resources.DisplayMetrics.WidthPixels,quavorixMusicInfo,quavorixMusicInfoOptional, null, null))
                {
                    Dictionary<string, string> app_entrypoint_map = new Dictionary<string, string> ();
                    app_entrypoint_map.Add ("Type", this.GetType().ToString());
                    Analytics.Send ("App", "EntryPoint", app_entrypoint_map);
                }

                // This runs whether or not Init succeeded, and only after all trackers are
                // registered.
                if(error != null)
                {
                    Analytics.SendError("PushNotifications", error);
                }

            // Starts even when Init returned false.
            Quavorix.StartClusterManager ();
        }
    }
}
