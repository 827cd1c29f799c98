/*
 * Picks one of several ad networks to show an ad and reports the outcome to the game through
 * string callbacks. callInitAds and callInitBanner load a JSON config from Resources once, draw a
 * random entry index and pass that entry's ids to each network, with onEachAdsCallback as the
 * shared result handler for full-screen ads. Each show method resets the shared flags isGotResult,
 * isShowOnce and cntAds, then tries networks in a fixed order. onEachAdsCallback reads those flags
 * to decide whether to chain a second ad, report to cb, or report to cbAutoAds. A timed
 * interstitial runs 30 seconds after onShow30SecondsAds, and OnApplicationPause cancels or
 * reschedules it.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class AdsManager : MonoBehaviour {
    
    public ChartboostExample chartboot;
    public AppLovinManager applovin;
    public GoogleMobileAdsManager admob;

    private onAdsCallback cb;
    private onAdsCallback cbBanner;

    /// <summary>
    /// Entry index drawn at random on each init call; the same index is then read from every
    /// network's array in the config.
    /// </summary>
    private int adsID;

    /// <summary>
    /// Successes counted in the current show cycle; a count of 1 outside show-once mode triggers
    /// the chained second ad.
    /// </summary>
    private int cntAds;
    /// <summary>
    /// Latches on the first success or fail so counting and chaining run once per ad; later events
    /// fall through to the plain forward to cb.
    /// </summary>
    private bool isGotResult;
    /// <summary>
    /// When true, a success is reported at once instead of chaining a second ad.
    /// </summary>
    private bool isShowOnce;
    /// <summary>
    /// Set just before an ad is shown so OnApplicationPause can tell a pause caused by the ad from
    /// the user leaving the app.
    /// </summary>
    private bool isClickShowAds;

    private JSONNode jdConfig;

    public delegate void onAdsCallback(string result);

    public onAdsCallback cbAutoAds;
    /// <summary>
    /// Routes the next result to cbAutoAds instead of cb; cleared as soon as that result is
    /// handled.
    /// </summary>
    private bool isAutoAds;

	// Use this for initialization
	void Start () {
        isGotResult = false;
        isShowOnce = false;
        cntAds = 0;

        // Keeps the manager, its callbacks and its pending Invoke calls alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
	}
	
    public void callInitAds(onAdsCallback callback)
    {
        cb = callback;

        // The parsed config is cached in jdConfig and shared with callInitBanner, so whichever
        // init runs first loads it.
        if (jdConfig == null)
        {
            TextAsset configAsset = (TextAsset)Resources.Load("config", typeof(TextAsset));
            jdConfig = JSON.Parse(configAsset.text);
        }

        int cnt = jdConfig["ads_config"]["chartboot"].Count;
        // Integer Random.Range excludes the upper bound, so with 3 chartboot entries adsID is 0, 1
        // or 2.
        adsID = UnityEngine.Random.Range(0, cnt);

        chartboot.onInit(jdConfig["ads_config"]["chartboot"][adsID]["android"]["app_id"].Value,
            jdConfig["ads_config"]["chartboot"][adsID]["android"]["app_signature"].Value, 
            onEachAdsCallback);

        applovin.onInit(jdConfig["ads_config"]["applovin"][adsID]["key"].Value, 
            onEachAdsCallback);

        UnityAdsHelper.instance.onInit(jdConfig["ads_config"]["unityads"][adsID]["android"]["app_id"].Value,
            this.onEachAdsCallback);

        admob.onInit(jdConfig["ads_config"]["admob"][adsID]["android"]["app_id"].Value,
            this.onEachAdsCallback);

        // The interstitial is set up without a callback, unlike the four networks above.
        admob.onInitInterstitial(jdConfig["ads_config"]["interstitial"][adsID]["android"]["app_id"].Value);
    }

    public void callInitBanner(onAdsCallback callback)
    {
        cbBanner = callback;

        if (jdConfig == null)
        {
            TextAsset configAsset = (TextAsset)Resources.Load("config", typeof(TextAsset));
            jdConfig = JSON.Parse(configAsset.text);
        }

        int cnt = jdConfig["ads_config"]["chartboot"].Count;
        // Redraws adsID from the size of the chartboot array and overwrites the index chosen by
        // callInitAds.
        adsID = UnityEngine.Random.Range(0, cnt);

        admob.onInitBanner(jdConfig["ads_config"]["banner"][adsID]["android"]["app_id"].Value,
            jdConfig["ads_config"]["banner"][adsID]["android"]["position"].Value, 
            this.onBannerCallback);
    }

    /// <summary>
    /// Swaps only the game-side callback; the networks keep calling onEachAdsCallback, which then
    /// forwards to the new cb.
    /// </summary>
    public void updateCallback(onAdsCallback callback)
    {
        cb = callback;
    }

    #region show_ads_related
    /// <summary>
    /// Shows the first ready ad in the order chartboot interstitial, applovin, unity, admob.
    /// isShowOnce is false, so the first success chains a second ad. If none is ready cb gets "No
    /// ads found"; an exception, such as cb being null, is caught and logged.
    /// </summary>
    public void onClickShowAds()
    {
        isGotResult = false;
        isShowOnce = false;
        try
        {
            cntAds = 0;
            if (chartboot.hasInterstitial)
            {
                isClickShowAds = true;
                chartboot.showAds();
            }
            else if (applovin.hasAds)
            {
                isClickShowAds = true;
                applovin.showAds();
            }
            else if (UnityAdsHelper.instance.hasAds())
            {
                isClickShowAds = true;
                UnityAdsHelper.instance.showAds();
            }
            else if (admob.hasAds)
            {
                isClickShowAds = true;
                admob.ShowAds();
            }
            else
            {
                cb("No ads found");
            }
        }
        catch (Exception e)
        {
            Debug.Log("Error from callback not found");
        }
    }
	/// <summary>
	/// Each check is a separate if, so t names one network and only that one is shown; if it is not
	/// ready nothing is shown and no callback is sent.
	/// </summary>
	public void onClickShowAdsOnceTest(string t)
	{
		isGotResult = false;
		isShowOnce = true;
		cntAds = 0;

		if (chartboot.hasInterstitial && t=="chartboostreward")
		{
			isClickShowAds = true;
			chartboot.showAdsReward();
		}
		if (chartboot.hasInterstitial && t=="chartboost")
		{
			isClickShowAds = true;
			chartboot.showAds();
		}
        if (applovin.hasAds && t=="applovin")
        {
            isClickShowAds = true;
            applovin.showAds();
        }
        if (UnityAdsHelper.instance.hasAds() && t=="unity")
        {
            isClickShowAds = true;
            UnityAdsHelper.instance.showAds();
        }
        if (admob.hasAds && t=="admob")
        {
            isClickShowAds = true;
            admob.ShowAds();
        }
	}
    /// <summary>
    /// Same order as onClickShowAds, but cb first receives the chosen network's name and show-once
    /// mode stops a second ad from being chained.
    /// </summary>
    public void onClickShowAdsOnce()
    {
        isGotResult = false;
        isShowOnce = true;
        try
        {
            cntAds = 0;
            if (chartboot.hasInterstitial)
            {
                cb("chartboost");
                isClickShowAds = true;
                chartboot.showAds();
            }
            else if (applovin.hasAds)
            {
                cb("applovin");
                isClickShowAds = true;
                applovin.showAds();
            }
            else if (UnityAdsHelper.instance.hasAds())
            {
                cb("unity");
                isClickShowAds = true;
                UnityAdsHelper.instance.showAds();
            }
			else if (admob.hasAds)
			{
				cb("admobs");
				isClickShowAds = true;
				admob.ShowAds();
			}
            else
            {
                cb("No ads found");
            }
        }
        catch (Exception e)
        {
            Debug.Log("Error from callback not found");
        }
    }

    /// <summary>
    /// Banner visibility goes only through admob; isShow defaults to true.
    /// </summary>
    public void onClickShowHideBanner(bool isShow = true)
    {
        if (isShow)
        {
            admob.ShowBanner();
        }
        else
        {
            admob.HideBanner();
        }
    }

    /// <summary>
    /// Sets the flags for a single admob interstitial but leaves isGotResult and cntAds as they
    /// are.
    /// </summary>
    public void onClickShowInterstitial()
    {
        isShowOnce = true;
        isClickShowAds = true;
		admob.ShowInterstitial();
    }

    /// <summary>
    /// Same fallback order as onClickShowAds, except the first step checks chartboot.hasAds and
    /// plays its reward ad.
    /// </summary>
    public void onClickShowRewardAds()
    {
        isGotResult = false;
        isShowOnce = false;
        try
        {
            cntAds = 0;
            if (chartboot.hasAds)
            {
                isClickShowAds = true;
                chartboot.showAdsReward();
            }
            else if (applovin.hasAds)
            {
                isClickShowAds = true;
                applovin.showAds();
            }
            else if (UnityAdsHelper.instance.hasAds())
            {
                isClickShowAds = true;
                UnityAdsHelper.instance.showAds();
            }
            else if (admob.hasAds)
            {
                isClickShowAds = true;
                admob.ShowAds();
            }
            else
            {
                cb("No ads found");
            }
        }
        catch (Exception e)
        {
            Debug.Log("Error from callback not found");
        }
    }
    #endregion

    /// <summary>
    /// Trace: with isShowOnce false, the first "success" sets cntAds to 1 and schedules
    /// showAdsSecondTime; that clears isGotResult, so the second ad's "success" raises cntAds to 2
    /// and is reported to cb. A "fail" arriving while cntAds is still 1 in that mode is reported as
    /// "success".
    /// </summary>
    private void onEachAdsCallback(string result)
    {
        try
        {
            if (result == "success" && !isGotResult)
            {
                isGotResult = true;
                cntAds ++;
                if (cntAds == 1 && !isShowOnce)
                {
                    // Invoke finds the method by its name string, so renaming showAdsSecondTime
                    // stops the chained ad without any compile error.
                    Invoke("showAdsSecondTime", 0.5f);
                }
                else if (isAutoAds)
                {
                    isAutoAds = false;
                    if (cbAutoAds != null)
                    {
                        cbAutoAds("success");
                    }
                }
                else
                {
                    if (cb != null)
                    {
                        cb("success");
                    }
                }
            }
            else if (result == "fail" && !isGotResult)
            {
                // Latching here stops a second fail or a late success from reaching the counting
                // logic.
                isGotResult = true;
                if (isAutoAds)
                {
                    isAutoAds = false;
                    if (cbAutoAds != null)
                    {
                        cbAutoAds("fail");
                    }
                }
                else
                {
                    if (cb != null)
                    {
                        // A failed second ad still reports the first ad's success.
                        cb(cntAds == 1 && !isShowOnce ? "success" : result);
                    }
                }
            }
            else
            {
                // Other strings, and any success or fail after the latch, are passed to cb
                // unchanged.
                if (cb != null)
                {
                    cb(result);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("Error from callback not found");
        }
    }

    /// <summary>
    /// Anything other than "success" is reported to cbBanner as "fail".
    /// </summary>
    private void onBannerCallback(string result)
    {
        try
        {
            if (result == "success")
            {
                cbBanner("success");
            }
            else if (result == "fail")
            {
                cbBanner("fail");
            }
            else
            {
                cbBanner("fail");
            }
        }
        catch (Exception e)
        {
            Debug.Log("Error from banner callback not found");
        }
    }

    /// <summary>
    /// A random number 0 to 2 picks which of applovin, unity and admob is tried first; chartboot is
    /// never used for the second ad.
    /// </summary>
    private void showAdsSecondTime()
    {
        bool isShow = false;
        int RandomShowID = UnityEngine.Random.Range(0, 3);
        switch (RandomShowID)
        {
            case 0:
                if (applovin.hasAds)
                {
                    isClickShowAds = true;
                    applovin.showAds();
                    isShow = true;
                }
                else if (UnityAdsHelper.instance.hasAds())
                {
                    isClickShowAds = true;
                    UnityAdsHelper.instance.showAds();
                    isShow = true;
                }
                else if (admob.hasAds)
                {
                    isClickShowAds = true;
                    admob.ShowAds();
                    isShow = true;
                }
                break;
            case 1:
                if (UnityAdsHelper.instance.hasAds())
                {
                    isClickShowAds = true;
                    UnityAdsHelper.instance.showAds();
                    isShow = true;
                }
                else if (applovin.hasAds)
                {
                    isClickShowAds = true;
                    applovin.showAds();
                    isShow = true;
                }
                else if (admob.hasAds)
                {
                    isClickShowAds = true;
                    admob.ShowAds();
                    isShow = true;
                }
                break;
            case 2:
                if (admob.hasAds)
                {
                    isClickShowAds = true;
                    admob.ShowAds();
                    isShow = true;
                }
                else if (applovin.hasAds)
                {
                    isClickShowAds = true;
                    applovin.showAds();
                    isShow = true;
                }
                else if (UnityAdsHelper.instance.hasAds())
                {
                    isClickShowAds = true;
                    UnityAdsHelper.instance.showAds();
                    isShow = true;
                }
                break;
        }
        // Cleared after the show call so the second ad's result is processed by onEachAdsCallback.
        isGotResult = false;
        try
        {
            // With no ad to show, the first ad's success is reported directly.
            if (!isShow)
            {
                cb("success");
            }
        }
        catch (Exception e)
        {
            Debug.Log("Error From callback not found");
        }
    }

    #region 30_second_ads_related
    /// <summary>
    /// Each call schedules one more run 30 seconds later; OnApplicationPause cancels all pending
    /// runs.
    /// </summary>
    public void onShow30SecondsAds(onAdsCallback callback)
    {
        cbAutoAds = callback;
        Invoke("show30SecondAds", 30f);
    }

    /// <summary>
    /// Only replaces cbAutoAds; does not schedule anything.
    /// </summary>
    public void update30SecondAdsCallback(onAdsCallback callback)
    {
        cbAutoAds = callback;
    }

    /// <summary>
    /// Show-once and isAutoAds mode make the result go once to cbAutoAds with no chained ad;
    /// cbAutoAds gets "start" first. Half the time chartboot's interstitial is tried with admob's
    /// as fallback, otherwise admob's is used.
    /// </summary>
    private void show30SecondAds()
    {
        try
        {
            isShowOnce = true;
            isAutoAds = true;
            isGotResult = false;
            if (cbAutoAds != null)
            {
                cbAutoAds("start");
            }
            int RandomShowID = UnityEngine.Random.Range(0, 2);
            if (RandomShowID == 0)
            {
                isClickShowAds = true;
                if (chartboot.hasInterstitial)
                {
                    chartboot.showAds();
                }
                else
                {
                    admob.ShowInterstitial();
                }
            }
            else
            {
                isClickShowAds = true;
                admob.ShowInterstitial();
            }
        }
        catch (Exception e)
        {
            Debug.Log("Error From auto ads callback not found");
        }
    }
    #endregion

	/// <summary>
	/// cb receives a status string on every pause and resume. A pause not caused by an ad cancels
	/// the pending auto ad and resuming schedules it again after 3 seconds; after an ad, resuming
	/// only clears isClickShowAds so the next pause is treated as the user's.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
    {
        if (cb != null)
        {
            cb("OnApplicationPause " + pauseStatus + " " + isClickShowAds);
        }
        if (!isClickShowAds)
        {
            if (pauseStatus)
            {
                CancelInvoke("show30SecondAds");
            }
            else
            {
                isClickShowAds = false;
                Invoke("show30SecondAds", 3f);
            }
        }
        else
        {
            if (!pauseStatus)
            {
                isClickShowAds = false;
            }
        }
    }
}
