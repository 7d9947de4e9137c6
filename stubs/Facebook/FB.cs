// Stands in for the Facebook SDK for Unity (Facebook.Unity.FB): app-event logging, which FBManager calls.
// Nothing is sent; each event is kept in EngineHost.LoggedAppEvents for the host part to read.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            EngineHost.LoggedAppEvents.Add(new EngineHost.AppEvent { Name = logEvent, ValueToSum = valueToSum, Parameters = parameters });
        }
    }
}

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public class AppEvent
        {
            public string Name;
            public float? ValueToSum;
            public Dictionary<string, object> Parameters;
        }

        public static readonly List<AppEvent> LoggedAppEvents = new List<AppEvent>();
        static readonly bool appEventsResetHooked = HookAppEventsReset();

        static bool HookAppEventsReset()
        {
            Resetting += () => LoggedAppEvents.Clear();
            return true;
        }
    }
}
