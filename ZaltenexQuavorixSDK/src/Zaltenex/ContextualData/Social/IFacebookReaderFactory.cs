namespace Zaltenex.ContextualData.Social
{
    /// <summary>Makes a Facebook reader for a caller (on Android, the activity that hosts the login).</summary>
    public interface IFacebookReaderFactory
    {
        IFacebookDataReader GetFacebookDataReader(object caller);
    }
}
