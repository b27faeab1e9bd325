// Stand-in for Android.OS.Build: the stand-in phone reports itself as a Lollipop device.
namespace Android.OS
{
    /// <summary>Facts about the device and its Android version.</summary>
    public static class Build
    {
        public static string Manufacturer = "Stand-in";

        public static string Model = "AndroidHost";

        /// <summary>The Android version.</summary>
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt = BuildVersionCodes.Lollipop;

            public static string Release = "5.0";
        }
    }
}
