// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad shown reports its result through
// ShowOptions.resultCallback: Finished, unless a test sets another.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized;
        internal static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId) { isInitialized = true; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Unity ad shown" + (zoneId == null ? "" : " in zone " + zoneId) + ": " + result);
            options.resultCallback(result);
        }
    }
}
