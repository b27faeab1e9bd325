// Stand-in for the Xamarin.Insights crash-reporting SDK: keeps what it is sent and logs one line per call; no network.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin
{
    /// <summary>Crash and event reporting: each call is kept in Sent and written to the log.</summary>
    public static class Insights
    {
        /// <summary>The key that marks reports from test builds.</summary>
        public const string DebugModeKey = "00000000000000000000000000000000debug";

        /// <summary>One line per call, oldest first.</summary>
        public static readonly List<string> Sent = new List<string>();

        /// <summary>The key given to Initialize; null before.</summary>
        public static string ApiKey { get; private set; }

        public static void Initialize(string apiKey, Android.Content.Context context, bool blockOnStartupCrashReporting)
        {
            ApiKey = apiKey;
            Keep("Initialize " + apiKey);
        }

        public static void Track(string trackIdentifier, IDictionary<string, string> table)
        {
            string data = table == null ? "" : " " + string.Join(", ", table.Select(p => p.Key + "=" + p.Value));
            Keep("Track " + trackIdentifier + data);
        }

        public static void Report(Exception exception)
        {
            Keep("Report " + (exception == null ? "" : exception.GetType().Name + ": " + exception.Message));
        }

        static void Keep(string line)
        {
            lock (Sent)
            {
                Sent.Add(line);
            }
            Android.Util.Log.Info("Insights", line);
        }
    }
}
