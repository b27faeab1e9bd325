// Stand-in for Xamarin.Android's Android.App.ApplicationAttribute (a manifest entry); the phone host
// creates the class that carries it.
using System;

namespace Android.App
{
    /// <summary>Declares the app's Application class in the manifest.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }

        public string Label { get; set; }

        public string Icon { get; set; }
    }
}
