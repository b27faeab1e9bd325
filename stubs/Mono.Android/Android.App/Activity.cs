// Stand-in for Android.App.Activity: one screen. The phone (ActivityThread) calls its lifecycle
// methods in Android's order; SetContentView inflates the part's layout; SetResult and Finish hand
// the result to the caller's OnActivityResult.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.App
{
    /// <summary>One screen of the app.</summary>
    public class Activity : ContextWrapper
    {
        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>The intent that started this activity.</summary>
        public Intent Intent { get; set; }

        /// <summary>Stand-in only: the root of the view tree set by SetContentView.</summary>
        public View ContentView { get; private set; }

        public string Title { get; set; }

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; internal set; }

        /// <summary>True for the first activity of the stack.</summary>
        public bool IsTaskRoot
        {
            get { return ActivityThread.Activities.Count > 0 && ActivityThread.Activities[0] == this; }
        }

        public IWindowManager WindowManager
        {
            get { return windowManager; }
        }

        /// <summary>The activity that started this one for a result, and the request code.</summary>
        internal Activity Caller { get; set; }

        internal int RequestCode { get; set; } = -1;

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        /// <summary>Where the activity is in its lifecycle (set by the phone).</summary>
        internal bool Started { get; set; }

        internal bool Resumed { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPostResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        /// <summary>The hardware back key: finishes the activity.</summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>The inflater's factory hook: null lets the inflater create the view.</summary>
        public virtual View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            return null;
        }

        public void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.From(this).Inflate(layoutResID, null));
        }

        public void SetContentView(View view)
        {
            ContentView = view;
            if (ActivityThread.IsShown(this))
            {
                view.DispatchAttached();
            }
        }

        public View FindViewById(int id)
        {
            return ContentView == null ? null : ContentView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>Runs the action now on the UI thread, else queues it for the UI thread.</summary>
        public void RunOnUiThread(Action action)
        {
            if (UiQueue.IsUiThread)
            {
                action();
            }
            else
            {
                UiQueue.Post(action);
            }
        }

        public override void StartActivity(Intent intent)
        {
            ActivityThread.StartActivity(intent, this, -1);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            ActivityThread.StartActivity(intent, this, requestCode);
        }

        public void SetResult(Result resultCode)
        {
            SetResult(resultCode, null);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        /// <summary>Closes the activity; the phone does so when the UI queue next runs.</summary>
        public virtual void Finish()
        {
            if (!IsFinishing)
            {
                IsFinishing = true;
                UiQueue.Post(() => ActivityThread.Destroy(this));
            }
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void SetProgress(int progress)
        {
        }

        // The phone calls the lifecycle through these.
        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        internal void PerformStart()
        {
            OnStart();
        }

        internal void PerformRestart()
        {
            OnRestart();
        }

        internal void PerformResume()
        {
            OnResume();
            OnPostResume();
        }

        internal void PerformPause()
        {
            OnPause();
        }

        internal void PerformStop()
        {
            OnStop();
        }

        internal void PerformDestroy()
        {
            OnDestroy();
        }

        internal void PerformSaveInstanceState(Bundle outState)
        {
            OnSaveInstanceState(outState);
        }

        internal void PerformRestoreInstanceState(Bundle savedInstanceState)
        {
            OnRestoreInstanceState(savedInstanceState);
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        static readonly IWindowManager windowManager = new ScreenWindowManager();

        sealed class ScreenWindowManager : Java.Lang.Object, IWindowManager
        {
            readonly Display display = new Display();

            public Display DefaultDisplay
            {
                get { return display; }
            }
        }
    }
}
