// Stand-in for Xamarin.Android's Android.App.ActivityAttribute (a manifest entry); the phone host
// starts the activity with MainLauncher = true.
using System;
using Android.Content.PM;

namespace Android.App
{
    /// <summary>Declares an activity in the manifest.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Theme { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public bool MainLauncher { get; set; }

        public bool HardwareAccelerated { get; set; }
    }
}
