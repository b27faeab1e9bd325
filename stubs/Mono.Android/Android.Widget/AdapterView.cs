// Stand-in for Android.Widget.AdapterView: a view whose rows come from an adapter. The phone asks
// the adapter for the rows when it shows the list (LayoutRows); a tap on a row raises ItemClick.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>A view showing an adapter's rows.</summary>
    public abstract class AdapterView : ViewGroup
    {
        IListAdapter adapter;
        bool rowsStale = true;
        int shownFirst = -1;
        int shownCount = -1;

        public AdapterView(Context context)
            : base(context)
        {
        }

        public AdapterView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public AdapterView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>The adapter giving the rows; setting it drops the rows shown.</summary>
        public IListAdapter Adapter
        {
            get { return adapter; }
            set
            {
                if (adapter is IDataSetSource)
                {
                    ((IDataSetSource)adapter).DataSetChanged -= HandleDataSetChanged;
                }
                adapter = value;
                if (adapter is IDataSetSource)
                {
                    ((IDataSetSource)adapter).DataSetChanged += HandleDataSetChanged;
                }
                RemoveAllViews();
                rowsStale = true;
            }
        }

        /// <summary>The first row shown (set by SetSelection).</summary>
        public int FirstVisiblePosition { get; private set; }

        public void SetSelection(int position)
        {
            FirstVisiblePosition = Math.Max(0, position);
        }

        /// <summary>Makes the list ask its adapter for the rows again when next shown.</summary>
        internal void MarkRowsStale()
        {
            rowsStale = true;
        }

        void HandleDataSetChanged(object sender, EventArgs e)
        {
            rowsStale = true;
        }

        /// <summary>
        /// Stand-in only: shows up to maxRows rows from FirstVisiblePosition (as far as the rows
        /// reach), as a scrolled list would. The adapter is asked for them (GetView, the rows shown
        /// before passed back as convertView) only when the adapter, its data or the rows wanted
        /// changed, or after InvalidateViews; they become this view's children.
        /// </summary>
        public void LayoutRows(int maxRows)
        {
            int total = adapter == null ? 0 : adapter.Count;
            FirstVisiblePosition = Math.Max(0, Math.Min(FirstVisiblePosition, total - maxRows));
            int wanted = Math.Min(maxRows, total - FirstVisiblePosition);
            if (!rowsStale && shownFirst == FirstVisiblePosition && shownCount == wanted)
            {
                return;
            }
            rowsStale = false;
            shownFirst = FirstVisiblePosition;
            shownCount = wanted;
            View[] old = new View[ChildCount];
            for (int i = 0; i < old.Length; i++)
            {
                old[i] = GetChildAt(i);
            }
            RemoveAllViews();
            if (adapter == null)
            {
                return;
            }
            for (int i = 0; i < wanted; i++)
            {
                View row = adapter.GetView(FirstVisiblePosition + i, i < old.Length ? old[i] : null, this);
                if (row != null)
                {
                    if (row.Parent is ViewGroup)
                    {
                        ((ViewGroup)row.Parent).RemoveView(row);
                    }
                    AddView(row);
                }
            }
        }

        /// <summary>Raises ItemClick for a row; true when there were handlers.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            EventHandler<ItemClickEventArgs> handler = ItemClick;
            if (handler == null)
            {
                return false;
            }
            handler(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        /// <summary>Arguments of ItemClick.</summary>
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }
    }
}
