/*
 * Drives the ad layer end to end through the World harness: scenes are loaded and buttons clicked
 * by name, then the console log the ad networks write to is counted and matched. Static flags such
 * as Chartboost.ready or GoogleAd.ready are set before Load, so the scene starts with that network
 * unavailable. The tests cover the lobby reward, the order networks are tried in, the per-button
 * log lines, the thirty-second automatic ad and its pause handling, load failures, particles, and
 * how an AdRequest becomes a native request record.
 */
using System;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using GoogleMobileAds.iOS;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : World
{
    /// <summary>
    /// Count splits the log on the phrase, so "rewarded video shown" also matches "video shown";
    /// the sum counts every logged display from any network in this test.
    /// </summary>
    int Shows { get { return Count("video shown") + Count("interstitial shown"); } }

    [Fact]
    public void LobbyRewardRunsTwoAdsThenAddsFiftyGold()
    {
        Load("Title");
        // A counter of 6 on entering the lobby makes Reward appear (MenuTests shows 5 does not).
        M.adsrewardcount = 6;
        Load("Lobby");
        int gold = M.gold;
        Click("Reward");
        // The click hides the button and zeroes the counter at once, before any ad has played.
        Assert.False(Active("Reward"));
        Assert.Equal(0, M.adsrewardcount);
        Wait(0.1f);
        Assert.Equal(1, Count("Chartboost: rewarded video shown"));
        // The first ad alone pays nothing; gold rises only after the second display, within about
        // half a second.
        Assert.Equal(gold, M.gold);
        Wait(0.5f);
        Assert.Equal(2, Shows);
        Assert.Equal(gold + 50, M.gold);
        Assert.Equal((gold + 50).ToString(), Text("Gold"));
    }

    [Fact]
    public void ShowOnceWalksTheWaterfallAndNamesTheNetwork()
    {
        Load("AdsTest");
        Wait(0.1f);
        Click("Clear");
        // Each action runs after one ShowOnce and marks the network just used as not ready, so the
        // next click falls through to the next network; the last no-op leaves all of them off, so
        // the fifth click logs "No ads found".
        Action[] offs = { () => Chartboost.ready = false, () => AppLovin.ready = false, () => Advertisement.ready = false, () => GoogleAd.ready = false, () => { } };
        foreach (Action off in offs)
        {
            Click("ShowOnce");
            Wait(0.1f);
            off();
            Wait(0.05f);
        }
        // Name and "success" pairs in this order fix the waterfall: Chartboost, AppLovin, Unity
        // Ads, then AdMob.
        Assert.Equal("chartboost\nsuccess\napplovin\nsuccess\nunity\nsuccess\nadmobs\nsuccess\nNo ads found\n", Text("Log"));
        Assert.Equal(1, Count("Chartboost: interstitial shown"));
        Assert.Equal(1, Count("AppLovin: interstitial shown"));
        Assert.Equal(1, Count("Unity Ads: video shown"));
        Assert.Equal(1, Count("AdMob: rewarded video shown"));
        Click("ShowAds");
        Click("RewardVideo");
        // 26 is two "No ads found\n" lines of 13 characters each, so only the last two entries are
        // compared: with every network off, ShowAds and RewardVideo both find nothing.
        Assert.Equal("No ads found\nNo ads found\n", Text("Log").Substring(Text("Log").Length - 26));
    }

    [Fact]
    public void AdsTestButtonsLogTheirResultsAndClearEmptiesTheLog()
    {
        Load("AdsTest");
        Wait(0.1f);
        // Loading AdsTest requests a banner, whose result is the first log line.
        Assert.Equal("Banner : success\n", Text("Log"));
        Click("Clear");
        Assert.Equal("", Text("Log"));
        // Each per-network button shows one ad and logs one "success", so five clicks give five
        // displays.
        foreach (string network in new[] { "chartboost", "chartboostreward", "applovin", "unity", "admob" })
        {
            Click(network);
            Wait(0.1f);
        }
        Assert.Equal(5, Shows);
        Assert.Equal(string.Concat(Enumerable.Repeat("success\n", 5)), Text("Log"));
        Click("Clear");
        Click("ShowAds");
        // ShowAds yields two displays (5 to 7) and RewardVideo two more (7 to 9), yet each button
        // adds only one "success", so the log ends with three.
        Wait(0.7f);
        Assert.Equal(7, Shows);
        Click("RewardVideo");
        Wait(0.7f);
        Assert.Equal(9, Shows);
        Click("Interstitial");
        Wait(0.1f);
        Assert.Equal(10, Shows);
        Assert.Equal("success\nsuccess\nsuccess\n", Text("Log"));
        GoogleMobileAdsManager admob = UnityEngine.Object.FindObjectOfType<GoogleMobileAdsManager>();
        Click("BannerShow");
        Assert.True(admob.bannerView.visible);
        Click("BannerHide");
        Assert.False(admob.bannerView.visible);
    }

    [Fact]
    public void AutoAdAfterThirtySecondsFreezesTheGameUntilItCloses()
    {
        Load("Title");
        int frames = 0;
        while (Time.timeScale == 1f && frames++ < 31 * 60) Host.Frame();
        // The freeze must land within two frames of 30 × 60 = 1800.
        Assert.InRange(frames, 30 * 60 - 2, 30 * 60 + 2);
        Assert.Equal(Manager.Player_Status.Pause, M.playerstatus);
        // One more frame closes the ad, restoring time scale 1 and Playing, after exactly one
        // display.
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Manager.Player_Status.Playing, M.playerstatus);
        Assert.Equal(1, Shows);
    }

    [Fact]
    public void AutoAdThatFailsLeavesTheGameRunning()
    {
        // With Chartboost and AdMob unavailable from load, the auto ad fails and nothing is paused
        // at 30.1 s.
        Chartboost.ready = false;
        GoogleAd.ready = false;
        Load("Title");
        Wait(30.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Manager.Player_Status.Playing, M.playerstatus);
    }

    [Fact]
    public void LoadFailureReportsFailAndAFailedSecondAdStillCountsTheFirst()
    {
        Load("AdsTest");
        Wait(0.1f);
        Click("Clear");
        GameObject applovin = UnityEngine.Object.FindObjectOfType<AppLovinManager>().gameObject;
        // A LOADFAILED message sent to the AppLovin object logs "fail" without showing anything.
        applovin.SendMessage("onAppLovinEventReceived", "LOADFAILED");
        Wait(0.6f);
        Assert.Equal(0, Shows);
        Assert.Equal("fail\n", Text("Log"));
        Click("ShowAds");
        while (Shows < 2) Host.Frame();
        applovin.SendMessage("onAppLovinEventReceived", "LOADFAILED");
        Assert.Equal("fail\nsuccess\n", Text("Log"));
    }

    [Fact]
    public void AppPauseCancelsTheAutoAdAndResumeSchedulesOneThreeSecondsLater()
    {
        Load("AdsTest");
        Wait(10f);
        // Ten seconds plus twenty-five while paused passes the 30 s mark with no ad, so pausing
        // cancels the timer.
        Program.Run("pause");
        Wait(25f);
        Assert.Equal(0, Shows);
        Program.Run("resume");
        // After resume the ad appears between 2.9 and 3.1 s.
        Wait(2.9f);
        Assert.Equal(0, Shows);
        Wait(0.2f);
        Assert.Equal(1, Shows);
        Assert.Equal("Banner : success\nOnApplicationPause True False\nOnApplicationPause False False\nAuto Interstitial : start\nAuto Interstitial : success\n", Text("Log"));
    }

    [Fact]
    public void BannerLoadFailureReachesTheCallerAsFail()
    {
        // An unavailable AdMob makes the banner request fail at scene load.
        GoogleAd.ready = false;
        Load("AdsTest");
        Wait(0.1f);
        Assert.Equal("Banner : fail\n", Text("Log"));
    }

    [Fact]
    public void ParticlesSpawnOnClickAndRemoveThemselves()
    {
        Load("Particles");
        Click("AddParticle");
        Click("AddParticle");
        Click("AddParticle2");
        Assert.Equal(2, Host.objects.Count(g => g.name == "Particle"));
        Wait(1.05f);
        // After 1.05 s no UltiParticle remains while both Particle objects are still present; by
        // 1.55 s those are gone too.
        Assert.DoesNotContain(Host.objects, g => g.name == "UltiParticle");
        Assert.Equal(2, Host.objects.Count(g => g.name == "Particle"));
        Wait(0.5f);
        Assert.DoesNotContain(Host.objects, g => g.name == "Particle");
    }

    [Fact]
    public void BuildAdRequestSendsOnlyTheSetFieldsToTheNativeRequest()
    {
        AdRequest request = new AdRequest.Builder().AddKeyword("brawler").AddTestDevice("device-1")
            .SetBirthday(new DateTime(2001, 2, 3)).SetGender(Gender.Female).TagForChildDirectedTreatment(true)
            .AddExtra("color_bg", "000000").Build();
        new InterstitialAd("unit").LoadAd(request);
        // Externs.requests records each native load, so the last entry is this ad's; the birthday
        // arrives as a year, month, day array and the gender as the enum's int.
        NativeRequest sent = Externs.requests.Last();
        Assert.Equal(new[] { "brawler" }, sent.keywords);
        Assert.Equal(new[] { "device-1" }, sent.testDevices);
        Assert.Equal(new[] { 2001, 2, 3 }, sent.birthday);
        Assert.Equal((int)Gender.Female, sent.gender);
        Assert.True(sent.childDirected);
        Assert.Equal("000000", sent.extras["color_bg"]);
        Assert.Equal("unity-3.0.3", sent.requestAgent);

        Load("AdsTest");
        // Loading AdsTest sends a request with no builder fields set: lists come through empty and
        // optional fields null, while the request agent is still filled in.
        NativeRequest plain = Externs.requests.Last();
        Assert.Empty(plain.keywords);
        Assert.Empty(plain.testDevices);
        Assert.Null(plain.birthday);
        Assert.Null(plain.gender);
        Assert.Null(plain.childDirected);
        Assert.Empty(plain.extras);
        Assert.Equal("unity-3.0.3", plain.requestAgent);
    }
}
