// Stand-in for Android.App.AlertDialog: a message with up to three buttons, pressed by the phone
// host (`dialog <button>`).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.App
{
    /// <summary>A dialog with a title, a message and buttons.</summary>
    public class AlertDialog : Dialog
    {
        readonly SortedDictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>> buttons = new SortedDictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>>();

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        public string Message { get; private set; }

        /// <summary>The view set by SetCustomTitle, or null.</summary>
        public View CustomTitle { get; private set; }

        /// <summary>The buttons' texts by DialogButtonType value (Positive -1, Negative -2, Neutral -3).</summary>
        public IDictionary<int, string> ButtonTexts
        {
            get
            {
                Dictionary<int, string> texts = new Dictionary<int, string>();
                foreach (KeyValuePair<int, Tuple<string, EventHandler<DialogClickEventArgs>>> pair in buttons)
                {
                    texts[pair.Key] = pair.Value.Item1;
                }
                return texts;
            }
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetCustomTitle(View customTitleView)
        {
            CustomTitle = customTitleView;
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            buttons[whichButton] = Tuple.Create(text, handler);
        }

        /// <summary>Presses a button as the user would: runs its handler, then dismisses the dialog.</summary>
        public void PerformButtonClick(int whichButton)
        {
            Tuple<string, EventHandler<DialogClickEventArgs>> button;
            if (!buttons.TryGetValue(whichButton, out button))
            {
                throw new ArgumentException("The dialog has no button " + whichButton);
            }
            if (button.Item2 != null)
            {
                button.Item2(this, new DialogClickEventArgs(whichButton));
            }
            Dismiss();
        }

        /// <summary>Makes alert dialogs.</summary>
        public class Builder : Java.Lang.Object
        {
            readonly Context context;

            public Builder(Context context)
            {
                this.context = context;
            }

            public AlertDialog Create()
            {
                return new AlertDialog(context);
            }
        }
    }
}
