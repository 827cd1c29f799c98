// Stand-in for the Unity Ads SDK: only the calls UnityAdsHelper makes. An ad is ready after
// Initialize; showing it logs one line and gives its result to the callback on the next frame.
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
        /// <summary>A test may switch readiness off.</summary>
        public static bool ready = true;
        static bool initialized;

        static Advertisement()
        {
            Host.cleared += () => { ready = true; initialized = false; };
        }

        public static void Initialize(string gameId) { initialized = !string.IsNullOrEmpty(gameId); }
        public static bool IsReady() { return initialized && ready; }

        public static void Show(ShowOptions options)
        {
            bool shown = IsReady();
            if (shown) Debug.Log("Unity Ads: video shown");
            Host.NextFrame(() => options.resultCallback?.Invoke(shown ? ShowResult.Finished : ShowResult.Failed));
        }
    }
}
