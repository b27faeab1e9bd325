// Stand-in for Xamarin.Android's Android.Runtime.JniHandleOwnership: no Java VM here.
namespace Android.Runtime
{
    /// <summary>Who owns a JNI handle passed to a binding constructor.</summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
        DoNotRegister = 16,
    }
}
