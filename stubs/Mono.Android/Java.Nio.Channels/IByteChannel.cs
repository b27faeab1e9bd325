// Stand-in for Xamarin.Android's Java.Nio.Channels.IByteChannel: type only, no Java VM here.
using Android.Runtime;

namespace Java.Nio.Channels
{
    /// <summary>Java's byte channel, as the bindings pass it along.</summary>
    [Register("java/nio/channels/ByteChannel", "", "Java.Nio.Channels.IByteChannelInvoker")]
    public partial interface IByteChannel : IJavaObject
    {
    }
}
