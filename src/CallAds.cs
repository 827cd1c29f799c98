/*
 * Routes UI button handlers to an AdsManager and appends each result string it reports to one Text
 * log, with a prefix naming which callback fired. Start hands over three callbacks; every show
 * handler passes adsCallback to updateCallback before its show call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CallAds : MonoBehaviour
{
    public AdsManager ads;
    public Text txt;
    // Start is called before the first frame update
    void Start()
    {
        ads.callInitAds(adsCallback);
        ads.callInitBanner(bannerCallback);
        ads.onShow30SecondsAds(adsAutoCallback);
    }

    public void onClickShowAds() {
        // Re-registers the general callback before the request, as the other show handlers do, so
        // the result lands in the log unprefixed.
        ads.updateCallback(adsCallback);
        ads.onClickShowAds();
    }
    public void onClickShowAdsOnce() {
        ads.updateCallback(adsCallback);
        ads.onClickShowAdsOnce();
    }
    public void onClickBannerShow() {
        ads.onClickShowHideBanner(true);
    }
    public void onClickBannerHide() {
        ads.onClickShowHideBanner(false);
    }
    public void onClickInterstitial() {
        ads.updateCallback(adsCallback);
        ads.onClickShowInterstitial();
    }
    public void onClickRewardVideo() {
        ads.updateCallback(adsCallback);
        ads.onClickShowRewardAds();
    }

    private void adsCallback(string result) {
        txt.text += result + "\n";
    }

    private void bannerCallback(string result) {
        txt.text += "Banner : " + result + "\n";
    }

    private void adsAutoCallback(string result) {
        txt.text += "Auto Interstitial : " + result + "\n";
    }

    public void onClickAdsOnceType(string str) {
        ads.updateCallback(adsCallback);
        ads.onClickShowAdsOnceTest(str);
    }

    public void onClearText() {
        // Only the log text is cleared; callbacks handed over stay as they were.
        txt.text = string.Empty;
    }

}
