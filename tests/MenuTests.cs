/*
 * Checks the Title, Lobby, HowTo and Shop screens by loading scenes and clicking named buttons,
 * then reading Manager fields, UI text and which objects Find can reach. Saved state is proved
 * either by clearing Manager fields and calling Load, or by emptying the Host world and
 * registering the scenes again, so that only the save file remains. Ad timing is checked by
 * loading the lobby many times and counting interstitial log lines.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    [Fact]
    public void BootReadsConfigHidesBannerPulsesTitleThenOpensLobby()
    {
        Load("Title");
        // A first start gives 100 gold and keeps the banner hidden on the title.
        Assert.Equal(100, M.gold);
        Assert.False(M.ads.admob.bannerView.visible);
        Transform title = GameObject.Find("Title").transform;
        float scale = title.localScale.x;
        Wait(0.5f);
        Assert.NotEqual(scale, title.localScale.x);
        // At 4.9 s the title scene is still loaded; by 5.1 s the lobby is up with audioBG[0] and
        // the banner shown.
        Wait(4.4f);
        Assert.Equal(0, Application.loadedLevel);
        Wait(0.2f);
        Assert.True(Active("Lobby"));
        Assert.Same(M.audioBG[0], M.sounds[0].clip);
        Assert.True(M.ads.admob.bannerView.visible);
    }

    [Fact]
    public void ShopAndSwitchesComeBackAfterRestart()
    {
        Load("Lobby");
        Click("Shop");
        Click("Next");
        Click("Buy");
        Click("Select");
        Click("Music");
        // Clearing and re-registering rebuilds everything from empty, so the values below come
        // only from the save: 100 gold spent on hero 1, which is selected, and music muted.
        Host.Clear();
        Scenes.Register();
        Load("Title");
        Assert.Equal(0, M.gold);
        Assert.True(M.hero[1]);
        Assert.Equal(1, M.herochoose);
        Assert.True(M.sounds[0].mute);
        Assert.False(M.sounds[1].mute);
    }

    [Fact]
    public void LobbyShowsProgressOverlaysAndRewardFromSixVisits()
    {
        Load("Title");
        // A reward counter of 5 keeps Reward hidden while 6 shows it; muting channel 1 shows the
        // EffectsOff overlay.
        M.gold = 250; M.bestscore = 42; M.adsrewardcount = 5; M.sounds[1].mute = true;
        Load("Lobby");
        Assert.Equal("250", Text("Gold"));
        Assert.Equal("42", Text("BestScore"));
        Assert.False(Active("MusicOff"));
        Assert.True(Active("EffectsOff"));
        Assert.False(Active("Reward"));
        M.adsrewardcount = 6;
        Load("Lobby");
        Assert.True(Active("Reward"));
    }

    [Fact]
    public void LobbyAdCadenceOnlyOnEvenNonZeroVisits()
    {
        Load("Title");
        foreach (int count in new[] { 0, 3 })
        {
            M.adscount = count;
            for (int i = 0; i < 20; i++) Load("Lobby");
            Wait(0.1f);
            // The leading space matches any network's interstitial line, so 0 and 3 give no ad on
            // any network.
            Assert.Equal(0, Count(" interstitial shown"));
        }
        M.adscount = 2;
        for (int i = 0; i < 40; i++) Load("Lobby");
        Wait(0.1f);
        // Starting from 2, forty loads show interstitials from both AdMob and Chartboost, but
        // neither on every load.
        Assert.InRange(Count("AdMob: interstitial shown"), 1, 39);
        Assert.InRange(Count("Chartboost: interstitial shown"), 1, 39);
    }

    [Fact]
    public void SwitchesMuteAllEffectChannelsAndSaveAtOnce()
    {
        Load("Lobby");
        Click("Effects");
        // Effects mutes channels 1 through 6 and leaves music on channel 0.
        for (int i = 1; i <= 6; i++) Assert.True(M.sounds[i].mute);
        Assert.False(M.sounds[0].mute);
        Assert.True(Active("EffectsOff"));
        Click("Music");
        Assert.True(M.sounds[0].mute && Active("MusicOff"));
        M.muteEffect = false; M.muteBGM = false;
        // Both flags are written on each click, since Load brings them back after being cleared.
        M.Load();
        Assert.True(M.muteEffect && M.muteBGM);
        Click("Effects");
        Click("Music");
        for (int i = 0; i <= 6; i++) Assert.False(M.sounds[i].mute);
        Assert.False(Active("EffectsOff") || Active("MusicOff"));
    }

    [Fact]
    public void HowToStepsForwardBackAndCloses()
    {
        Load("Lobby");
        Click("Help");
        Wait(0.1f);
        Assert.Equal("Attack enemy by tab right side and left side", Text("HowText"));
        Assert.False(Active("Back"));
        Click("Forward");
        Wait(0.1f);
        Assert.Equal("Release super power", Text("HowText"));
        Assert.True(Active("Back"));
        Click("Forward");
        Wait(0.1f);
        Assert.Equal("Avoid enemy stolen stuff", Text("HowText"));
        // On the last page Forward, Coin1 and Hand are hidden; on the first, Back is.
        Assert.False(Active("Forward") || Active("Coin1") || Active("Hand"));
        Click("Back");
        Wait(0.1f);
        Assert.Equal("Release super power", Text("HowText"));
        Assert.True(Active("Forward"));
        Click("CloseHelp");
        Assert.False(Active("HowTo"));
    }

    [Fact]
    public void ShopBrowsesWithWrapBuysWithEnoughGoldAndSelectsOwned()
    {
        Load("Shop");
        // Prev from hero 0 wraps to the last one at 1000; two Next land on hero 1 at 100, which
        // Select refuses because it is unowned.
        Click("Prev");
        Assert.Equal("1000", Text("Price"));
        Click("Next");
        Click("Next");
        Assert.Equal("100", Text("Price"));
        Click("Select");
        Assert.Equal(0, M.herochoose);
        Assert.False(Active("Selected"));
        Click("Next");
        Assert.Equal("400", Text("Price"));
        // 100 gold cannot buy the 400 hero, so gold and ownership stay and BuyInfo appears.
        Click("Buy");
        Assert.Equal(100, M.gold);
        Assert.False(M.hero[2]);
        Assert.True(Active("BuyInfo"));
        Click("Prev");
        Click("Buy");
        Assert.Equal(0, M.gold);
        Assert.Equal("0", Text("ShopGold"));
        Assert.True(M.hero[1]);
        Assert.False(Active("Buy") || Active("BuyInfo"));
        Click("Select");
        Assert.Equal(1, M.herochoose);
        Assert.True(Active("Selected"));
        // Ownership is saved at purchase, so clearing it and loading restores it.
        M.hero[1] = false;
        M.Load();
        Assert.True(M.hero[1]);
    }

    [Fact]
    public void SceneChangesPlayTheirMusicCountAdsAndBeep()
    {
        Load("Lobby");
        // Play sounds audioEffect[0] on channel 2 and raises both ad counters to 1 before the
        // scene changes.
        Click("Play");
        Assert.Same(M.audioEffect[0], M.sounds[2].clip);
        Assert.Equal(1, M.adscount);
        Assert.Equal(1, M.adsrewardcount);
        Wait(0.05f);
        Assert.True(Active("Game"));
        Assert.Same(M.audioBG[2], M.sounds[0].clip);
        Load("Lobby");
        Click("ShopScene");
        Wait(0.05f);
        Assert.True(Active("ShopPanel"));
        Assert.Same(M.audioBG[1], M.sounds[0].clip);
        Click("Lobby");
        Wait(0.05f);
        Assert.True(Active("Play"));
        Assert.Same(M.audioBG[0], M.sounds[0].clip);
    }
}
