// Stand-in for OpenTK.Platform.IWindowInfo.
using System;

namespace OpenTK.Platform
{
    /// <summary>The native window a GL context draws into.</summary>
    public interface IWindowInfo : IDisposable
    {
        IntPtr Handle { get; }
    }
}
