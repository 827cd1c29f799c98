// Stand-in for the Chartboost ad SDK: only the calls ChartboostExample makes. An ad is ready once
// cached after CreateWithAppId; showing it logs one line and reports its dismissal on the next frame.
// Showing one that is not cached reports a failure instead.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    /// <summary>
    /// This stub has a single error value; the real SDK's error enum has many more.
    /// </summary>
    public enum CBImpressionError { NoAdFound }

    public static class Chartboost
    {
        /// <summary>A test may switch readiness off.</summary>
        public static bool ready = true;
        static bool started, interstitial, rewardedVideo;
        public static event Action<CBLocation> didDismissInterstitial, didDismissRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;

        static Chartboost()
        {
            Host.cleared += () =>
            {
                ready = true;
                started = interstitial = rewardedVideo = false;
                didDismissInterstitial = didDismissRewardedVideo = null;
                didFailToLoadInterstitial = didFailToLoadRewardedVideo = null;
            };
        }

        public static void CreateWithAppId(string appId, string appSignature) { started = appId != "" && appSignature != ""; }
        public static void cacheInterstitial(CBLocation location) { interstitial = started; }
        public static void cacheRewardedVideo(CBLocation location) { rewardedVideo = started; }
        public static bool hasInterstitial(CBLocation location) { return interstitial && ready; }
        public static bool hasRewardedVideo(CBLocation location) { return rewardedVideo && ready; }

        public static void showInterstitial(CBLocation location)
        {
            Show("interstitial", hasInterstitial(location), location, didDismissInterstitial, didFailToLoadInterstitial);
            interstitial = false;
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Show("rewarded video", hasRewardedVideo(location), location, didDismissRewardedVideo, didFailToLoadRewardedVideo);
            rewardedVideo = false;
        }

        static void Show(string kind, bool cached, CBLocation location, Action<CBLocation> dismissed, Action<CBLocation, CBImpressionError> failed)
        {
            if (cached)
            {
                Debug.Log("Chartboost: " + kind + " shown");
                // In this stub, dismissal fires one frame after the show and no ad appears; the
                // real SDK reports it only when the user closes the ad.
                Host.NextFrame(() => dismissed?.Invoke(location));
            }
            else Host.NextFrame(() => failed?.Invoke(location, CBImpressionError.NoAdFound));
        }
    }
}
