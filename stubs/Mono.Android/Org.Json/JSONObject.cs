// Stand-in for Xamarin.Android's Org.Json.JSONObject: type only, no Java VM here.
using System;
using Android.Runtime;

namespace Org.Json
{
    /// <summary>Java's JSON object, as the bindings pass it along.</summary>
    [Register("org/json/JSONObject", DoNotGenerateAcw = true)]
    public partial class JSONObject : Java.Lang.Object
    {
        public JSONObject(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
