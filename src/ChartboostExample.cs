using UnityEngine;
using ChartboostSDK;

/// <summary>
/// The game's wrapper of the Chartboost SDK: hasInterstitial and hasAds (the rewarded video) are
/// polled from the SDK each frame; a dismissed ad reports "success" and is cached again, and a failed
/// one reports "fail".
/// </summary>
public class ChartboostExample : MonoBehaviour {

    [HideInInspector]
    public bool hasInterstitial, hasAds;

    public delegate void onAdsCallback(string result);

    private onAdsCallback cb;

    public void onInit(string appID, string appSignature, onAdsCallback callback)
    {
        cb = callback;

        Chartboost.CreateWithAppId(appID, appSignature);
        // Removed first so that a second onInit does not report every result twice.
        Chartboost.didDismissInterstitial -= didDismissInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didFailToLoadInterstitial -= didFailToLoad;
        Chartboost.didFailToLoadInterstitial += didFailToLoad;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoad;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoad;
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

	// Update is called once per frame
	void Update () {
        hasInterstitial = Chartboost.hasInterstitial(CBLocation.Default);
        hasAds = Chartboost.hasRewardedVideo(CBLocation.Default);
	}

    public void showAds()
    {
        Chartboost.showInterstitial(CBLocation.Default);
    }

    public void showAdsReward()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);
    }

    void didDismissInterstitial(CBLocation location)
    {
        Chartboost.cacheInterstitial(location);
        cb("success");
    }

    void didDismissRewardedVideo(CBLocation location)
    {
        Chartboost.cacheRewardedVideo(location);
        cb("success");
    }

    void didFailToLoad(CBLocation location, CBImpressionError error)
    {
        cb("fail");
    }
}
