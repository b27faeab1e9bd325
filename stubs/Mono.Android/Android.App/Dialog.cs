// Stand-in for Android.App.Dialog: the phone host keeps the dialogs being shown, prints them and
// presses their buttons.
using System;
using Android.Content;

namespace Android.App
{
    /// <summary>A window shown over the current activity.</summary>
    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public bool IsShowing { get; private set; }

        public bool CanceledOnTouchOutside { get; private set; }

        public event EventHandler DismissEvent;

        public void SetCanceledOnTouchOutside(bool cancel)
        {
            CanceledOnTouchOutside = cancel;
        }

        public virtual void Show()
        {
            if (!IsShowing)
            {
                IsShowing = true;
                ActivityThread.Dialogs.Add(this);
            }
        }

        /// <summary>Closes the dialog and raises DismissEvent.</summary>
        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            ActivityThread.Dialogs.Remove(this);
            EventHandler handler = DismissEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public virtual void Cancel()
        {
            Dismiss();
        }
    }
}
