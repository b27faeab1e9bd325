using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Zaltenex.QuavorixSDK.Sys
{
    /// <summary>The app's version and the phone it runs on, as text for the settings and support screens.</summary>
    public static class SystemInfo_Droid
    {
        static string versionName = string.Empty;
        static int versionCode;

        /// <summary>Reads the app's version from its package.</summary>
        public static void Init(Context context)
        {
            PackageInfo info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
            versionName = info.VersionName;
            versionCode = info.VersionCode;
        }

        /// <summary>"1.2 (34)": version name and code.</summary>
        public static string GetShortVersion()
        {
            return versionName + " (" + versionCode + ")";
        }

        /// <summary>The app's version, the phone's maker and model and its Android version, one per line.</summary>
        public static string GetVersionSummary()
        {
            return "App: " + GetShortVersion() + "\nDevice: " + Build.Manufacturer + " " + Build.Model + "\nAndroid: " + Build.VERSION.Release + " (API " + (int)Build.VERSION.SdkInt + ")";
        }
    }
}
