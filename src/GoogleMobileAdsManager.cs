using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game's wrapper of Google Mobile Ads: a rewarded video and an interstitial, both reporting
/// through the onInit callback ("success" when closed, then loaded again; "fail" when none is
/// loaded), and a banner whose load result goes to the banner callback.
/// </summary>
public class GoogleMobileAdsManager : MonoBehaviour {

    [HideInInspector]
    public bool hasAds;

    public BannerView bannerView;

    private RewardBasedVideoAd rewardBasedVideo;
    private InterstitialAd interstitial;
    private string rewardID, interstitialID;

    public delegate void onAdsCallback(string result);

    private onAdsCallback cb;
    private onAdsCallback cbBanner;

    public void onInit(string appID, onAdsCallback callback)
    {
        cb = callback;
        rewardID = appID;

        MobileAds.Initialize(appID);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        // The SDK's instance is shared, so the handler is removed first to be added once.
        rewardBasedVideo.OnAdClosed -= HandleRewardClosed;
        rewardBasedVideo.OnAdClosed += HandleRewardClosed;
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardID);
    }

    public void onInitInterstitial(string id)
    {
        interstitialID = id;
        RequestInterstitial();
    }

    public void onInitBanner(string id, string position, onAdsCallback callback)
    {
        cbBanner = callback;
        bannerView = new BannerView(id, AdSize.Banner, position == "top" ? AdPosition.Top : AdPosition.Bottom);
        bannerView.OnAdLoaded += (sender, args) => cbBanner("success");
        bannerView.OnAdFailedToLoad += (sender, args) => cbBanner(args.Message);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

	// Update is called once per frame
	void Update () {
        hasAds = rewardBasedVideo != null && rewardBasedVideo.IsLoaded();
	}

    public void ShowAds()
    {
        if (hasAds)
        {
            rewardBasedVideo.Show();
        }
        else
        {
            cb("fail");
        }
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            cb("fail");
        }
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialID);
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    private void HandleRewardClosed(object sender, EventArgs args)
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardID);
        cb("success");
    }

    private void HandleInterstitialClosed(object sender, EventArgs args)
    {
        RequestInterstitial();
        cb("success");
    }
}
