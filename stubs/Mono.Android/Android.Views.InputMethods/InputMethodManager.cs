// Stand-in for Android.Views.InputMethods.InputMethodManager: there is no soft keyboard; it only
// records whether one would be shown.
namespace Android.Views.InputMethods
{
    /// <summary>Shows and hides the soft keyboard (here: a flag).</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>Whether the keyboard would be up.</summary>
        public bool IsSoftInputShown { get; private set; }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            IsSoftInputShown = !IsSoftInputShown;
        }

        /// <summary>Hides the keyboard; the window token is not checked.</summary>
        public bool HideSoftInputFromWindow(object windowToken, HideSoftInputFlags flags)
        {
            bool wasShown = IsSoftInputShown;
            IsSoftInputShown = false;
            return wasShown;
        }
    }
}
