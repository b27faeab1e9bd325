// Stand-in for Android.Util.DisplayMetrics: the stand-in phone's screen (set by the host).
namespace Android.Util
{
    /// <summary>Screen size and density.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 720;

        public int HeightPixels { get; set; } = 1280;

        public float Density { get; set; } = 2f;

        public float ScaledDensity { get; set; } = 2f;
    }
}
