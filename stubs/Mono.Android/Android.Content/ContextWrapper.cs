// Stand-in for Android.Content.ContextWrapper: a context that is itself the app's context here.
namespace Android.Content
{
    /// <summary>Base of Application and Activity.</summary>
    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        protected ContextWrapper(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
