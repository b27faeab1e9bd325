// Stand-in for Android.Content.Intent: what to start (a .NET type, a class name or an action) and
// its extras, kept in a Bundle.
using System;
using Android.OS;

namespace Android.Content
{
    /// <summary>A request to start an activity (or a broadcast), with its extras.</summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Bundle extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, System.Type type)
        {
            // The context is ignored here; the target is kept as a .NET type in ComponentType,
            // where Android would set the intent's component.
            ComponentType = type;
        }

        /// <summary>The activity class to start, when the intent names one of the app's types.</summary>
        public System.Type ComponentType { get; private set; }

        /// <summary>The outside app's activity set by SetClassName, as package/class.</summary>
        public string ClassName { get; private set; }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString
        {
            get { return Data == null ? null : Data.ToString(); }
        }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>The extras, or null when none were put.</summary>
        public Bundle Extras
        {
            get { return extras; }
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            Intent chooser = new Intent(ActionChooser);
            chooser.Put(ExtraIntent, target);
            chooser.Put(ExtraTitle, title);
            return chooser;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetClassName(string packageName, string className)
        {
            // Only the text "package/class" is kept, in ClassName; Android sets the intent's
            // component instead.
            ClassName = packageName + "/" + className;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        Intent Put(string name, object value)
        {
            if (extras == null)
            {
                extras = new Bundle();
            }
            extras.Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, int value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, long value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, float value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, string value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, string[] value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, int[] value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, double[] value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, byte[] value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, Java.Lang.Object value)
        {
            return Put(name, value);
        }
    }
}
