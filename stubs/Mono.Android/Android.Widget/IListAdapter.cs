// Stand-in for Android.Widget.IListAdapter: what a list asks for its rows.
using Android.Views;

namespace Android.Widget
{
    /// <summary>Gives a list its rows.</summary>
    public interface IListAdapter
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }
}
