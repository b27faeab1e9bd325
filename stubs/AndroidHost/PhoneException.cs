// Part of the stand-in phone: a step the phone cannot run (unknown view, no dialog...).
using System;

namespace AndroidHost
{
    /// <summary>A step that cannot be run; its message is shown to the user.</summary>
    internal class PhoneException : Exception
    {
        public PhoneException(string message)
            : base(message)
        {
        }
    }
}
