// Stand-in for Android.Content.DialogButtonType.
namespace Android.Content
{
    /// <summary>A dialog's buttons.</summary>
    public enum DialogButtonType
    {
        Neutral = -3,
        Negative = -2,
        Positive = -1
    }
}
