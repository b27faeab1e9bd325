// Stand-in for Android.Content.PM.ResolveInfo: one app that answers an intent.
namespace Android.Content.PM
{
    /// <summary>An activity that can handle an intent.</summary>
    public class ResolveInfo : Java.Lang.Object
    {
        public ResolveInfo(ActivityInfo activityInfo)
        {
            ActivityInfo = activityInfo;
        }

        public ActivityInfo ActivityInfo { get; private set; }
    }
}
