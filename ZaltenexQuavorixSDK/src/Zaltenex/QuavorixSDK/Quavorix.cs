using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zaltenex.AI.SmartAlbums;
using Zaltenex.Data;
using Zaltenex.QuavorixSDK.BrandedThemes;
using Zaltenex.QuavorixSDK.Stats;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>The SDK's entry point: the app's context and settings, shared by every part.</summary>
    public static class Quavorix
    {
        /// <summary>The application's context.</summary>
        public static Context AndroidContext { get; set; }

        static ExecutionContext_android uiContext = new ExecutionContext_android();
        static ExecutionContext_android backgroundContext = new ExecutionContext_android("Quavorix background", () => PauseBackgroundExecutions);
        static ExecutionContext_android renderingContext = new ExecutionContext_android("Quavorix rendering", null);
        static MemoryLimitedLruCache thumbsMemoryCache;
        static PowerManager.WakeLock wakeLock;

        /// <summary>Runs work on the UI thread.</summary>
        public static ExecutionContext_android UI_ExecutionContext
        {
            get { return uiContext; }
        }

        /// <summary>Runs work, in order, on the SDK's background thread; it holds back while PauseBackgroundExecutions is set.</summary>
        public static ExecutionContext_android BackgroundExContext
        {
            get { return backgroundContext; }
        }

        /// <summary>The same context as BackgroundExContext.</summary>
        public static ExecutionContext_android BackgroundExContextInterface
        {
            get { return backgroundContext; }
        }

        /// <summary>Runs work on the rendering thread.</summary>
        public static ExecutionContext_android Rendering_ExecutionContext
        {
            get { return renderingContext; }
        }

        /// <summary>While true, the background context starts no new work (the screen needs the CPU).</summary>
        public static bool PauseBackgroundExecutions { get; set; }

        /// <summary>Set when a screen wants the app to go back to its home screen.</summary>
        public static bool RetunToHome { get; set; }

        /// <summary>Set when the home screen should show the saved stories.</summary>
        public static bool ShowSavedStories { get; set; }

        /// <summary>Whether 2-minute stories are offered; nothing turns it on.</summary>
        public static bool Feature2Min
        {
            get { return false; }
        }

        /// <summary>The app's home screen.</summary>
        public static Type TaskRootType { get; set; }

        /// <summary>The screen that plays stories.</summary>
        public static Type VideoActivityType { get; set; }

        /// <summary>The icon of the app's notifications.</summary>
        public static int NotificationIconResId { get; set; }

        /// <summary>The gallery's albums; set by StartClusterManager.</summary>
        public static AlbumClusterManager_android ClusterMan { get; private set; }

        /// <summary>Turns the gallery's days into automatic stories; set by StartClusterManager.</summary>
        public static SmartAlbumsManager SmartAlbumsManager { get; private set; }

        /// <summary>Finds the branded themes on offer for a story.</summary>
        public static BrandedThemeBtnsManager BrandedThemeBtnsManager { get; set; } = new BrandedThemeBtnsManager();

        /// <summary>The map settings of the themes.</summary>
        public static ThemeMapConfigManager ThemeMapConfigManager { get; private set; } = new ThemeMapConfigManager();

        /// <summary>The screen width in pixels given to Init.</summary>
        public static int ScreenWidthPx { get; private set; }

        /// <summary>The mobile operator's name; empty when unknown.</summary>
        public static string SimOperator
        {
            get { return string.Empty; }
        }

        /// <summary>The mobile operator's country code; empty when unknown.</summary>
        public static string SimCountryISO
        {
            get { return string.Empty; }
        }

        /// <summary>Photo thumbnails kept in memory, keyed by file name.</summary>
        public static MemoryLimitedLruCache ThumbsMemoryCache
        {
            get
            {
                if (thumbsMemoryCache == null)
                {
                    thumbsMemoryCache = new MemoryLimitedLruCache((int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 8));
                }
                return thumbsMemoryCache;
            }
        }

        /// <summary>Keeps the screen on while held.</summary>
        public static PowerManager.WakeLock WakeLock
        {
            get
            {
                if (wakeLock == null)
                {
                    PowerManager power = (PowerManager)AndroidContext.GetSystemService(Context.PowerService);
                    wakeLock = power.NewWakeLock(WakeLockFlags.ScreenDim, "Quavorix");
                }
                return wakeLock;
            }
        }

        /// <summary>
        /// Starts the SDK: takes the application's context and the screen width, and puts the
        /// mandatory tracks (one per theme, in ThemeName order) then the optional ones into
        /// AppConfig's music table. Item1 of each tuple holds a track's URLs, Item2 its names.
        /// False when the music tables do not line up.
        /// </summary>
        public static bool Init(int screenWidthPx, Tuple<string[][], string[]> mandatoryMusic, Tuple<string[][], string[]> optionalMusic, ThemeMapConfigManager themeMapConfig, Context context)
        {
            AndroidContext = context ?? AndroidContext ?? Application.Context;
            ScreenWidthPx = screenWidthPx;
            if (themeMapConfig != null)
            {
                ThemeMapConfigManager = themeMapConfig;
            }
            if (mandatoryMusic == null || mandatoryMusic.Item1.Length != mandatoryMusic.Item2.Length || mandatoryMusic.Item1.Length < Enum.GetValues(typeof(ThemeName)).Length)
            {
                return false;
            }
            string[][] optionalUrls = optionalMusic == null ? new string[0][] : optionalMusic.Item1;
            string[] optionalNames = optionalMusic == null ? new string[0] : optionalMusic.Item2;
            if (optionalUrls.Length != optionalNames.Length)
            {
                return false;
            }
            string[][] urls = new string[mandatoryMusic.Item1.Length + optionalUrls.Length][];
            mandatoryMusic.Item1.CopyTo(urls, 0);
            optionalUrls.CopyTo(urls, mandatoryMusic.Item1.Length);
            string[] names = new string[urls.Length];
            mandatoryMusic.Item2.CopyTo(names, 0);
            optionalNames.CopyTo(names, mandatoryMusic.Item2.Length);
            AppConfig.MusicsURLs = urls;
            AppConfig.MusicsNames = names;
            return true;
        }

        /// <summary>Starts reading the gallery into albums on a background thread (once).</summary>
        public static void StartClusterManager()
        {
            if (ClusterMan != null)
            {
                return;
            }
            if (AndroidContext == null)
            {
                AndroidContext = Application.Context;
            }
            ClusterMan = new AlbumClusterManager_android(AndroidContext.ContentResolver);
            SmartAlbumsManager = new SmartAlbumsManager(ClusterMan);
            ClusterMan.Start();
        }

        /// <summary>The app came to the front: the gallery is read again, as photos may have changed meanwhile.</summary>
        public static void OnForeground(Activity activity)
        {
            if (ClusterMan != null)
            {
                ClusterMan.Start();
            }
        }

        /// <summary>The app went to the back: the trackers send what they hold, the screen may sleep.</summary>
        public static void OnBackground(Activity activity)
        {
            ITracker[] trackers;
            lock (Analytics.Trackers)
            {
                trackers = Analytics.Trackers.ToArray();
            }
            foreach (ITracker tracker in trackers)
            {
                tracker.Dispatch();
            }
            if (wakeLock != null && wakeLock.IsHeld)
            {
                wakeLock.Release();
            }
        }

        /// <summary>Runs the action on the UI thread once the rendering work queued so far is done.</summary>
        public static void ExecuteOnUIAfterRendering(Action action)
        {
            renderingContext.BeginInvoke(() => uiContext.BeginInvoke(action));
        }

        /// <summary>The width in pixels the themes' sizes are given for.</summary>
        public static float GetScreenReferenceWidthPx()
        {
            return 720f;
        }

        /// <summary>Density-independent pixels to screen pixels.</summary>
        public static int DpiToPixels(this int dp)
        {
            return (int)Math.Round(dp * Metrics().Density);
        }

        /// <summary>Scale-independent (text) pixels to screen pixels.</summary>
        public static float SpToPixels(this int sp)
        {
            return sp * Metrics().ScaledDensity;
        }

        /// <summary>Lets go of a screen's views and their backgrounds, all the way down, so they can be freed.</summary>
        public static void UnbindDrawables(this View view)
        {
            if (view == null)
            {
                return;
            }
            view.Background = null;
            ViewGroup group = view as ViewGroup;
            if (group != null && !(view is AdapterView))
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    UnbindDrawables(group.GetChildAt(i));
                }
                group.RemoveAllViews();
            }
        }

        static Android.Util.DisplayMetrics Metrics()
        {
            Context context = AndroidContext ?? Application.Context;
            return context == null ? new Android.Util.DisplayMetrics { Density = 1f, ScaledDensity = 1f } : context.Resources.DisplayMetrics;
        }
    }
}
