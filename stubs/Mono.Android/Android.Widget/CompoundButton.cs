// Stand-in for Android.Widget.CompoundButton: a button with a checked state; a tap toggles it and
// setting Checked to a new value raises CheckedChange.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    /// <summary>A two-state button.</summary>
    public abstract class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context)
            : base(context)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                EventHandler<CheckedChangeEventArgs> handler = CheckedChange;
                if (handler != null)
                {
                    handler(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public void Toggle()
        {
            Checked = !Checked;
        }

        /// <summary>A tap: toggles the state, then calls the Click handlers.</summary>
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            // Always true in this stub, while Android returns what the base click returned, which
            // is false when no click listener ran.
            return true;
        }

        /// <summary>Arguments of CheckedChange.</summary>
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }
    }
}
