// Stand-in for Android.Widget.ArrayAdapter<T>: a list of items, each row a TextView showing the
// item's ToString().
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    /// <summary>An adapter over a list of items.</summary>
    public class ArrayAdapter<T> : Java.Lang.Object, IListAdapter, IDataSetSource
    {
        readonly Context context;
        readonly List<T> items;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            items = new List<T>(objects);
        }

        event EventHandler dataSetChanged;

        event EventHandler IDataSetSource.DataSetChanged
        {
            add { dataSetChanged += value; }
            remove { dataSetChanged -= value; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T GetItem(int position)
        {
            return items[position];
        }

        Java.Lang.Object IListAdapter.GetItem(int position)
        {
            object item = items[position];
            return item as Java.Lang.Object ?? item.ToString();
        }

        public long GetItemId(int position)
        {
            return position;
        }

        public View GetView(int position, View convertView, ViewGroup parent)
        {
            // textViewResourceId is ignored, so each new row is a bare TextView, while Android
            // inflates that layout resource for each new row.
            TextView row = convertView as TextView ?? new TextView(context);
            row.Text = items[position].ToString();
            return row;
        }

        public void Add(T item)
        {
            items.Add(item);
            NotifyDataSetChanged();
        }

        public void Remove(T item)
        {
            items.Remove(item);
            NotifyDataSetChanged();
        }

        /// <summary>Tells the lists showing this adapter to ask for their rows again (Add and Remove do).</summary>
        public void NotifyDataSetChanged()
        {
            EventHandler handler = dataSetChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
