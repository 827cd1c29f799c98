/*
 * Holds the game state that lives across scenes: gold, the chosen hero, unlocked heroes, best
 * score, ad counters, mute flags and the audio sources, reached through a singleton that is found
 * on first use. Start reads a JSON config for the starting money, sets defaults and wires the ad
 * callbacks. It then overwrites those defaults from the save file if one loads, applies the mute
 * flags to seven audio sources and keeps the object alive across scene loads. Save and Load map
 * these fields to a Saveclass, stored as JSON passed through Encryptor in playerInfo.txt.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;
using SimpleJSON;

public class Manager : MonoBehaviour
{
    static Manager _instance;

    /// <summary>
    /// When no reference is cached, the getter searches the loaded scene for a Manager; if none
    /// exists it returns null, and every Manager.instance.x access elsewhere would then throw.
    /// </summary>
    public static Manager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Manager>();
            }
            return _instance;
        }
    }

    public int gold, herochoose, bestscore, adscount ,adsrewardcount;
    public enum Player_Status { Playing, Pause, Died, Result, Adswait };
    public Player_Status playerstatus;
    public int countskill;
    public bool[] hero;
    public bool muteEffect, muteBGM;
    public AudioSource[] sounds;
    public AudioClip[] audioBG,audioEffect;
    public AdsManager ads;
    public TextAsset config;
    private JSONNode jsondata;
    private Encryptor enc = new Encryptor();

    private void Start()
    {
        jsondata = JSON.Parse(config.text);
        adscount = 0;
        // hero[0] starts unlocked and heroes 1 to 4 start locked, so the array assigned in the
        // inspector needs at least five entries.
        hero[0] = true;
        for (int i =1 ; i<5 ; i++)
        {
            hero[i] = false;
        }
        gold = 0;
        playerstatus = Player_Status.Playing;
        // Replaces any inspector assignment with this object's AudioSource components in component
        // order; code in the document uses indices 0 to 6, so seven sources are expected.
        sounds = GetComponents<AudioSource>();
        ads.callInitAds(new AdsManager.onAdsCallback(adsCallbacktest));
        ads.callInitBanner(new AdsManager.onAdsCallback(adsCallback));
        ads.onShow30SecondsAds(new AdsManager.onAdsCallback(adsAutoCallback));
        // Starting gold comes from the config's game_start_money key, but a successful Load below
        // overwrites it.
        gold = jsondata["game_start_money"].AsInt;
        // Any exception while reading or decoding the save is logged, and the defaults set above
        // stay in place.
        try
        {
            Load();
        }
        catch (Exception e)
        {
            Debug.Log("Save file could not be loaded");
        }
        // Applied after Load so that the saved mute flags, not the inspector values, take effect.
        sounds[0].mute = muteBGM;
        sounds[1].mute = muteEffect;
        sounds[2].mute = muteEffect;
        sounds[3].mute = muteEffect;
        sounds[4].mute = muteEffect;
        sounds[5].mute = muteEffect;
        sounds[6].mute = muteEffect;
        DontDestroyOnLoad(this.gameObject);
    }

    public void Save()
    {
        Saveclass sc = new Saveclass();
        sc.gold = gold;
        sc.hero = hero;
        sc.bestscore = bestscore;
        sc.herochoose = herochoose;
        sc.muteEffect = muteEffect;
        sc.muteBGM = muteBGM;
        sc.adscount = adscount;
        sc.adsrewardcount = adsrewardcount;
        // Writes the whole file again on every call, replacing the previous save.
        File.WriteAllText(Application.persistentDataPath + "/playerInfo.txt", enc.Encrypt(JsonUtility.ToJson(sc), "Keyword"));
    }
    public void Load()
    { 
        Saveclass sc = new Saveclass();
        Debug.Log(Application.persistentDataPath);
        // With no save file, every field keeps the value it already had.
        if (File.Exists(Application.persistentDataPath + "/playerInfo.txt"))
        {
            string saved = File.ReadAllText(Application.persistentDataPath + "/playerInfo.txt");
            sc = JsonUtility.FromJson<Saveclass>(enc.Decrypt(saved, "Keyword"));
            gold = sc.gold;
            // hero is replaced by the deserialized array, so its length follows the save and not
            // the inspector.
            hero = sc.hero;
            bestscore = sc.bestscore;
            herochoose = sc.herochoose;
            muteBGM = sc.muteBGM;
            muteEffect = sc.muteEffect;
            adscount = sc.adscount;
            adsrewardcount = sc.adsrewardcount;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// "start" freezes time and pauses; any ending result resumes.
    /// </summary>
    public void adsAutoCallback(string result)
    {
        if(result.Equals("start")) {
            Time.timeScale = 0f;
            playerstatus = Player_Status.Pause;
        }else {
            Time.timeScale = 1f;
            playerstatus = Player_Status.Playing;
        }
    }

    /// <summary>
    /// Both known results resume time and set Playing; any other string leaves the state unchanged.
    /// </summary>
    public void adsCallback(string result)
    {
        
        if (result.Equals("success"))
        { 
            Time.timeScale = 1f;
            playerstatus = Player_Status.Playing;
        } else if (result.Equals("fail"))
        {
            Time.timeScale = 1f;
            playerstatus = Player_Status.Playing;
        }
    }

    public void adsCallbacktest(string result)
    {
    }
}
/// <summary>
/// Marked serializable so that JsonUtility writes its public fields, which mirror the fields
/// Manager saves.
/// </summary>
[System.Serializable]
public class Saveclass
{
    public int gold , herochoose , adscount , adsrewardcount;
    public bool[] hero;
    public int bestscore;
    public bool muteEffect, muteBGM;
}
