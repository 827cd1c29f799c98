/*
 * Drives the program from the console, with Host in the place of Unity's player loop. Main hands
 * each typed line to Run, which turns it into calls on Host (Load, Frame, Run, Pause) or on the
 * scene's objects (a Button's onClick, a Text's text). Host.Register is fed one builder per scene
 * by Scenes.Register, and load calls the matching builder. Each builder makes plain GameObjects,
 * adds the game's scripts, fills their public fields and wires button listeners to them. Every
 * scene except AdsTest and Particles first calls Core, which builds the Manager only when none is
 * found.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part that Unity would, and no more. It registers a builder for each
/// scene, loads scene 0 (or the scene named as its argument) and reads commands from standard input
/// until it ends: click NAME, wait SECONDS, show, load SCENE, pause, resume.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        // The first scene goes through Run as a "load" line, so it is echoed and gets its first
        // frame just like a typed load; with no argument the scene is "Title".
        Run("load " + (args.Length > 0 ? args[0] : "Title"));
        string line;
        // ReadLine gives null only at the end of input, which ends the loop; an empty line is not
        // null and reaches Run, which ignores it.
        while ((line = System.Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        // Splitting into at most 2 parts keeps all text after the first space as one argument, so
        // "click Buy Now" gives "Buy Now"; the outer Trim makes the command words[0] even with
        // leading spaces.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        // A blank or all-space line leaves words[0] empty and returns here, before anything is
        // echoed.
        if (words[0] == "") return;
        System.Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "click":
                // A button answers only while its object is active.
                Button button = GameObject.Find(arg)?.GetComponent<Button>();
                // The result is null when no active object has that name or the object has no
                // Button, and the ?. carries that null through.
                if (button == null) System.Console.WriteLine("no active button " + arg);
                else button.onClick.Invoke();
                break;
            case "wait":
                // InvariantCulture reads "0.5" the same on any machine; an empty or non-numeric
                // argument makes float.Parse throw, and nothing in Run catches it.
                Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "show":
                // activeInHierarchy also skips children of an inactive parent whose own flag is
                // on, such as the labels inside a hidden panel.
                foreach (GameObject g in Host.objects.Where(g => g.activeInHierarchy))
                {
                    Text text = g.GetComponent<Text>();
                    // Newlines become " | " so each object takes one output line: a Text holding
                    // "12\n34" on Gold prints "Gold: 12 | 34".
                    System.Console.WriteLine(text == null ? g.name : g.name + ": " + text.text.Replace("\n", " | "));
                }
                break;
            case "load":
                // As in Unity, the scene's first frame runs before any input.
                Host.Load(arg);
                Host.Frame();
                break;
            case "pause":
                Host.Pause(true);
                break;
            case "resume":
                Host.Pause(false);
                break;
            default:
                System.Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }
}

/// <summary>
/// The scenes, built in code with only the objects and fields that the scripts use, wired as the
/// scripts imply.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name given here is a name that "load" accepts, and Host calls the paired builder to
    /// build that scene.
    /// </summary>
    public static void Register()
    {
        Host.Register("Title", TitleScene);
        Host.Register("Lobby", LobbyScene);
        Host.Register("Shop", ShopScene);
        Host.Register("Gameplay", GameplayScene);
        Host.Register("AdsTest", AdsTestScene);
        Host.Register("Particles", ParticlesScene);
    }

    /// <summary>
    /// The parent is set before SetActive, and a null parent leaves the object at the root; active
    /// false gives an object that starts hidden.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// The listener is added at build time even when the button starts inactive, so it works as
    /// soon as something activates it; click in Run only finds it while active.
    /// </summary>
    static GameObject Button(string name, Transform parent, UnityAction action, bool active = true)
    {
        GameObject g = Make(name, parent, active);
        g.AddComponent<Button>().onClick.AddListener(action);
        return g;
    }

    static SphereCollider Sphere(GameObject g, Vector3 center, float radius, bool trigger)
    {
        SphereCollider sphere = g.AddComponent<SphereCollider>();
        sphere.center = center;
        sphere.radius = radius;
        sphere.isTrigger = trigger;
        return sphere;
    }

    /// <summary>An inactive object that the scripts copy and show; the copy removes itself.</summary>
    static GameObject Template(string name, bool ultimate)
    {
        // Inactive so the template itself never shows; Ultiparticle is added when ultimate is
        // true, otherwise ParticleDestroy.
        GameObject g = Make(name, null, false);
        if (ultimate) g.AddComponent<Ultiparticle>();
        else g.AddComponent<ParticleDestroy>();
        return g;
    }

    /// <summary>The object kept across scenes: Manager with its 7 sources (0 music, 1-6 effects),
    /// clips and config, and the ads. Scene 0 makes it first; other scenes make it if it is missing.</summary>
    static void Core()
    {
        // An existing Manager is reused as it is, so a later scene build neither makes a second
        // one nor resets its hero array, clips or config.
        if (Object.FindObjectOfType<Manager>() != null) return;
        GameObject m = Make("Manager");
        for (int i = 0; i < 7; i++)
        {
            m.AddComponent<AudioSource>();
        }
        Manager manager = m.AddComponent<Manager>();
        // Five hero flags, four music clips "music0" to "music3", eight effect clips "effect0" to
        // "effect7".
        manager.hero = new bool[5];
        manager.audioBG = Clips("music", 4);
        manager.audioEffect = Clips("effect", 8);
        manager.config = Resources.Load<TextAsset>("config");
        manager.ads = Ads();
    }

    static AdsManager Ads()
    {
        // Reused when present, so the AdsTest scene and Core share one AdsManager if both have
        // run.
        AdsManager found = Object.FindObjectOfType<AdsManager>();
        if (found != null) return found;
        GameObject a = Make("AdsManager");
        AdsManager ads = a.AddComponent<AdsManager>();
        ads.chartboot = a.AddComponent<ChartboostExample>();
        ads.applovin = a.AddComponent<AppLovinManager>();
        ads.admob = a.AddComponent<GoogleMobileAdsManager>();
        // This helper gets no field; UnityAdsHelper.instance finds it through FindObjectOfType on
        // its first read.
        a.AddComponent<UnityAdsHelper>();
        return ads;
    }

    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = new AudioClip { name = name + i };
        }
        return clips;
    }

    static void TitleScene()
    {
        Core();
        Make("Link").AddComponent<linkscene>();
        Title title = Make("Title").AddComponent<Title>();
        title.bigest = 1.1f;
        title.smallest = 0.9f;
        title.transfrom = 0.005f;
        GameObject hero = Make("Hero");
        // randomskin's heromet is the Renderer on the same Hero object.
        hero.AddComponent<randomskin>().heromet = hero.AddComponent<Renderer>();
        Make("Spinner").AddComponent<rotatefix>();
    }

    static void LobbyScene()
    {
        Core();
        // The lambdas below capture link, and each calls link.Beep() before its own action.
        linkscene link = Make("Link").AddComponent<linkscene>();
        GameObject ui = Make("Lobby");
        Lobbyscript lobby = ui.AddComponent<Lobbyscript>();
        lobby.gold = Label("Gold", ui.transform);
        lobby.bs = Label("BestScore", ui.transform);
        lobby.muteBGM = Make("MusicOff", ui.transform, false);
        lobby.muteEffect = Make("EffectsOff", ui.transform, false);
        // Reward starts inactive, so "click Reward" finds nothing until some script activates it.
        lobby.reward = Button("Reward", ui.transform, () => { link.Beep(); lobby.showrewardads(); }, false);
        lobby.howto = HowTo(ui.transform, lobby);
        // The same panel builder is used by the Shop scene, where it starts active; here it starts
        // hidden inside the lobby.
        lobby.shop = ShopPanel(ui.transform, false);
        // Order per click: sound, then adspluss, then the scene change.
        Button("Play", ui.transform, () => { link.Beep(); link.adspluss(); link.GotoPlay(); });
        Button("Shop", ui.transform, () => { link.Beep(); lobby.shopopen(); });
        Button("ShopScene", ui.transform, () => { link.Beep(); link.GotoShop(); });
        Button("Help", ui.transform, () => { link.Beep(); lobby.showhow(); });
        Button("Music", ui.transform, () => { link.Beep(); lobby.CloseBGM(); });
        Button("Effects", ui.transform, () => { link.Beep(); lobby.CloseEffect(); });
    }

    static GameObject HowTo(Transform parent, Lobbyscript lobby)
    {
        // The panel starts hidden while its children are active, so they all appear with it; only
        // Back is also inactive on its own.
        GameObject panel = Make("HowTo", parent, false);
        Toturialscript tutorial = panel.AddComponent<Toturialscript>();
        tutorial.how = Label("HowText", panel.transform);
        tutorial.hand = Make("Hand", panel.transform);
        tutorial.fixone = Make("HandHome", panel.transform).transform;
        tutorial.coin = new[] { Make("Coin1", panel.transform), Make("Coin2", panel.transform), Make("Coin3", panel.transform) };
        tutorial.MyAnim = Make("TutorialHero", panel.transform).AddComponent<Animator>();
        // The method groups are bound to this tutorial instance, so Forward and Back act on this
        // panel's script.
        tutorial.btn1 = Button("Forward", panel.transform, tutorial.forwardbtn);
        tutorial.btn2 = Button("Back", panel.transform, tutorial.backbtn, false);
        Button("CloseHelp", panel.transform, lobby.hidehow);
        return panel;
    }

    static GameObject ShopPanel(Transform parent, bool active)
    {
        GameObject panel = Make("ShopPanel", parent, active);
        Shopscript shop = panel.AddComponent<Shopscript>();
        // shop.shop is the panel itself, whether it sits in the lobby or at the root of the Shop
        // scene.
        shop.shop = panel;
        shop.hero = Make("ShopHero", panel.transform).AddComponent<Renderer>();
        shop.gold = Label("ShopGold", panel.transform);
        shop.price = Label("Price", panel.transform);
        shop.buyinfo = Make("BuyInfo", panel.transform);
        // Selected starts hidden, while Buy and Select start visible.
        shop.activebtn = Make("Selected", panel.transform, false);
        shop.buybtn = Button("Buy", panel.transform, shop.buy);
        shop.selectbtn = Button("Select", panel.transform, shop.select);
        Button("Next", panel.transform, shop.ChangeRight);
        Button("Prev", panel.transform, shop.ChangeLeft);
        Button("Close", panel.transform, shop.shopclose);
        return panel;
    }

    static void ShopScene()
    {
        Core();
        linkscene link = Make("Link").AddComponent<linkscene>();
        // Here the shop panel is at the root, active, with no Lobbyscript around it.
        ShopPanel(null, true);
        Button("Lobby", null, () => { link.Beep(); link.GotoLobby(); });
    }

    static void GameplayScene()
    {
        Core();
        linkscene link = Make("Link").AddComponent<linkscene>();
        Gameplayscript game = Make("Game").AddComponent<Gameplayscript>();
        game.Bg = Make("Background").AddComponent<SpriteRenderer>();

        // The fighter, tagged Player, with a trigger sphere on each side; the attack rays start
        // outside them, and rightcheck is turned so that -rightcheck.right points right.
        GameObject body = Make("Player");
        body.tag = "Player";
        body.transform.position = new Vector3(0, -2, -2);
        Player player = body.AddComponent<Player>();
        player.myAnim = body.AddComponent<Animator>();
        // Each trigger sphere spans 0.5 to 2.5 units out on its side (1.5 ± 1), so the check
        // points at ±2.6 lie just beyond them.
        player.RS = Sphere(body, new Vector3(1.5f, 0, 0), 1f, true);
        player.LS = Sphere(body, new Vector3(-1.5f, 0, 0), 1f, true);
        player.rightcheck = Make("RightCheck", body.transform).transform;
        player.rightcheck.localPosition = new Vector3(2.6f, 0, 0);
        player.rightcheck.localEulerAngles = new Vector3(0, 180, 0);
        player.leftcheck = Make("LeftCheck", body.transform).transform;
        player.leftcheck.localPosition = new Vector3(-2.6f, 0, 0);
        player.checkradius = 5f;
        game.heromet = Make("HeroBody", body.transform).AddComponent<Renderer>();
        player.hand = new[] { Make("HandR", body.transform), Make("HandL", body.transform) };
        // Both fields refer to one array, so a hand object replaced through either is seen by both
        // scripts.
        game.hand = player.hand;
        game.weapon = new[] { Make("WeaponPointR", body.transform), Make("WeaponPointL", body.transform) };
        player.cam = Make("Camera").AddComponent<Camera>();
        // The camera sits 11 units behind the player on z (-13 against -2).
        player.cam.transform.position = new Vector3(0, 0, -13);
        player.Life = new[] { Make("Life1"), Make("Life2"), Make("Life3") };
        player.showpar1 = Make("Aura1");
        player.showpar2 = Make("Aura2");
        player.showpar3 = Make("Aura3");
        player.showpar4 = Make("Aura4");
        // Both are inactive templates carrying Ultiparticle; the four auras are plain active
        // objects.
        player.particle2 = Template("UltimateParticle", true);
        player.showpar5 = Template("UltimateFlash", true);
        player.stuner = Make("Stun", null, false);
        player.pic = Make("ComboTint").AddComponent<Image>();

        // The combo pop-up: Player shows its object and count; Comboscript moves and hides it.
        GameObject combo = Make("Combo", null, false);
        Comboscript comboscript = combo.AddComponent<Comboscript>();
        comboscript.player = player;
        comboscript.all = combo;
        // The count label is a child of the combo object and is also comboscript.text, so Player's
        // writes and Comboscript's moves act on one object.
        player.combotextcount = Label("ComboCount", combo.transform);
        comboscript.text = player.combotextcount.gameObject;
        comboscript.pic1 = Make("ComboPic1", combo.transform);
        comboscript.pic2 = Make("ComboPic2", combo.transform);
        comboscript.ne = Make("ComboLeft").transform;
        // The pop-up's two places are mirror points, x -3 and x 3 at height 2.
        comboscript.ne.position = new Vector3(-3, 2, 0);
        comboscript.po = Make("ComboRight").transform;
        comboscript.po.position = new Vector3(3, 2, 0);
        player.combotext = combo;
        player.comboscript = comboscript;

        MonsterManager monsters = Make("Monsters").AddComponent<MonsterManager>();
        monsters.player = player;
        monsters.gold = Label("Gold", null);
        monsters.bestscore = Label("Best", null);
        monsters.score = Label("Score", null);
        // The Skill button starts hidden and its grey copy visible; player and monsters hold the
        // same two objects.
        monsters.ultimateicon = Button("Skill", null, player.skillbutton, false);
        monsters.ultimateicon2 = Make("SkillGrey");
        player.btnskill = monsters.ultimateicon;
        player.btnskill2 = monsters.ultimateicon2;
        // One hit template is shared by all 14 monsters.
        GameObject hit = Template("HitParticle", false);
        monsters.monster = new GameObject[14];
        for (int i = 0; i < 14; i++)
        {
            GameObject m = Make("Monster" + (i + 1), null, false);
            // The tag is lowercase "monster", unlike "Player" above; each monster gets a solid
            // sphere of radius 1.5, not a trigger.
            m.tag = "monster";
            Sphere(m, Vector3.zero, 1.5f, false);
            monsterAI ai = m.AddComponent<monsterAI>();
            ai.myAnim = m.AddComponent<Animator>();
            ai.particle = hit;
            ai.gamescript = game;
            ai.monmanager = monsters;
            // Alternates by index: Monster1 has 1, Monster2 has 2, Monster3 has 1, and so on.
            ai.hpmax = i % 2 + 1;
            ai.point = 10;
            ai.drop = 5;
            ai.speedmin = 3f;
            ai.speedmax = 5f;
            ai.minscale = 1f;
            // minscale equals maxscale, so every monster has scale 1; speed lies between 3 and 5.
            ai.maxscale = 1f;
            // Each monster owns a hidden coin child, Coin1 to Coin14.
            ai.coin = Make("Coin" + (i + 1), m.transform, false);
            monsters.monster[i] = m;
        }

        // The result panel starts above its pos and slides down to it.
        GameObject panel = Make("ResultPanel");
        panel.transform.position = new Vector3(0, 500, 0);
        Result result = panel.AddComponent<Result>();
        // ResultPos keeps the position it gets at creation; the panel starts at height 500 above
        // it.
        result.pos = Make("ResultPos").transform;
        result.gameplay = game;
        // Index 0 is the gold label and index 1 the score label.
        result.score = new[] { Label("ResultGold", panel.transform), Label("ResultScore", panel.transform) };
        result.bgblack = Make("Shade", null, false);
        result.end = Make("EndPanel", panel.transform, false);
        // Retry and Home sit inside EndPanel, which starts hidden, so they are clickable only once
        // it is shown; both reset before changing scene.
        Button("Retry", result.end.transform, () => { result.ResetGame(); link.GotoPlay(); });
        Button("Home", result.end.transform, () => { result.ResetGame(); link.GotoLobby(); });
        player.result = panel;

        // Resume and Quit live in the hidden pause panel, while the Pause button itself stays at
        // the root.
        player.pause = Make("PausePanel", null, false);
        Button("Resume", player.pause.transform, player.unpause);
        Button("Quit", player.pause.transform, () => { result.ResetGame(); link.GotoLobby(); });
        Button("Pause", null, player.pausemode);
        // The two touch areas send attacks left and right to the player.
        game.touchL = Button("TouchLeft", null, player.AtkLeft);
        game.touchR = Button("TouchRight", null, player.AtkRight);
    }

    /// <summary>
    /// No Core call here, so no Manager is made; Ads reuses an AdsManager left from an earlier
    /// scene or makes one.
    /// </summary>
    static void AdsTestScene()
    {
        GameObject panel = Make("CallAds");
        CallAds call = panel.AddComponent<CallAds>();
        call.ads = Ads();
        call.txt = Label("Log", panel.transform);
        Button("ShowAds", panel.transform, call.onClickShowAds);
        Button("ShowOnce", panel.transform, call.onClickShowAdsOnce);
        // The foreach variable is new on each pass, so each button's lambda passes its own network
        // name.
        foreach (string network in new[] { "chartboost", "chartboostreward", "applovin", "unity", "admob" })
        {
            Button(network, panel.transform, () => call.onClickAdsOnceType(network));
        }
        Button("Interstitial", panel.transform, call.onClickInterstitial);
        Button("RewardVideo", panel.transform, call.onClickRewardVideo);
        Button("BannerShow", panel.transform, call.onClickBannerShow);
        Button("BannerHide", panel.transform, call.onClickBannerHide);
        Button("Clear", panel.transform, call.onClearText);
    }

    static void ParticlesScene()
    {
        // No Core call; the prefabs from Host.Asset get their particle scripts here, as Template
        // does in Gameplay.
        Managerparticle particles = Make("Particles").AddComponent<Managerparticle>();
        particles.prefabParticle = Host.Asset("Particle");
        particles.prefabParticle.AddComponent<ParticleDestroy>();
        particles.prefabParticle2 = Host.Asset("UltiParticle");
        particles.prefabParticle2.AddComponent<Ultiparticle>();
        Button("AddParticle", null, particles.onClickAddParticle);
        Button("AddParticle2", null, particles.onClickAddParticle2);
    }
}
