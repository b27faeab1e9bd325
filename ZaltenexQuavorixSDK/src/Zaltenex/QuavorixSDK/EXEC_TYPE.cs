namespace Zaltenex.QuavorixSDK
{
    /// <summary>The kinds of background request a view can be waiting for (used as the request's id).</summary>
    public enum EXEC_TYPE
    {
        THUMB = 1
    }
}
