/*
 * Runs the lobby screen. On start it matches the two mute indicator objects to the mute state of
 * Manager's audio sources and shows gold and best score. It shows the reward button once
 * adsrewardcount reaches six and may trigger an ad. Its UI handlers toggle the music and effect
 * mutes, saving each change through Manager.Save, and open the shop and how-to panels. The reward
 * flow resets the counter, registers this class's adsCallback with Manager.instance.ads and
 * requests a reward ad; a "success" result adds 50 gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lobbyscript : MonoBehaviour
{
    public GameObject howto, reward;
    public Text gold, bs;
    public GameObject muteBGM;
    public GameObject muteEffect;
    public GameObject shop;
    void Start()
    {
       
        // sounds[0] is the music source; the indicator object is active while it is muted.
        if (Manager.instance.sounds[0].mute && !muteBGM.activeSelf)
            muteBGM.SetActive(true);
        else if (!Manager.instance.sounds[0].mute && muteBGM.activeSelf)
            muteBGM.SetActive(false);
        // sounds[1] stands for every effect source, because CloseEffect keeps sounds[1] through
        // sounds[6] in step.
        if (Manager.instance.sounds[1].mute && !muteEffect.activeSelf)
            muteEffect.SetActive(true);
        else if (!Manager.instance.sounds[1].mute && muteEffect.activeSelf)
            muteEffect.SetActive(false);
        gold.text = Manager.instance.gold.ToString();
        if(howto.activeSelf)
            howto.SetActive(false);
        if (Manager.instance.adsrewardcount >= 6)
            reward.SetActive(true);
        else if (reward.activeSelf) reward.SetActive(false);
        // Runs only on an even, nonzero adscount, such as 2, 4 or 6. Random.Range(0, 10) gives 0
        // to 9, so cases 0 to 3 (a 4 in 10 chance) request an interstitial, case 4 (1 in 10) takes
        // the other ad path, and 5 to 9 show nothing.
        if (Manager.instance.adscount % 2 == 0 && Manager.instance.adscount !=0)
        {
            int ran = Random.Range(0, 10);
            switch(ran)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    Manager.instance.ads.onClickShowInterstitial();
                    break;
                case 4:
                    // Manager's own adsCallback is registered for this ad, so its result only
                    // restores time and Playing status and grants no gold.
                    Manager.instance.ads.updateCallback(new AdsManager.onAdsCallback(Manager.instance.adsCallback));
                    Manager.instance.ads.onClickShowAdsOnce();
                    break;
            }
        }
        bs.text = Manager.instance.bestscore.ToString();
    }
 
    void Update()
    {
    
    }
    public void shopopen()
    {
        if (!shop.activeSelf)
            shop.SetActive(true);
    }
    public void showhow()
    {
        // The interstitial request is made every time the how-to panel is opened, before the panel
        // becomes active.
        Manager.instance.ads.onClickShowInterstitial();
        if (!howto.activeSelf)
            howto.SetActive(true);
    }
    public void hidehow()
    {
        if (howto.activeSelf)
            howto.SetActive(false);
    }
    public void CloseBGM()
    {
        // The current mute flag of sounds[0] decides which way the toggle goes; Manager.muteBGM is
        // kept equal to it so that Save writes the new value.
        if(Manager.instance.sounds[0].mute)
        { 
            Manager.instance.sounds[0].mute = false;
            Manager.instance.muteBGM = false;
            if(muteBGM.activeSelf)
                muteBGM.SetActive(false);
            Manager.instance.Save();
        }
        else
        {
            Manager.instance.sounds[0].mute = true;
            Manager.instance.muteBGM = true;
            if(!muteBGM.activeSelf)
                muteBGM.SetActive(true);
            Manager.instance.Save();
        }
    }
    public void CloseEffect()
    {
        // sounds[1] decides the direction, and all six effect sources (indices 1 to 6) are set
        // together with Manager.muteEffect before saving.
        if (Manager.instance.sounds[1].mute)
        {
            Manager.instance.sounds[1].mute = false;
            Manager.instance.sounds[2].mute = false;
            Manager.instance.sounds[3].mute = false;
            Manager.instance.sounds[4].mute = false;
            Manager.instance.sounds[5].mute = false;
            Manager.instance.sounds[6].mute = false;
            Manager.instance.muteEffect = false;
            if (muteEffect.activeSelf)
                muteEffect.SetActive(false);
            Manager.instance.Save();
        }
        else
        {
            Manager.instance.sounds[1].mute = true;
            Manager.instance.sounds[2].mute = true;
            Manager.instance.sounds[3].mute = true;
            Manager.instance.sounds[4].mute = true;
            Manager.instance.sounds[5].mute = true;
            Manager.instance.sounds[6].mute = true;
            Manager.instance.muteEffect = true;
            if (!muteEffect.activeSelf)
                muteEffect.SetActive(true);
            Manager.instance.Save();
        }
    }
    public void showrewardads()
    {
        // The counter is cleared and the button hidden before the ad is requested; the button
        // comes back only when a later Start finds adsrewardcount at six or more.
        Manager.instance.adsrewardcount = 0;
        reward.SetActive(false);
        // updateCallback is called with this class's adsCallback before the request, so the reward
        // result arrives here and not at Manager's handler.
        Manager.instance.ads.updateCallback(new AdsManager.onAdsCallback(adsCallback));
        Manager.instance.ads.onClickShowRewardAds();
    }
    public void adsCallback(string result)
    {
        
        // Both known results restore timeScale to 1 and set Playing, but only "success" adds 50
        // gold and refreshes the label; any other string changes nothing.
        if (result.Equals("success"))
        {
            Manager.instance.gold += 50;
            gold.text = Manager.instance.gold.ToString();
            Time.timeScale = 1f;
            Manager.instance.playerstatus = Manager.Player_Status.Playing;
        }
        else if (result.Equals("fail"))
        {
            Time.timeScale = 1f;
            Manager.instance.playerstatus = Manager.Player_Status.Playing;
        }
    }
}
