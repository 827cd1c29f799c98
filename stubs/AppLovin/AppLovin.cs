// Stand-in for the AppLovin ad SDK's Unity plugin: only the calls AppLovinManager makes. An
// interstitial is ready once preloaded after init, and the SDK loads the next one itself; showing it
// logs one line and, on the next frame, sends the listener object "HIDDENINTER" by name.
using UnityEngine;

public static class AppLovin
{
    /// <summary>A test may switch readiness off.</summary>
    public static bool ready = true;
    static string sdkKey, listener;
    static bool initialized, preloaded;

    static AppLovin()
    {
        Host.cleared += () => { ready = true; sdkKey = listener = null; initialized = preloaded = false; };
    }

    public static void SetSdkKey(string key) { sdkKey = key; }
    public static void InitializeSdk() { initialized = !string.IsNullOrEmpty(sdkKey); }
    public static void PreloadInterstitial() { preloaded = initialized; }
    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
    public static bool HasPreloadedInterstitial() { return preloaded && ready; }

    public static void ShowInterstitial()
    {
        if (!HasPreloadedInterstitial()) return;
        Debug.Log("AppLovin: interstitial shown");
        Host.NextFrame(() => GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", "HIDDENINTER"));
    }
}
