namespace Zaltenex.Data
{
    /// <summary>The app's build mode and music catalogue (filled by Quavorix.Init).</summary>
    public static class AppConfig
    {
        /// <summary>Whether this is a test build; this build is a release one.</summary>
        public static bool AppInTestMode
        {
            get { return false; }
        }

        /// <summary>One row per track: its URLs for stories of 15, 30, 60 and 120 s. Rows 0..5 are the themes' tracks, in ThemeName order.</summary>
        public static string[][] MusicsURLs { get; set; } = new string[0][];

        /// <summary>The tracks' names, in step with MusicsURLs.</summary>
        public static string[] MusicsNames { get; set; } = new string[0];
    }
}
