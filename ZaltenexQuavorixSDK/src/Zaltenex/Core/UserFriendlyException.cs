using System;

namespace Zaltenex.Core
{
    /// <summary>An error with a message fit to show the user as it is.</summary>
    public class UserFriendlyException : Exception
    {
        public UserFriendlyException(string friendlyMsg, Exception inner = null)
            : base(friendlyMsg, inner)
        {
            FriendlyMsg = friendlyMsg;
        }

        /// <summary>The message for the user.</summary>
        public string FriendlyMsg { get; private set; }
    }
}
