// Part of the plain story-building stand-ins (PlayManager, VideoPlayer).
using System;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>An error or warning while building or playing a story.</summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(string category, string title, string msg, Exception exception, string stateHistory, bool notifyUser)
        {
            Category = category;
            Title = title;
            Msg = msg;
            Exception = exception;
            StateHistoryAsString = stateHistory;
            NotifyUser = notifyUser;
        }

        public string Category { get; private set; }

        public string Title { get; private set; }

        public string Msg { get; private set; }

        public Exception Exception { get; private set; }

        /// <summary>The player states so far, oldest first, joined by " > ".</summary>
        public string StateHistoryAsString { get; private set; }

        /// <summary>Whether the user should be told (else it is only reported).</summary>
        public bool NotifyUser { get; private set; }
    }
}
