// Stand-in for Xamarin.Android's Android.Runtime.JavaList<T>: a .NET list with a fake JNI handle.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    /// <summary>A typed java.util.List kept as a .NET list.</summary>
    [Register("java/util/ArrayList", DoNotGenerateAcw = true)]
    public partial class JavaList<T> : JavaList, IList<T>
    {
        public JavaList()
        {
        }

        public JavaList(IEnumerable<T> items) : base(items)
        {
        }

        public new T this[int index]
        {
            get { return (T)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>The list whose handle this is, or null.</summary>
        public static new JavaList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.Find(handle) as JavaList<T>;
        }

        /// <summary>A handle for the list: the list itself when it is a JavaList, else a JavaList copy.</summary>
        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            if (items == null)
            {
                return IntPtr.Zero;
            }
            JavaList list = items as JavaList ?? new JavaList<T>(items);
            return list.Handle;
        }

        public void Add(T item) => base.Add(item);

        public bool Contains(T item) => base.Contains(item);

        public void CopyTo(T[] array, int arrayIndex) => base.CopyTo(array, arrayIndex);

        public int IndexOf(T item) => base.IndexOf(item);

        public void Insert(int index, T item) => base.Insert(index, item);

        public bool Remove(T item)
        {
            int index = base.IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public new IEnumerator<T> GetEnumerator()
        {
            foreach (object item in (JavaList)this)
            {
                yield return (T)item;
            }
        }
    }
}
