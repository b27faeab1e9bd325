// Stand-in for Xamarin.Android's Android.Runtime.JavaList: a .NET list with a fake JNI handle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    /// <summary>A java.util.List kept as a .NET list.</summary>
    [Register("java/util/ArrayList", DoNotGenerateAcw = true)]
    public partial class JavaList : Java.Lang.Object, IList
    {
        readonly ArrayList items;

        public JavaList()
        {
            items = new ArrayList();
        }

        public JavaList(IEnumerable items)
        {
            this.items = new ArrayList();
            foreach (object item in items)
            {
                this.items.Add(item);
            }
        }

        public int Count => items.Count;

        public bool IsFixedSize => false;

        public bool IsReadOnly => false;

        public bool IsSynchronized => false;

        public object SyncRoot => items.SyncRoot;

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        /// <summary>The list whose handle this is, or null.</summary>
        public static JavaList FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.Find(handle) as JavaList;
        }

        /// <summary>A handle for the list: the list itself when it is a JavaList, else a JavaList copy.</summary>
        public static IntPtr ToLocalJniHandle(IList items)
        {
            if (items == null)
            {
                return IntPtr.Zero;
            }
            JavaList list = items as JavaList ?? new JavaList(items);
            return list.Handle;
        }

        public int Add(object value) => items.Add(value);

        public void Clear() => items.Clear();

        public bool Contains(object value) => items.Contains(value);

        public void CopyTo(Array array, int index) => items.CopyTo(array, index);

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public int IndexOf(object value) => items.IndexOf(value);

        public void Insert(int index, object value) => items.Insert(index, value);

        public void Remove(object value) => items.Remove(value);

        public void RemoveAt(int index) => items.RemoveAt(index);
    }
}
