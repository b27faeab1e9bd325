// Stand-in for Android.Views.InputMethods.HideSoftInputFlags.
namespace Android.Views.InputMethods
{
    /// <summary>How the keyboard is asked to hide.</summary>
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }
}
