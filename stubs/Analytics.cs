// Stand-in for the engine's analytics service (UnityEngine.Cloud.Analytics). Nothing is sent:
// each call prints a line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string projectId) { Console.WriteLine("Analytics started: " + projectId); }

        public static void CustomEvent(string eventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics event " + eventName + ": " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
        }
    }
}
