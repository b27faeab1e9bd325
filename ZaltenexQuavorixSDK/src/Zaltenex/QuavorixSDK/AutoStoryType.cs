namespace Zaltenex.QuavorixSDK
{
    /// <summary>The kinds of automatic story the app makes: one of the photos of a day.</summary>
    public enum AutoStoryType
    {
        Day = 0
    }
}
