// Stand-in for Android's activity manager (android.app.ActivityThread): the stand-in phone's one
// task. It creates activities from intents, calls their lifecycle in Android's order, hands results
// back, keeps the dialogs being shown, and delivers broadcasts. The phone host drives it.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.OS;

namespace Android.App
{
    /// <summary>The activity stack, the dialogs shown and the outside activity awaiting an answer.</summary>
    public static class ActivityThread
    {
        static Activity outsideCaller;
        static int outsideRequestCode = -1;

        /// <summary>The activity stack; the last one is on screen.</summary>
        public static readonly List<Activity> Activities = new List<Activity>();

        /// <summary>The dialogs being shown, the last one on top.</summary>
        public static readonly List<Dialog> Dialogs = new List<Dialog>();

        /// <summary>The app's Application object.</summary>
        public static Application Application { get; private set; }

        /// <summary>An intent no activity of the app answers (a picker, a chooser, mail...), shown until answered.</summary>
        public static Intent OutsideIntent { get; private set; }

        /// <summary>The activity on screen, or null once the stack is empty.</summary>
        public static Activity Top
        {
            get { return Activities.Count == 0 ? null : Activities[Activities.Count - 1]; }
        }

        /// <summary>Starts the app: keeps its Application object and calls its OnCreate.</summary>
        public static void Bind(Application application)
        {
            Application = application;
            application.OnCreate();
        }

        /// <summary>Starts the activity the intent names when the UI queue next runs.</summary>
        public static void StartActivity(Intent intent, Activity caller, int requestCode)
        {
            UiQueue.Post(() => Launch(intent, caller, requestCode));
        }

        /// <summary>
        /// A configuration change (the phone turns): the top activity saves its state and is
        /// destroyed, then a new one is made from its intent and given that state.
        /// </summary>
        public static void Recreate()
        {
            Activity old = Top;
            if (old == null)
            {
                return;
            }
            Bundle state = new Bundle();
            if (old.Resumed)
            {
                old.PerformPause();
                old.Resumed = false;
            }
            old.PerformSaveInstanceState(state);
            old.PerformStop();
            old.Started = false;
            old.PerformDestroy();
            old.IsDestroyed = true;
            Activity activity = (Activity)Activator.CreateInstance(old.GetType(), true);
            activity.Intent = old.Intent;
            activity.Caller = old.Caller;
            activity.RequestCode = old.RequestCode;
            Activities[Activities.IndexOf(old)] = activity;
            activity.PerformCreate(state);
            activity.PerformStart();
            activity.Started = true;
            activity.PerformRestoreInstanceState(state);
            Show(activity);
        }

        /// <summary>The home key: the app's screens still shown are paused and stopped (the app goes to the background).</summary>
        public static void Home()
        {
            for (int i = Activities.Count - 1; i >= 0; i--)
            {
                Activity activity = Activities[i];
                if (activity.Resumed)
                {
                    activity.PerformPause();
                    activity.Resumed = false;
                }
                if (activity.Started)
                {
                    activity.PerformStop();
                    activity.Started = false;
                }
            }
        }

        /// <summary>The hardware back key: the outside activity closes, else the top dialog is cancelled, else the top activity's OnBackPressed runs.</summary>
        public static void Back()
        {
            if (OutsideIntent != null)
            {
                AnswerOutside(Result.Canceled, null);
            }
            else if (Dialogs.Count > 0)
            {
                Dialogs[Dialogs.Count - 1].Cancel();
            }
            else if (Top != null)
            {
                Top.OnBackPressed();
            }
        }

        /// <summary>Answers the outside activity: its caller gets OnActivityResult (if it asked for one) and comes back.</summary>
        public static void AnswerOutside(Result resultCode, Intent data)
        {
            Activity caller = outsideCaller;
            int requestCode = outsideRequestCode;
            OutsideIntent = null;
            outsideCaller = null;
            if (caller != null && requestCode >= 0 && !caller.IsDestroyed)
            {
                caller.PerformActivityResult(requestCode, resultCode, data);
            }
            Activity top = Top;
            if (top != null && !top.Resumed)
            {
                Show(top);
            }
        }

        /// <summary>Delivers a broadcast to every receiver whose [IntentFilter] names its action.</summary>
        public static int SendBroadcast(Intent intent)
        {
            int count = 0;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types)
                {
                    if (type == null || type.IsAbstract || !typeof(BroadcastReceiver).IsAssignableFrom(type))
                    {
                        continue;
                    }
                    foreach (IntentFilterAttribute filter in type.GetCustomAttributes<IntentFilterAttribute>())
                    {
                        if (Array.IndexOf(filter.Actions, intent.Action) >= 0)
                        {
                            BroadcastReceiver receiver = (BroadcastReceiver)Activator.CreateInstance(type, true);
                            receiver.OnReceive(Application, intent);
                            count++;
                            break;
                        }
                    }
                }
            }
            return count;
        }

        internal static bool IsShown(Activity activity)
        {
            return activity.Resumed;
        }

        static void Launch(Intent intent, Activity caller, int requestCode)
        {
            Activity previous = Top;
            Type type = intent.ComponentType;
            if (previous != null && previous.Resumed)
            {
                previous.PerformPause();
                previous.Resumed = false;
            }
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                OutsideIntent = intent;
                outsideCaller = caller;
                outsideRequestCode = requestCode;
                Hide(previous);
                return;
            }
            Activity activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            activity.Caller = requestCode >= 0 ? caller : null;
            activity.RequestCode = requestCode;
            Activities.Add(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                Show(activity);
            }
            Hide(previous);
        }

        static void Show(Activity activity)
        {
            if (!activity.Started)
            {
                activity.PerformStart();
                activity.Started = true;
            }
            activity.PerformResume();
            activity.Resumed = true;
            if (activity.ContentView != null)
            {
                activity.ContentView.DispatchAttached();
            }
        }

        static void Hide(Activity activity)
        {
            if (activity != null && activity.Started && !activity.IsFinishing)
            {
                activity.PerformSaveInstanceState(new Bundle());
                activity.PerformStop();
                activity.Started = false;
            }
        }

        /// <summary>Closes a finishing activity: pause, result to its caller, the one below comes back, stop, destroy.</summary>
        internal static void Destroy(Activity activity)
        {
            if (activity.IsDestroyed)
            {
                return;
            }
            bool wasTop = Top == activity;
            if (activity.Resumed)
            {
                activity.PerformPause();
                activity.Resumed = false;
            }
            Activities.Remove(activity);
            Activity caller = activity.Caller;
            if (caller != null && activity.RequestCode >= 0 && !caller.IsDestroyed)
            {
                caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
            Activity next = Top;
            if (wasTop && next != null && !next.IsFinishing && OutsideIntent == null)
            {
                if (!next.Started)
                {
                    next.PerformRestart();
                }
                Show(next);
            }
            if (activity.Started)
            {
                activity.PerformStop();
                activity.Started = false;
            }
            activity.PerformDestroy();
            activity.IsDestroyed = true;
        }
    }
}
