// Stand-in for Android.Content.PM.PackageInfo: the app's package name and version.
namespace Android.Content.PM
{
    /// <summary>An installed package's name and version.</summary>
    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public int VersionCode { get; set; }
    }
}
