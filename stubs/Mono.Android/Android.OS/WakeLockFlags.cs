// Stand-in for Android.OS.WakeLockFlags.
namespace Android.OS
{
    /// <summary>Kinds of wake lock.</summary>
    public enum WakeLockFlags
    {
        Partial = 1,
        ScreenDim = 6,
        ScreenBright = 10,
        Full = 26
    }
}
