// Stand-in for Xamarin.Android's Android.Content.BroadcastReceiverAttribute (a manifest entry).
using System;

namespace Android.Content
{
    /// <summary>Declares a broadcast receiver in the manifest.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }

        public bool Exported { get; set; }

        public string Label { get; set; }

        public string Name { get; set; }

        public string Permission { get; set; }
    }
}
