// Stand-in for Android.Views.ViewConfiguration: Android's default UI constants.
namespace Android.Views
{
    /// <summary>UI constants.</summary>
    public class ViewConfiguration : Java.Lang.Object
    {
        /// <summary>Android's default scroll friction.</summary>
        public static float ScrollFriction
        {
            get { return 0.015f; }
        }
    }
}
