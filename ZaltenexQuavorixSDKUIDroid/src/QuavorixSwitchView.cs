using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Views.Animations;
using Zaltenex.QuavorixSDK;

namespace Zaltenex.QuavorixSDK_UI.Droid
{
    /// <summary>
    /// A custom switch view.
    /// </summary>
    public class QuavorixSwitchView : RelativeLayout
    {
        #region Fields

        /// <summary>
        /// This holds the switch images. The transparent hitButton is layered over it.
        /// </summary>
        RelativeLayout baseLayout;
        ImageView ivBackground;
        ImageView ivToggle;
        ImageView ivOn;
        ImageView ivOff;
        Button hitButton;
        /// <summary>
        /// true means the toggle sits at the right edge.
        /// </summary>
        bool on = true;
        /// <summary>
        /// The animation length is in milliseconds.
        /// </summary>
        int animationDuration = 500;

        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="QuavorixSwitchView"/> class.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="initialState">If set to <c>true</c> initial state. (<c>true</c> if the toggle is right)</param>
        /// <param name="backgroundId">Background resource ID.</param>
        /// <param name="toggleId">Toggle resource ID.</param>
        /// <param name="onId">"ON" image resource ID.</param>
        /// <param name="offId">"OFF" image resource ID.</param>
        public QuavorixSwitchView (Context context, bool initialState, int backgroundId, int toggleId, int onId, int offId): base (context)
        {
            on = initialState;

            baseLayout = new RelativeLayout (context);
            RelativeLayout.LayoutParams rlp = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            rlp.AddRule (LayoutRules.CenterHorizontal);
            rlp.AddRule (LayoutRules.CenterVertical);
            baseLayout.LayoutParameters = rlp;

            ivBackground = new ImageView (context);
            ivBackground.SetImageResource (backgroundId);
            ivBackground.LayoutParameters = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            ((RelativeLayout.LayoutParams)ivBackground.LayoutParameters).AddRule (LayoutRules.CenterVertical);
            baseLayout.AddView (ivBackground);

            ivToggle = new ImageView (context);
            ivToggle.SetImageResource (toggleId);
            rlp = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            rlp.AddRule(LayoutRules.CenterVertical);
            ivToggle.LayoutParameters = rlp;
            baseLayout.AddView (ivToggle);

            // A negative resource ID means no "ON" or "OFF" image is added.
            if (onId >= 0) {
                ivOn = new ImageView (context);
                ivOn.SetImageResource (onId);
                ivOn.LayoutParameters = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                ((RelativeLayout.LayoutParams)ivOn.LayoutParameters).AddRule (LayoutRules.CenterVertical);
                baseLayout.AddView (ivOn);
            }

            if (offId >= 0) {
                ivOff = new ImageView (context);
                ivOff.SetImageResource (offId);
                ivOff.LayoutParameters = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                ((RelativeLayout.LayoutParams)ivOff.LayoutParameters).AddRule (LayoutRules.CenterVertical);
                baseLayout.AddView (ivOff);
            }

            // This covers the whole view and is added last, so it receives all taps.
            hitButton = new Button (context);
            hitButton.LayoutParameters = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            hitButton.SetBackgroundColor (Color.Transparent);
            hitButton.Click += HitButton_Click;

            AddView (baseLayout);
            AddView (hitButton);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when value changed.
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region View methods

        /// <summary>
        /// On layout.
        /// </summary>
        /// <param name="changed">If set to <c>true</c> changed.</param>
        /// <param name="l">Left.</param>
        /// <param name="t">Top.</param>
        /// <param name="r">Right.</param>
        /// <param name="b">Bottom.</param>
        protected override void OnLayout (bool changed, int l, int t, int r, int b)
        {
            // The toggle margin is recomputed on every layout from the current state. For example,
            // a 100 px background and a 40 px toggle give 60 px when on and 0 when off.
            base.OnLayout (changed, l, t, r, b);

            // Move the toggle image to the initial position
            if (on == false)
            {
                ((RelativeLayout.LayoutParams)ivToggle.LayoutParameters).LeftMargin = 0;
            }   
            else {
                ((RelativeLayout.LayoutParams)ivToggle.LayoutParameters).LeftMargin = ivBackground.Width - ivToggle.Width;
            }
        }

        #endregion

        #region Events methods

        /// <summary>
        /// Handles the hit button click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void HitButton_Click (object sender, EventArgs e)
        {
            // The state flips immediately. ValueChanged fires before the animation finishes.
            on = !on;

            int newMargin = 0;
            if (on)
            {
                // The end margin is the background width minus the toggle width, which puts the
                // toggle flush right.
                newMargin = ivBackground.Width - ivToggle.Width;
            }

            LeftMarginAnimation lma = new LeftMarginAnimation(ivToggle, newMargin);
            lma.Duration = animationDuration;
            ivToggle.StartAnimation (lma);

            OnValueChanged ();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets changes animation duration.
        /// </summary>
        /// <value>The animation duration.</value>
        public int AnimationDuration
        {
            // A new value applies only to later toggles, not to an animation already running.
            get {
                return animationDuration;
            }
            set {
                animationDuration = value;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Raises the value changed event.
        /// </summary>
        void OnValueChanged ()
        {
            EventHandler handler = ValueChanged;

            if (handler != null)
            {
                handler (this, new EventArgs ());
            }
        }

        #endregion

        #region Getters

        /// <summary>
        /// Gets a value indicating whether this <see cref="QuavorixSwitchView"/> is on.
        /// </summary>
        /// <value><c>true</c> if on; otherwise, <c>false</c>.</value>
        public bool On {
            // This holds the logical state, which is already updated while the animation is still
            // moving.
            get {
                return on;
            }
        }
        #endregion
    }
}
