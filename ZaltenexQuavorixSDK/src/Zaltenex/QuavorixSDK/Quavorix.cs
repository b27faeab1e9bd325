using Android.Content;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>The SDK's entry point: the app's context and settings, shared by every part.</summary>
    public static class Quavorix
    {
        /// <summary>The application's context.</summary>
        public static Context AndroidContext { get; set; }
    }
}
