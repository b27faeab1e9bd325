// Stand-in for Xamarin.Android's Java.Lang.Runtime: answers from this machine's .NET runtime.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Java's view of the running process.</summary>
    [Register("java/lang/Runtime", DoNotGenerateAcw = true)]
    public partial class Runtime : Object
    {
        static readonly Runtime current = new Runtime();

        Runtime()
        {
        }

        public static Runtime GetRuntime()
        {
            return current;
        }

        /// <summary>The number of processors .NET sees.</summary>
        public int AvailableProcessors()
        {
            return Environment.ProcessorCount;
        }
    }
}
