// Stand-in for Android.Widget.BaseAdapter: the base of the app's list adapters.
using System;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    /// <summary>A list adapter to subclass.</summary>
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>Lists show the current data whenever the phone prints them, so nothing is needed here.</summary>
        public virtual void NotifyDataSetChanged()
        {
        }
    }
}
