// Stand-in for the Flurry analytics SDK (TORVONO.FlurryAnalytics), with the members the game
// calls: it keeps the session keys and the events logged, timed ones until they end, and prints
// them when its debug log is on. Nothing is sent anywhere.
using System;
using System.Collections.Generic;

namespace TORVONO
{
    public class FlurryEvent
    {
        public string Name;
        public Dictionary<string, string> Parameters;
        public bool Timed, Ended;
    }

    public class FlurryAnalytics
    {
        public static FlurryAnalytics Instance { get; } = new FlurryAnalytics();

        bool debugLog;

        /// <summary>The keys of each session started, iOS key first.</summary>
        public readonly List<string[]> Sessions = new List<string[]>();
        public readonly List<FlurryEvent> Events = new List<FlurryEvent>();

        public void SetDebugLogEnabled(bool enabled) { debugLog = enabled; }

        public void StartSession(string iOSApiKey, string androidApiKey, bool sendCrashReports)
        {
            Sessions.Add(new[] { iOSApiKey, androidApiKey });
            Print("session started with " + iOSApiKey + " and " + androidApiKey);
        }

        public void LogEvent(string eventName)
        {
            LogEventWithParameters(eventName, new Dictionary<string, string>(), false);
        }

        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters, bool timed)
        {
            Events.Add(new FlurryEvent { Name = eventName, Parameters = new Dictionary<string, string>(parameters), Timed = timed });
            Print((timed ? "timed event " : "event ") + eventName + Describe(parameters));
        }

        /// <summary>Ends the last open timed event of the name; given parameters replace the ones it has.</summary>
        public void EndTimedEvent(string eventName, Dictionary<string, string> parameters)
        {
            FlurryEvent e = Events.FindLast(x => x.Name == eventName && x.Timed && !x.Ended);
            if (e == null)
                return;
            e.Ended = true;
            if (parameters != null)
                foreach (KeyValuePair<string, string> p in parameters)
                    e.Parameters[p.Key] = p.Value;
            Print("ended " + eventName + Describe(e.Parameters));
        }

        void Print(string message)
        {
            if (debugLog)
                Console.Error.WriteLine("Flurry: " + message);
        }

        static string Describe(Dictionary<string, string> parameters)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> p in parameters)
                pairs.Add(p.Key + "=" + p.Value);
            return pairs.Count == 0 ? "" : " {" + string.Join(", ", pairs) + "}";
        }
    }
}
