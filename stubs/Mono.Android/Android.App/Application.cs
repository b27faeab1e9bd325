// Stand-in for Android.App.Application: the phone host creates the app's subclass (found by its
// [Application] attribute) and calls OnCreate once, before the first activity.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    /// <summary>The app's process-wide object.</summary>
    public class Application : ContextWrapper
    {
        public Application()
        {
            context = this;
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            context = this;
        }

        static Context context;

        /// <summary>The app's context: the Application object once it exists.</summary>
        public static Context Context
        {
            get { return context; }
        }

        public virtual void OnCreate()
        {
        }
    }
}
