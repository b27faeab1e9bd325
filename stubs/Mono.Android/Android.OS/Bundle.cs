// Stand-in for Android.OS.Bundle: keys and values kept in a dictionary.
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>A map of keys to values, as passed in intents and saved instance state.</summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            foreach (KeyValuePair<string, object> pair in other.values)
            {
                values[pair.Key] = pair.Value;
            }
        }

        /// <summary>Puts a value of any kind; used by Intent.PutExtra.</summary>
        internal void Put(string key, object value)
        {
            values[key] = value;
        }

        /// <summary>The value of any kind kept under the key, or null.</summary>
        public object Get(string key)
        {
            // Unlike Xamarin.Android, whose Get returns a Java.Lang.Object (an int comes back as a
            // Java.Lang.Integer), this returns the stored .NET value as it is, such as a boxed int
            // or a string array.
            return Read<object>(key, null);
        }

        T Read<T>(string key, T defaultValue)
        {
            object value;
            if (values.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }

        public bool GetBoolean(string key)
        {
            return Read(key, false);
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            return Read(key, defaultValue);
        }

        public int GetInt(string key)
        {
            return Read(key, 0);
        }

        public int GetInt(string key, int defaultValue)
        {
            return Read(key, defaultValue);
        }

        public long GetLong(string key)
        {
            return Read(key, 0L);
        }

        public float GetFloat(string key)
        {
            return Read(key, 0f);
        }

        public string GetString(string key)
        {
            return Read<string>(key, null);
        }

        public string GetString(string key, string defaultValue)
        {
            return Read(key, defaultValue);
        }

        public string[] GetStringArray(string key)
        {
            return Read<string[]>(key, null);
        }

        public int[] GetIntArray(string key)
        {
            return Read<int[]>(key, null);
        }

        public double[] GetDoubleArray(string key)
        {
            return Read<double[]>(key, null);
        }

        public byte[] GetByteArray(string key)
        {
            return Read<byte[]>(key, null);
        }

        public void PutBoolean(string key, bool value)
        {
            values[key] = value;
        }

        public void PutInt(string key, int value)
        {
            values[key] = value;
        }

        public void PutLong(string key, long value)
        {
            values[key] = value;
        }

        public void PutFloat(string key, float value)
        {
            values[key] = value;
        }

        public void PutString(string key, string value)
        {
            values[key] = value;
        }

        public void PutStringArray(string key, string[] value)
        {
            values[key] = value;
        }

        public void PutIntArray(string key, int[] value)
        {
            values[key] = value;
        }

        public void PutDoubleArray(string key, double[] value)
        {
            values[key] = value;
        }

        public void PutByteArray(string key, byte[] value)
        {
            values[key] = value;
        }
    }
}
