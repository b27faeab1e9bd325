// Stand-in for Android.Animation.ObjectAnimator: animates an int property of an object; it ends at
// once, when the UI queue next runs (the property takes its final value, then AnimationEnd).
using System;
using System.Reflection;
using Android.OS;

namespace Android.Animation
{
    /// <summary>Animates a property to a value.</summary>
    public class ObjectAnimator : Java.Lang.Object
    {
        readonly object target;
        readonly string propertyName;
        readonly int value;

        ObjectAnimator(object target, string propertyName, int value)
        {
            this.target = target;
            this.propertyName = propertyName;
            this.value = value;
        }

        public event EventHandler AnimationEnd;

        public long Duration { get; private set; }

        /// <summary>Animates the int property (Java name, e.g. "scrollX") to its last value.</summary>
        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
        {
            return new ObjectAnimator(target, propertyName, values[values.Length - 1]);
        }

        public ObjectAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public void Start()
        {
            UiQueue.Post(() =>
            {
                string name = char.ToUpperInvariant(propertyName[0]) + propertyName.Substring(1);
                PropertyInfo property = target.GetType().GetProperty(name);
                property.SetValue(target, value);
                EventHandler handler = AnimationEnd;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            });
        }
    }
}
