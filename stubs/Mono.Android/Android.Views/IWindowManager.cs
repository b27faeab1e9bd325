// Stand-in for Android.Views.IWindowManager.
namespace Android.Views
{
    /// <summary>Gives the screen an activity is shown on.</summary>
    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }
}
