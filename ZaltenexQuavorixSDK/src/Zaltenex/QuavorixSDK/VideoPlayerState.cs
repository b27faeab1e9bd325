namespace Zaltenex.QuavorixSDK
{
    /// <summary>Where a story's player is: from preparing through playing to finished (or failed).</summary>
    public enum VideoPlayerState
    {
        None,
        Preparing,
        ReadyToPlay,
        Playing,
        Paused,
        Finished,
        Failed
    }
}
