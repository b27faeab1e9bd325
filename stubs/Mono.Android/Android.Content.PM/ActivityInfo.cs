// Stand-in for Android.Content.PM.ActivityInfo: an installed app's activity (name, package, label).
using Android.Graphics.Drawables;

namespace Android.Content.PM
{
    /// <summary>An activity of an installed package.</summary>
    public class ActivityInfo : Java.Lang.Object
    {
        public ActivityInfo(string packageName, string name, string label)
        {
            PackageName = packageName;
            Name = name;
            Label = label;
        }

        public string PackageName { get; private set; }

        public string Name { get; private set; }

        public string Label { get; private set; }

        /// <summary>The app's icon; apps have no art here, so a blank drawable.</summary>
        public Drawable LoadIcon(PackageManager pm)
        {
            return new ColorDrawable(Android.Graphics.Color.Transparent);
        }

        public Java.Lang.Object LoadLabel(PackageManager pm)
        {
            return Label;
        }
    }
}
