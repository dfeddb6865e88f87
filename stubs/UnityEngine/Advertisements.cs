// Stand-in for Unity Ads (UnityEngine.Advertisements): no ads are shown; Show answers the callback at once with a host-chosen result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public enum DebugLevel { None = 0 }
        public static DebugLevel debugLevel { get; set; }
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        // Host-side: the result the next Show answers with, and how many times Show was called.
        public static ShowResult NextResult { get; set; } = ShowResult.Finished;
        public static int ShowCount { get; private set; }
        static Advertisement() { Host.OnReset += () => { isInitialized = false; NextResult = ShowResult.Finished; ShowCount = 0; debugLevel = DebugLevel.None; }; }

        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
        public static bool IsReady(string placementId) => isInitialized;
        public static void Show(string placementId, ShowOptions options)
        {
            ShowCount++;
            options?.resultCallback?.Invoke(NextResult);
        }
    }
}
