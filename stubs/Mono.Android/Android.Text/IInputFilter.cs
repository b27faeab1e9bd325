// Stand-in for Android.Text.IInputFilter: a filter that may shorten typed text.
namespace Android.Text
{
    /// <summary>Filters text as it is typed into an EditText.</summary>
    public interface IInputFilter
    {
        /// <summary>The text to keep from what is typed, given the current text.</summary>
        string Filter(string typed, string current);
    }
}
