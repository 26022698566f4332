// Stand-in for the engine's ad service (UnityEngine.Advertisements). No ads here: showing one
// prints a line and reports it finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported { get { return true; } }
        public static bool allowPrecache { get; set; }

        public static void Initialize(string appId, bool testMode) { initialized = true; }

        public static bool isReady() { return initialized; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Console.WriteLine("Ad shown (no ad service here)");
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
