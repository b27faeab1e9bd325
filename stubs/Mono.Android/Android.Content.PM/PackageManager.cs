// Stand-in for Android.Content.PM.PackageManager: the stand-in phone has no other apps unless the
// host adds some to ShareTargets; this app's own package info is set by the host.
using System.Collections.Generic;

namespace Android.Content.PM
{
    /// <summary>Installed packages and the activities that answer intents.</summary>
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The apps that accept a shared file (ACTION_SEND); empty unless the host adds some.</summary>
        public static List<ResolveInfo> ShareTargets { get; } = new List<ResolveInfo>();

        /// <summary>This app's package (name, version); set by the host.</summary>
        public static PackageInfo AppPackage { get; set; } = new PackageInfo { PackageName = "com.belrero", VersionName = "1.0", VersionCode = 1 };

        /// <summary>The activities that answer the intent: the share targets for ACTION_SEND, else none.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Android.Content.Intent intent, PackageInfoFlags flags)
        {
            if (intent.Action == Android.Content.Intent.ActionSend)
            {
                return new List<ResolveInfo>(ShareTargets);
            }
            return new List<ResolveInfo>();
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            return AppPackage;
        }
    }
}
