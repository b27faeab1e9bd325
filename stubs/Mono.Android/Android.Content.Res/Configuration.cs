// Stand-in for Android.Content.Res.Configuration: a normal-size portrait phone screen.
namespace Android.Content.Res
{
    /// <summary>The screen's size class and size in dp.</summary>
    public class Configuration : Java.Lang.Object
    {
        public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;

        public int ScreenWidthDp { get; set; } = 360;

        public int ScreenHeightDp { get; set; } = 640;
    }
}
