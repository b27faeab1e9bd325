// Stand-in for Android.Content.Context: the app's environment (resources, assets, providers,
// system services) on the stand-in phone.
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    /// <summary>Access to the app's resources, assets, providers and system services.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string PowerService = "power";

        public const string InputMethodService = "input_method";

        static readonly ContentResolver contentResolver = new ContentResolver();
        static readonly PackageManager packageManager = new PackageManager();
        static readonly PowerManager powerManager = new PowerManager();
        static readonly Android.Views.InputMethods.InputMethodManager inputMethodManager = new Android.Views.InputMethods.InputMethodManager();

        protected Context()
        {
        }

        protected Context(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual Resources Resources
        {
            get { return Resources.System; }
        }

        public virtual AssetManager Assets
        {
            get { return AssetManager.Instance; }
        }

        public virtual ContentResolver ContentResolver
        {
            get { return contentResolver; }
        }

        public virtual PackageManager PackageManager
        {
            get { return packageManager; }
        }

        public virtual string PackageName
        {
            get { return packageManager.GetPackageInfo(null, 0).PackageName; }
        }

        /// <summary>The power manager for PowerService; the input method manager for InputMethodService.</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == PowerService)
            {
                return powerManager;
            }
            if (name == InputMethodService)
            {
                return inputMethodManager;
            }
            return null;
        }

        /// <summary>Starts an activity through the phone (the activity stack).</summary>
        public virtual void StartActivity(Intent intent)
        {
            Android.App.ActivityThread.StartActivity(intent, null, -1);
        }
    }
}
