// Stand-in for Android.Widget.BaseAdapter: the base of the app's list adapters.
using System;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    /// <summary>A list adapter to subclass.</summary>
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, IDataSetSource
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

        event EventHandler dataSetChanged;

        event EventHandler IDataSetSource.DataSetChanged
        {
            add { dataSetChanged += value; }
            remove { dataSetChanged -= value; }
        }

        /// <summary>Tells the lists showing this adapter to ask for their rows again.</summary>
        public virtual void NotifyDataSetChanged()
        {
            EventHandler handler = dataSetChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
