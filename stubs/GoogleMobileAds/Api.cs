// Stand-in for the Google Mobile Ads SDK's Unity plugin (GoogleMobileAds.Api): only the calls
// GoogleMobileAdsManager and GoogleMobileAds/iOS/Utils.cs make. Each load builds its native request
// through GoogleMobileAds.iOS.Utils.BuildAdRequest, as the plugin's iOS client does, and reports on the
// next frame; a loaded ad that is shown logs one line and reports its closing on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender { Unknown, Male, Female }
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public static class MobileAds
    {
        /// <summary>
        /// Does nothing in this stub, while the real MobileAds.Initialize starts the SDK with the
        /// app ID.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public HashSet<string> Keywords = new HashSet<string>();
        public List<string> TestDevices = new List<string>();
        public DateTime? Birthday;
        public Gender? Gender;
        public bool? TagForChildDirectedTreatment;
        public Dictionary<string, string> Extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public Builder SetBirthday(DateTime birthday) { request.Birthday = birthday; return this; }
            public Builder SetGender(Gender gender) { request.Gender = gender; return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { request.TagForChildDirectedTreatment = tag; return this; }
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            public AdRequest Build() { return request; }
        }
    }

    /// <summary>The part that the stand-in's three ad kinds share.</summary>
    public abstract class GoogleAd
    {
        /// <summary>A test may switch readiness off.</summary>
        public static bool ready = true;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        static GoogleAd()
        {
            Host.cleared += () => { ready = true; RewardBasedVideoAd.Instance = new RewardBasedVideoAd(); };
        }

        protected void Load(AdRequest request)
        {
            GoogleMobileAds.iOS.Utils.BuildAdRequest(request);
            Host.NextFrame(() =>
            {
                // Here a load succeeds or fails only by the ready flag, failing with "No fill",
                // where the real SDK requests an ad over the network.
                loaded = ready;
                if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            });
        }

        public bool IsLoaded() { return loaded && ready; }

        protected void Present(string kind)
        {
            if (!IsLoaded()) return;
            loaded = false;
            Debug.Log("AdMob: " + kind + " shown");
            Host.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }

    public class InterstitialAd : GoogleAd
    {
        /// <summary>
        /// The ad unit ID is ignored in this stub; the real SDK loads ads for that unit.
        /// </summary>
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { Load(request); }
        public void Show() { Present("interstitial"); }
    }

    public class RewardBasedVideoAd : GoogleAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        public void LoadAd(AdRequest request, string adUnitId) { Load(request); }
        public void Show() { Present("rewarded video"); }
    }

    public class BannerView : GoogleAd
    {
        public bool visible;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { Load(request); }
        /// <summary>
        /// Show and Hide only set visible and log here; the real banner shows or hides a native
        /// view.
        /// </summary>
        public void Show() { visible = true; Debug.Log("AdMob: banner shown"); }
        public void Hide() { visible = false; Debug.Log("AdMob: banner hidden"); }
    }
}
