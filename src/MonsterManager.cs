/*
 * Spawns monsters at a randomized pace. A busy flag gates Update: while the flag is clear and the
 * game is Playing, it picks one of fourteen pooled monster objects. If that monster is idle, it
 * activates it on the next sound channel and starts wait, which clears the flag after a random
 * delay. A higher player combo shortens that delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonsterManager : MonoBehaviour
{
    public GameObject[] monster;
    public GameObject ultimateicon, ultimateicon2;
    public Player player;
    public Text gold, bestscore, score;
    public bool busy;
    public int ran, soundcount;
    public float delayreduce;
    void Start()
    {
        soundcount = 2;
        gold.text = Manager.instance.gold.ToString();
        bestscore.text = Manager.instance.bestscore.ToString();
        busy = true;
        StartCoroutine(wait());
    }

    void Update()
    {
        if (!busy && Manager.instance.playerstatus == Manager.Player_Status.Playing)
        {
            // soundcount runs 3, 4, 5, 6, 2, 3 and so on, advancing on every spawn attempt; Start
            // sets it to 2.
            if (soundcount == 6) soundcount = 2;
            else soundcount++;
            // For example, combo 50 gives 0.15, so wait's range becomes 0.45 to 1.2 seconds; the
            // cap of combo 100 gives 0.3 to 0.9.
            delayreduce = player.combo / 100f * 0.3f;
            busy = true;
            ran = Random.Range(0, 14);

            // If the picked monster is already active, the flag clears at once and another pick is
            // made on the next frame.
            if (!monster[ran].activeSelf)
            {
                monster[ran].GetComponent<monsterAI>().soundchannal = soundcount;
                monster[ran].SetActive(true);
                StartCoroutine(wait());
            }
            else
            {
                busy = false;
            }
        }
    }
 
    IEnumerator wait()
    {
        yield return new WaitForSeconds(Random.Range(0.6f - delayreduce, 1.5f - delayreduce*2));
        busy = false;
    }
}
