// Stand-in for Android.Views.InputMethods.ShowFlags.
namespace Android.Views.InputMethods
{
    /// <summary>How the keyboard is asked to show.</summary>
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }
}
