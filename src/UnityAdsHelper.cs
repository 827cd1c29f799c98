using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's wrapper of Unity Ads: a finished or skipped video reports "success", a failed one
/// "fail".
/// </summary>
public class UnityAdsHelper : MonoBehaviour {

    /// <summary>
    /// Lazy singleton: the first access looks up a UnityAdsHelper in the scene, and later reads
    /// reuse the cached one.
    /// </summary>
    static UnityAdsHelper _instance;

    public static UnityAdsHelper instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UnityAdsHelper>();
            }
            return _instance;
        }
    }

    public delegate void onAdsCallback(string result);

    private onAdsCallback cb;

    public void onInit(string appID, onAdsCallback callback)
    {
        cb = callback;
        Advertisement.Initialize(appID);
    }

    public bool hasAds()
    {
        return Advertisement.IsReady();
    }

    public void showAds()
    {
        Advertisement.Show(new ShowOptions { resultCallback = HandleShowResult });
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Failed)
        {
            cb("fail");
        }
        else
        {
            cb("success");
        }
    }
}
