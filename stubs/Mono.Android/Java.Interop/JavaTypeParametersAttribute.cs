// Stand-in for Xamarin.Android's Java.Interop.JavaTypeParametersAttribute: kept as metadata only.
using System;

namespace Java.Interop
{
    /// <summary>Names the Java generic type parameters of a bound type or member.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters)
        {
            TypeParameters = typeParameters;
        }

        public string[] TypeParameters { get; }
    }
}
