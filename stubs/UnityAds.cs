// Stand-in for the Unity Ads service (not on these machines): ready after Initialize; showing an ad
// plays it to the end and answers Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool isReady(string zoneId = null)
        {
            return initialized;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + zoneId + " shown");
            options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
