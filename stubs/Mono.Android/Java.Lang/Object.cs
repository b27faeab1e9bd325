// Stand-in for Xamarin.Android's Java.Lang.Object: there is no Java VM; each object gets a fresh
// non-zero handle (zero after Dispose) and a boxed .NET value (string, int...) is kept as it is.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Base of every Java-bound type: a fake JNI handle, plus the .NET value it boxes, if any.</summary>
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public partial class Object : IJavaObject, IDisposable, IConvertible
    {
        static long lastHandle;
        static readonly Dictionary<IntPtr, WeakReference<IJavaObject>> instances = new Dictionary<IntPtr, WeakReference<IJavaObject>>();
        static int sweepAt = 1024;

        IntPtr handle;
        readonly object value;

        public Object()
        {
            SetHandle(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        Object(object value) : this()
        {
            this.value = value;
        }

        /// <summary>The fake JNI handle: non-zero while alive, zero once disposed.</summary>
        public IntPtr Handle
        {
            get { return handle; }
        }

        /// <summary>The .NET value this object boxes (string, int...), or null.</summary>
        public object Value
        {
            get { return value; }
        }

        protected virtual IntPtr ThresholdClass
        {
            // Zero here, since no Java class exists; Xamarin.Android gives the JNI class
            // reference.
            get { return IntPtr.Zero; }
        }

        protected virtual Type ThresholdType
        {
            get { return typeof(Object); }
        }

        /// <summary>Sets the handle; a zero handle gets a fresh one, since every live object has one.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Forget(handle);
            handle = value == IntPtr.Zero ? NewHandle() : value;
            Remember(handle, this);
        }

        /// <summary>The live object with this handle, or default when none is known.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            // A handle with no live object here gives null, and transfer is ignored;
            // Xamarin.Android would wrap the Java object behind the handle in a new T.
            return Find(handle) as T;
        }

        /// <summary>The live object with this handle, or default when none is known.</summary>
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return Find(handle) as T;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Forget(handle);
            handle = IntPtr.Zero;
        }

        public override string ToString()
        {
            if (value != null)
            {
                return value.ToString();
            }
            return GetType().FullName + "@" + handle.ToString("x");
        }

        public override bool Equals(object obj)
        {
            if (value == null)
            {
                return ReferenceEquals(this, obj);
            }
            Object other = obj as Object;
            return value.Equals(other != null ? other.value : obj);
        }

        public override int GetHashCode()
        {
            return value != null ? value.GetHashCode() : base.GetHashCode();
        }

        internal static IntPtr NewHandle()
        {
            return new IntPtr(Interlocked.Increment(ref lastHandle));
        }

        internal static void Remember(IntPtr handle, IJavaObject instance)
        {
            lock (instances)
            {
                if (instances.Count >= sweepAt)
                {
                    // Drops the entries of objects collected without Dispose, so the table stays small.
                    List<IntPtr> dead = new List<IntPtr>();
                    foreach (KeyValuePair<IntPtr, WeakReference<IJavaObject>> entry in instances)
                    {
                        IJavaObject alive;
                        if (!entry.Value.TryGetTarget(out alive))
                        {
                            dead.Add(entry.Key);
                        }
                    }
                    dead.ForEach(key => instances.Remove(key));
                    sweepAt = System.Math.Max(1024, instances.Count * 2);
                }
                instances[handle] = new WeakReference<IJavaObject>(instance);
            }
        }

        internal static void Forget(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }
            lock (instances)
            {
                instances.Remove(handle);
            }
        }

        internal static IJavaObject Find(IntPtr handle)
        {
            IJavaObject found = null;
            lock (instances)
            {
                WeakReference<IJavaObject> reference;
                if (handle != IntPtr.Zero && instances.TryGetValue(handle, out reference))
                {
                    reference.TryGetTarget(out found);
                }
            }
            return found;
        }

        public static implicit operator Object(string value)
        {
            // Xamarin.Android makes a Java.Lang.String here, and Integer, Long, Boolean, Float or
            // Double in the conversions below; this stub keeps a plain Object boxing the .NET
            // value.
            return value == null ? null : new Object(value);
        }

        public static implicit operator Object(int value)
        {
            return new Object(value);
        }

        public static implicit operator Object(long value)
        {
            return new Object(value);
        }

        public static implicit operator Object(bool value)
        {
            return new Object(value);
        }

        public static implicit operator Object(float value)
        {
            return new Object(value);
        }

        public static implicit operator Object(double value)
        {
            return new Object(value);
        }

        public static explicit operator string(Object value)
        {
            return value == null ? null : value.ToString();
        }

        public static explicit operator int(Object value)
        {
            return Convert.ToInt32(value.value);
        }

        public static explicit operator long(Object value)
        {
            return Convert.ToInt64(value.value);
        }

        public static explicit operator bool(Object value)
        {
            return Convert.ToBoolean(value.value);
        }

        public static explicit operator float(Object value)
        {
            return Convert.ToSingle(value.value);
        }

        public static explicit operator double(Object value)
        {
            return Convert.ToDouble(value.value);
        }

        // IConvertible, so that Convert.ToInt32(view.Tag) reads the boxed value.
        TypeCode IConvertible.GetTypeCode() => value is IConvertible c ? c.GetTypeCode() : TypeCode.Object;
        bool IConvertible.ToBoolean(IFormatProvider provider) => Convert.ToBoolean(value, provider);
        byte IConvertible.ToByte(IFormatProvider provider) => Convert.ToByte(value, provider);
        char IConvertible.ToChar(IFormatProvider provider) => Convert.ToChar(value, provider);
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => Convert.ToDateTime(value, provider);
        decimal IConvertible.ToDecimal(IFormatProvider provider) => Convert.ToDecimal(value, provider);
        double IConvertible.ToDouble(IFormatProvider provider) => Convert.ToDouble(value, provider);
        short IConvertible.ToInt16(IFormatProvider provider) => Convert.ToInt16(value, provider);
        int IConvertible.ToInt32(IFormatProvider provider) => Convert.ToInt32(value, provider);
        long IConvertible.ToInt64(IFormatProvider provider) => Convert.ToInt64(value, provider);
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Convert.ToSByte(value, provider);
        float IConvertible.ToSingle(IFormatProvider provider) => Convert.ToSingle(value, provider);
        string IConvertible.ToString(IFormatProvider provider) => ToString();
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => Convert.ChangeType(value, conversionType, provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Convert.ToUInt16(value, provider);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Convert.ToUInt32(value, provider);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Convert.ToUInt64(value, provider);
    }
}
