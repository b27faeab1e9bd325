// Stand-in for Xamarin.Android's Android.Runtime.GeneratedEnumAttribute: kept as metadata only.
using System;

namespace Android.Runtime
{
    /// <summary>Marks a parameter or return value whose int values the binding turned into an enum.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
