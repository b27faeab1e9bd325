// Stand-in for Android.App.Result.
namespace Android.App
{
    /// <summary>An activity's result code.</summary>
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }
}
