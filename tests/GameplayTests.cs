/*
 * Drives the Gameplay scene through the World harness to check spawning, strikes, combo tiers,
 * kills, life theft, the ultimate, pause and the result screen. Play always loads Title before
 * Gameplay and caches the scene's Player, MonsterManager and Gameplayscript, because each load
 * replaces them. It leaves spawning off unless asked, so most tests position monsters themselves
 * with Place and then tap or wait. Whether a tap hits then depends only on the side and x the test
 * chose, and results are read back from player fields, Manager state and UI text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : World
{
    Player player;
    MonsterManager monsters;
    Gameplayscript game;

    /// <summary>
    /// Objects from an earlier load are stale, so the three references are refetched after every
    /// Play.
    /// </summary>
    void Play(bool spawning = false)
    {
        Load("Title");
        Load("Gameplay");
        player = Object.FindObjectOfType<Player>();
        monsters = Object.FindObjectOfType<MonsterManager>();
        game = Object.FindObjectOfType<Gameplayscript>();
        monsters.enabled = spawning;
    }

    /// <summary>Shows monster i standing at x on the fighter's line, with the given hp.</summary>
    monsterAI Place(int i, float x, int hp = 100)
    {
        GameObject m = monsters.monster[i];
        m.SetActive(true);
        monsterAI ai = m.GetComponent<monsterAI>();
        // With speed 0 the monster stays where it is put, so the test alone decides when it is in
        // reach.
        ai.speed = 0f;
        ai.hp = hp;
        m.transform.position = new Vector3(x, -2, -2);
        return ai;
    }

    /// <summary>
    /// Looks through Host.objects and checks activeSelf, instead of the GameObject.Find lookup that
    /// Active uses.
    /// </summary>
    static bool Shown(string name) { return Host.objects.Any(g => g.name == name && g.activeSelf); }

    [Fact]
    public void SetupLoadsStageHeroWeaponsAndInterstitialAfterSixPlays()
    {
        Load("Title");
        M.herochoose = 2;
        // With an ad count of 7, entering Gameplay shows one AdMob interstitial and resets the
        // count to 0; hero choice 2 gives the material Character_Texture_3.
        M.adscount = 7;
        Load("Gameplay");
        game = Object.FindObjectOfType<Gameplayscript>();
        Assert.Matches("^stage[12]$", game.Bg.sprite.name);
        Assert.Equal("Character_Texture_3", game.heromet.sharedMaterial.name);
        foreach (GameObject hand in game.hand)
            Assert.Contains(Host.objects, g => g.transform.parent == hand.transform && g.name.StartsWith("Weapon_"));
        Assert.Equal(1, Count("AdMob: interstitial shown"));
        Assert.Equal(0, M.adscount);
    }

    [Fact]
    public void MonstersSpawnOneAtATimeFromEitherSideAndWalkIn()
    {
        Play(true);
        player.RS.enabled = player.LS.enabled = false;
        var sides = new HashSet<float>();
        var channels = new List<int>();
        monsterAI first = null;
        // Runs at most 30 seconds of frames, stopping early once spawns have come from both sides
        // and six sound channels are recorded.
        for (int f = 0; f < 60 * 30 && (sides.Count < 2 || channels.Count < 6); f++)
        {
            var before = monsters.monster.Where(m => m.activeSelf).ToList();
            Host.Frame();
            var spawned = monsters.monster.Where(m => m.activeSelf && !before.Contains(m)).ToList();
            // A frame may activate at most one monster, and each appears at x = 18 or -18.
            Assert.True(spawned.Count <= 1);
            foreach (GameObject m in spawned)
            {
                Assert.Equal(18f, System.Math.Abs(m.transform.position.x));
                sides.Add(m.transform.position.x);
                channels.Add(m.GetComponent<monsterAI>().soundchannal);
                first = first ?? m.GetComponent<monsterAI>();
            }
        }
        Assert.Equal(2, sides.Count);
        // The first spawn uses channel 3, and every spawn stays within 2 to 6.
        Assert.Equal(3, channels[0]);
        Assert.All(channels, c => Assert.InRange(c, 2, 6));
        // By the end of the loop the first monster has walked in from the edge.
        Assert.True(System.Math.Abs(first.transform.position.x) < 18f);
        player.combo = 100;
        while (monsters.delayreduce == 0f) Host.Frame();
        Assert.Equal(0.3f, monsters.delayreduce, 3);
    }

    [Fact]
    public void StrikesHitBuildComboTiersAndMissStuns()
    {
        Play();
        // A monster at x 5 is in reach of TouchRight: combo 1, camera target 4.04, and no Combo
        // display yet.
        Place(1, 5f);
        Click("TouchRight");
        Assert.Equal(1, player.combo);
        Assert.True(player.myAnim.GetBool("atkright") && player.myAnim.GetBool("hit"));
        Assert.False(Active("Combo"));
        Assert.Equal(4.04f, player.cammovey, 3);

        // Count 49 plus one hit gives 50: auras 3 and 4, camera target -11.75, a tinted pic with
        // alpha 150/255, and the Combo display showing "50".
        player.combocount = 49;
        Place(1, 5f);
        Click("TouchRight");
        Assert.Equal(50, player.combo);
        Assert.True(Active("Aura3") && Active("Aura4"));
        Assert.Equal(-11.75f, player.cammove, 3);
        Assert.Equal(new Color(0, 1, 100 / 255f, 150 / 255f), player.pic.color);
        Assert.True(Active("Combo"));
        Assert.Equal("50", Text("ComboCount"));
        Wait(0.1f);
        // Within 0.1 s the camera has moved past z -12.9 and turned.
        Assert.True(player.cam.transform.position.z > -12.9f);
        Assert.True(player.cam.transform.rotation.y > 0f);

        // Reaching 100 switches music to audioBG[3] and turns the pic red.
        player.combocount = 99;
        Place(1, 5f);
        Click("TouchRight");
        Assert.Same(M.audioBG[3], M.sounds[0].clip);
        Assert.Equal(new Color(1, 0, 0, 150 / 255f), player.pic.color);
        Place(1, 5f);
        Click("TouchRight");
        // A further hit leaves combo at 100 while the display shows 101, and the auras swap from 3
        // and 4 to 1 and 2.
        Assert.Equal(100, player.combo);
        Assert.Equal("101", Text("ComboCount"));
        Assert.True(Active("Aura1") && Active("Aura2"));
        Assert.False(Active("Aura3") || Active("Aura4"));

        // Nothing stands on the left, so this tap misses: combo and count drop to 0, Stun appears,
        // music becomes audioBG[2] and the camera target is -13.
        Click("TouchLeft");
        Assert.Equal(0, player.combo);
        Assert.Equal(0, player.combocount);
        Assert.True(Active("Stun"));
        Assert.Same(M.audioBG[2], M.sounds[0].clip);
        Assert.Equal(-13f, player.cammove);
        Assert.False(Active("Combo") || Active("Aura1"));
        // While stunned a hit counts for nothing; after 0.55 s the stun is gone and hits count
        // again.
        Place(1, 5f);
        Click("TouchRight");
        Assert.Equal(0, player.combo);
        Wait(0.55f);
        Assert.False(Active("Stun"));
        Place(1, 5f);
        Click("TouchRight");
        Assert.Equal(1, player.combo);
    }

    [Fact]
    public void KillsGiveScoreGoldSkillAndDoubleFromComboHundred()
    {
        Play();
        int gold = M.gold;
        // With hp 1 one hit kills: score +10, gold +5, skill counter +1, and best follows the
        // score to 10.
        monsterAI a = Place(0, 5f, 1);
        Click("TouchRight");
        Wait(0.15f);
        Assert.Equal(10, game.score);
        Assert.Equal(gold + 5, M.gold);
        Assert.Equal(1, M.countskill);
        Assert.Equal("10", Text("Score"));
        Assert.Equal((gold + 5).ToString(), Text("Gold"));
        Assert.Equal("10", Text("Best"));
        Assert.True(Shown("HitParticle"));
        Assert.True(a.myAnim.GetBool("Death"));
        // The dying monster moves within 0.3 s and is inactive by 0.7 s.
        Vector3 at = a.transform.position;
        Wait(0.3f);
        Assert.NotEqual(at.x, a.transform.position.x);
        Wait(0.4f);
        Assert.False(a.gameObject.activeSelf);

        // At combo 100 a kill pays double (score 10 to 30, gold +10 more), and the skill counter
        // goes from 49 to 0 and lights the Skill button.
        player.combocount = player.combo = 100;
        M.countskill = 49;
        Place(2, 5f, 1);
        Click("TouchRight");
        Wait(0.15f);
        Assert.Equal(30, game.score);
        Assert.Equal(gold + 15, M.gold);
        Assert.Equal(0, M.countskill);
        Assert.True(Active("Skill"));
        Assert.False(Active("SkillGrey"));
        Wait(1.5f);
        Assert.False(Shown("HitParticle"));
    }

    [Fact]
    public void ReachingMonsterStealsALifeAndTheThirdStealKills()
    {
        Play();
        // A monster at x 3 reaches the player on the next frame: hp drops to 2, Life3 disappears,
        // combo resets and the monster stops to pick.
        player.combocount = player.combo = 5;
        monsterAI a = Place(0, 3f);
        Host.Frame();
        Assert.Equal(2, player.hp);
        Assert.False(Active("Life3"));
        Assert.Equal(0, player.combo);
        Assert.True(a.stop && a.myAnim.GetBool("Pick"));
        // After 0.25 s it shows a coin and retreats; by 1.25 s it is inactive.
        Wait(0.25f);
        Assert.True(a.coin.activeSelf && a.retreat);
        Wait(1f);
        Assert.False(a.gameObject.activeSelf);

        // Two more thefts, one from each side, take hp to 0: death, the Result status, and the
        // hands and last life hidden.
        Place(2, -3f);
        Host.Frame();
        Place(4, 3f);
        Host.Frame();
        Assert.Equal(0, player.hp);
        Assert.True(player.death && player.myAnim.GetBool("die"));
        Assert.Equal(Manager.Player_Status.Result, M.playerstatus);
        Assert.False(Active("HandR") || Active("HandL") || Active("Life1"));
        // After death a tap leaves the combo count at 0.
        Place(6, 5f);
        Click("TouchRight");
        Assert.Equal(0, player.combocount);
    }

    [Fact]
    public void UltimateSlowsTimeThenStrikesBothSides()
    {
        Play();
        Place(0, 12f);
        Place(2, -12f);
        monsters.ultimateicon.SetActive(true);
        // The skill halves time and greys its button until the strike.
        Click("Skill");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(player.ulticheck);
        Assert.False(Active("Skill"));
        Assert.True(Active("SkillGrey"));
        // Once time returns to 1 the ultimate effects show; 0.35 s later both monsters, at x 12
        // and -12, are counted as hits.
        Wait(0.85f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("UltimateParticle") && Shown("UltimateFlash"));
        Wait(0.35f);
        Assert.Equal(2, player.combocount);
        Assert.False(player.ulticheck || player.stun);
        Wait(1f);
        Assert.False(Shown("UltimateParticle") || Shown("UltimateFlash"));
    }

    [Fact]
    public void PauseStopsTimeAndRefusesStrikes()
    {
        Play();
        Place(0, 5f);
        // Pause stops time completely and a tap on a reachable monster is ignored; Resume restores
        // both and hides the panel.
        Click("Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Manager.Player_Status.Pause, M.playerstatus);
        Click("TouchRight");
        Assert.Equal(0, player.combo);
        Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Manager.Player_Status.Playing, M.playerstatus);
        Assert.False(Active("PausePanel"));
        Click("TouchRight");
        Assert.Equal(1, player.combo);
    }

    [Fact]
    public void ResultSavesBestCountsUpAndEndButtonsLeave()
    {
        Play();
        M.gold = 100;
        M.bestscore = 20;
        // A score of 50 beats the best of 20, and Takedamage at hp 1 ends the run.
        game.score = 50;
        player.hp = 1;
        player.Takedamage();
        // After 51 frames the result panel has slid into place, and the new best is already saved,
        // since Load reads back 50.
        Wait(51 * Host.frameLength);
        Assert.True(Active("Shade"));
        Assert.True(GameObject.Find("ResultPanel").transform.localPosition.y <= 0f);
        M.bestscore = 0;
        M.Load();
        Assert.Equal(50, M.bestscore);
        // 25 frames later the totals are still counting up (gold between 1 and 99, score 0); 1.5 s
        // later they show 100 and 50.
        Wait(25 * Host.frameLength);
        Assert.InRange(int.Parse(Text("ResultGold")), 1, 99);
        Assert.Equal("0", Text("ResultScore"));
        Wait(1.5f);
        Assert.Equal("100", Text("ResultGold"));
        Assert.Equal("50", Text("ResultScore"));
        Click("Retry");
        Wait(0.05f);
        Assert.Equal(Manager.Player_Status.Playing, M.playerstatus);
        Assert.Equal(0, Object.FindObjectOfType<Gameplayscript>().score);
        // Retry reloads the scene, so the player must be looked up again before a second death.
        player = Object.FindObjectOfType<Player>();
        player.hp = 1;
        player.Takedamage();
        Wait(3f);
        Click("Home");
        Wait(0.05f);
        Assert.True(Active("Lobby"));
        Assert.Equal(Manager.Player_Status.Playing, M.playerstatus);
    }
}
