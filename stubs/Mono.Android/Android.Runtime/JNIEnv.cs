// Stand-in for Xamarin.Android's Android.Runtime.JNIEnv: there is no Java VM. Lookups answer fresh
// handles, calls answer default values; strings and arrays handed in are kept so they can be read back.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    /// <summary>The JNI bridge the bindings call; answers defaults and fresh handles.</summary>
    public static class JNIEnv
    {
        static readonly Dictionary<IntPtr, object> values = new Dictionary<IntPtr, object>();

        /// <summary>
        /// Every call answers a new handle, even for the same class name, whereas JNI hands back
        /// references to one class object; only the caching overload below keeps reusing one
        /// handle.
        /// </summary>
        public static IntPtr FindClass(string classname)
        {
            return Java.Lang.Object.NewHandle();
        }

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
            {
                cachedJniClassHandle = FindClass(classname);
            }
            return cachedJniClassHandle;
        }

        /// <summary>
        /// Method and field IDs are new on each call, whereas JNI answers the same ID for the same
        /// member, so IDs from this stub can't be compared.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Java.Lang.Object.NewHandle();

        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => Java.Lang.Object.NewHandle();

        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) => Java.Lang.Object.NewHandle();

        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => Java.Lang.Object.NewHandle();

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
        {
        }

        /// <summary>
        /// No Java method runs: object calls answer IntPtr.Zero, and the boolean and int calls
        /// below answer false and 0, whatever the arguments.
        /// </summary>
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => IntPtr.Zero;

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => false;

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => false;

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod) => 0;

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => 0;

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod)
        {
        }

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
        {
        }

        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;

        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;

        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => false;

        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => false;

        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => 0;

        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => 0;

        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;

        public static unsafe IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => IntPtr.Zero;

        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;

        public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID) => IntPtr.Zero;

        public static int GetStaticIntField(IntPtr jclass, IntPtr jfieldID) => 0;

        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, int val)
        {
        }

        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, IntPtr val)
        {
        }

        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) => IntPtr.Zero;

        public static bool GetBooleanField(IntPtr jobject, IntPtr jfieldID) => false;

        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val)
        {
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, bool val)
        {
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : value.Handle;
        }

        /// <summary>A fresh handle for the string; GetString reads it back.</summary>
        public static IntPtr NewString(string text)
        {
            return text == null ? IntPtr.Zero : Keep(text);
        }

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            return Read(value) as string;
        }

        /// <summary>A fresh handle for a copy of the array; GetArray reads it back.</summary>
        public static IntPtr NewArray<T>(T[] array)
        {
            return array == null ? IntPtr.Zero : Keep(array.Clone());
        }

        public static T[] GetArray<T>(IntPtr array_ptr)
        {
            return Read(array_ptr) as T[];
        }

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            return Read(array_ptr) as Array;
        }

        /// <summary>
        /// Always false in this stub, while JNI checks the object's class.
        /// </summary>
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => false;

        public static string GetClassNameFromInstance(IntPtr jobject)
        {
            IJavaObject found = Java.Lang.Object.Find(jobject);
            return found == null ? null : found.GetType().FullName;
        }

        public static IntPtr GetObjectClass(IntPtr jobject) => Java.Lang.Object.NewHandle();

        /// <summary>
        /// Hands back the same handle rather than making a new reference, so DeleteGlobalRef has
        /// nothing to free.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;

        public static void DeleteGlobalRef(IntPtr jobject)
        {
        }

        /// <summary>Drops a string or array handed in through NewString/NewArray.</summary>
        public static void DeleteLocalRef(IntPtr jobject)
        {
            // Only values kept by NewString or NewArray live in this table; once a handle is
            // removed, GetString and GetArray answer null for it.
            lock (values)
            {
                values.Remove(jobject);
            }
        }

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters)
        {
            return Java.Lang.Object.NewHandle();
        }

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
        {
            return Java.Lang.Object.NewHandle();
        }

        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
        {
        }

        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
        {
        }

        static IntPtr Keep(object value)
        {
            IntPtr handle = Java.Lang.Object.NewHandle();
            lock (values)
            {
                values[handle] = value;
            }
            return handle;
        }

        static object Read(IntPtr handle)
        {
            lock (values)
            {
                object value;
                return values.TryGetValue(handle, out value) ? value : null;
            }
        }
    }
}
