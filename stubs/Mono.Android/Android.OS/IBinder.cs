// Stand-in for Android.OS.IBinder: a window token.
namespace Android.OS
{
    /// <summary>A token handed between processes; here only a window's token.</summary>
    public interface IBinder
    {
    }
}
