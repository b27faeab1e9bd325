// Stand-in for Android.Net.Uri: an immutable URI reference kept as its string.
using System;

namespace Android.Net
{
    /// <summary>A URI such as content://com.android.contacts/contacts, compared by its text.</summary>
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public static Uri FromParts(string scheme, string ssp, string fragment)
        {
            return new Uri(scheme + ":" + System.Uri.EscapeDataString(ssp) + (fragment == null ? "" : "#" + System.Uri.EscapeDataString(fragment)));
        }

        public override string ToString()
        {
            return text;
        }

        public override bool Equals(object obj)
        {
            Uri other = obj as Uri;
            return other != null && other.text == text;
        }

        public override int GetHashCode()
        {
            return text.GetHashCode();
        }
    }
}
