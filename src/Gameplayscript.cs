/*
 * Sets up a play session when the scene starts. It picks one of two background sprites at random
 * and applies the character material that matches Manager.instance.herochoose. It then spawns a
 * random weapon prefab into each of the two hands. It also reads the shared adscount on Manager:
 * once the count is above six, it requests an interstitial and resets the count to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gameplayscript : MonoBehaviour
{
    public int score;
    public int ran;
    public Renderer heromet;
    public GameObject[] weapon, weaponchoose, hand;
    public GameObject touchL, touchR;
    public SpriteRenderer Bg;
    void Start()
    {
        // With int bounds, Random.Range excludes the maximum, so stage is 0 or 1 and both cases
        // below are covered.
        int stage = Random.Range(0, 2); 
        switch (stage)
        {
            case 0:
                Bg.sprite = Resources.Load<Sprite>("object/background/gameplayscene/stage1");
                break;
            case 1:
                Bg.sprite = Resources.Load<Sprite>("object/background/gameplayscene/stage2");
                break;
        }
        score = 0;
        // Material files are numbered from 1, so herochoose 0 loads Character_Texture_1.
        heromet.sharedMaterial = Resources.Load<Material>("player/FBX/Materials/Character_Texture_" + (Manager.instance.herochoose + 1));
        // ran is 0 to 19, giving prefab names Weapon_1 to Weapon_20; each hand is rolled on its
        // own, so both hands can get the same weapon.
        ran = Random.Range(0, 20);
        Instantiate(Resources.Load<GameObject>("object/Weapon/Fbx/Weapon_" + (ran + 1).ToString()),
                       weapon[0].transform.position, weapon[0].transform.rotation, hand[0].transform);
        ran = Random.Range(0, 20);
        Instantiate(Resources.Load<GameObject>("object/Weapon/Fbx/Weapon_" + (ran + 1).ToString()),
                       weapon[1].transform.position, weapon[1].transform.rotation, hand[1].transform);
        if (Manager.instance.adscount > 6)
        {
            Manager.instance.ads.onClickShowInterstitial();
            Manager.instance.adscount = 0;
        }
    }
}
