namespace Zaltenex.QuavorixSDK.Stats
{
    /// <summary>Reports that a push notification's payload reached a screen.</summary>
    public interface IPushFeedback
    {
        void SendPushFeedback(string payload, bool notFirstPush);
    }
}
