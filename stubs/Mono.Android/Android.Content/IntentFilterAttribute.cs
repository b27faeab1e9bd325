// Stand-in for Xamarin.Android's Android.Content.IntentFilterAttribute (a manifest entry).
using System;

namespace Android.Content
{
    /// <summary>The intents an activity or receiver answers to.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; private set; }
    }
}
