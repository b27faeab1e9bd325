// Stand-in for Android.Content.PM.ScreenOrientation.
namespace Android.Content.PM
{
    /// <summary>An activity's screen orientation.</summary>
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }
}
