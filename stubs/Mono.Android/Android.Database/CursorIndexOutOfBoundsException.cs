// Stand-in for Android.Database.CursorIndexOutOfBoundsException.
namespace Android.Database
{
    /// <summary>Thrown when a cursor is read while it is not on a row.</summary>
    public class CursorIndexOutOfBoundsException : Java.Lang.RuntimeException
    {
        public CursorIndexOutOfBoundsException(string message) : base(message)
        {
        }
    }
}
