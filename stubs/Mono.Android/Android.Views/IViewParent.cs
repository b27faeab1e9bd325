// Stand-in for Android.Views.IViewParent.
namespace Android.Views
{
    /// <summary>What holds a view: a ViewGroup here.</summary>
    public interface IViewParent
    {
    }
}
