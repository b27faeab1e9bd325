// Stand-in for Android.Widget.ArrayAdapter<T>: a list of items, each row a TextView showing the
// item's ToString().
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    /// <summary>An adapter over a list of items.</summary>
    public class ArrayAdapter<T> : Java.Lang.Object, IListAdapter
    {
        readonly Context context;
        readonly List<T> items;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            items = new List<T>(objects);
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
            TextView row = convertView as TextView ?? new TextView(context);
            row.Text = items[position].ToString();
            return row;
        }

        public void Add(T item)
        {
            items.Add(item);
        }

        public void Remove(T item)
        {
            items.Remove(item);
        }

        public void Insert(T item, int index)
        {
            items.Insert(index, item);
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}
