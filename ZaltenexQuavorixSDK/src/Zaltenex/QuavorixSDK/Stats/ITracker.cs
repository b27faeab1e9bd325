using System;
using System.Collections.Generic;

namespace Zaltenex.QuavorixSDK.Stats
{
    /// <summary>An analytics service that Analytics hands every event to.</summary>
    public interface ITracker
    {
        void Send(string category, string action, Dictionary<string, string> label);

        void Send(string category, string action);

        void SendBtnClickError(string btn, Exception error);

        void SendScreenEvent(string value);

        void Dispatch();

        /// <summary>The category/action pairs this tracker reports.</summary>
        List<ITrackerFilter> ToReportFilters { get; }

        /// <summary>The category/action pairs this tracker counts as user interaction.</summary>
        List<ITrackerFilter> UserInteractionFilters { get; }
    }
}
