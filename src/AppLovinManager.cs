/*
 * Wraps the AppLovin interstitial for AdsManager. onInit sets the key, initialises the SDK,
 * preloads an ad and registers this object as listener; Update copies the preload state into
 * hasAds every frame; and onAppLovinEventReceived turns SDK event strings into "success" or "fail"
 * for the callback given to onInit.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class AppLovinManager : MonoBehaviour {
    
    public Text txt;

    [HideInInspector]
    public bool hasAds;

    private string key;

    public delegate void onAdsCallback(string result);

    private onAdsCallback cb;

	// Use this for initialization
	void Start () {
        hasAds = false;

        TextAsset configAsset = (TextAsset)Resources.Load("config", typeof(TextAsset));
        JSONNode jdConfig = JSON.Parse(configAsset.text);

        key = jdConfig["ads_config"]["applovin"][0]["key"].Value;
    }
    
    public void onInit(string appID, onAdsCallback callback)
    {
        cb = callback;

        AppLovin.SetSdkKey(appID);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        // Registers this object's name so the SDK's events reach it as messages; renaming the
        // object breaks delivery.
        AppLovin.SetUnityAdListener(this.gameObject.transform.name);
    }
	
	// Update is called once per frame
	void Update () {
        if (AppLovin.HasPreloadedInterstitial())
        {
            hasAds = true;
        }
        else
        {
            hasAds = false;
        }
	}

    /// <summary>
    /// Does nothing when no interstitial is preloaded, so no callback follows.
    /// </summary>
    public void showAds()
    {
        if (hasAds)
        {
            AppLovin.ShowInterstitial();
        }
    }

    /// <summary>
    /// Events are matched by substring in this order; VIDEOSTOPPED and HIDDENINTER both report
    /// "success", so one ad can report twice.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("LOADEDINTER"))
        {
        }
        else if (ev.Contains("LOADFAILED"))
        {
            cb("fail");
        }
        else if (ev.Contains("VIDEOBEGAN"))
        {
        }
        else if (ev.Contains("VIDEOSTOPPED"))
        {
            cb("success");
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            cb("success");
        }
    }
}
