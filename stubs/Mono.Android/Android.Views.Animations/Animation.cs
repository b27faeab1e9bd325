// Stand-in for Android.Views.Animations.Animation: an animation ends at once. When the UI queue
// next runs, it raises AnimationStart, applies its final step (ApplyTransformation(1)) and raises
// AnimationEnd.
using System;
using Android.Runtime;

namespace Android.Views.Animations
{
    /// <summary>An animation of a view; here it jumps to its end.</summary>
    public abstract class Animation : Java.Lang.Object
    {
        bool running;

        protected Animation()
        {
        }

        protected Animation(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public long Duration { get; set; }

        public bool HasEnded { get; private set; }

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t)
        {
        }

        public void Start()
        {
            running = true;
        }

        public void Reset()
        {
            running = false;
            HasEnded = false;
        }

        /// <summary>Stops the animation; raises AnimationEnd when it had not ended yet.</summary>
        public void Cancel()
        {
            if (running && !HasEnded)
            {
                End();
            }
            running = false;
        }

        /// <summary>Runs the animation on the view to its end (called from the UI queue).</summary>
        internal void RunToEnd(View view)
        {
            if (!running || HasEnded)
            {
                return;
            }
            EventHandler<AnimationStartEventArgs> start = AnimationStart;
            if (start != null)
            {
                start(this, new AnimationStartEventArgs(this));
            }
            ApplyTransformation(1f, new Transformation());
            End();
        }

        void End()
        {
            HasEnded = true;
            running = false;
            EventHandler<AnimationEndEventArgs> end = AnimationEnd;
            if (end != null)
            {
                end(this, new AnimationEndEventArgs(this));
            }
        }

        /// <summary>Arguments of AnimationStart.</summary>
        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; private set; }
        }

        /// <summary>Arguments of AnimationEnd.</summary>
        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; private set; }
        }
    }
}
