/*
 * Plays a combo popup. Activecombo places the group near one of two anchor transforms, picks a
 * sideways drift, sizes the text and pictures by player.combo and zeroes counters i and j. Update
 * then runs two frame counters: j drives 28 frames of movement and scaling before the object hides
 * itself, and i drives a 12-frame text pop.
 */
using UnityEngine;
using UnityEngine.UI;

public class Comboscript : MonoBehaviour
{
    public Player player;
    public float now;
    public float change;
    public float bigest;
    public float xran;
    public GameObject text;
    public GameObject pic1;
    public GameObject pic2;
    public GameObject all;
    public Transform ne;
    public Transform po;
    public Vector2 monpos;
    public Color colors;
    public int i;
    public int j;
    public int direc;
    bool checkbig;
    // Start is called before the first frame update
    void Start()
    {
        direc = 0;
        j = 0;
        i = 10;
        checkbig = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Frames 0–19 grow the group toward 1.1 scale and chase monpos, first set 200 units above;
        // at frame 20 monpos is retargeted 20 units below the current spot.
        if (j < 20)
        {
            all.transform.localScale = Vector3.Lerp(all.transform.localScale,new Vector3(1.1f,1.1f,1),0.1f);
            transform.position = Vector3.Lerp(all.transform.position, monpos, 0.2f);
            j++;
            if(j == 20)
            {
                monpos = new Vector2(all.transform.position.x + xran,all.transform.position.y - 20f);
            }
        }
        else if(j < 28)
        {
            j++;
            all.transform.localScale = Vector3.Slerp(all.transform.localScale, new Vector3(1f, 1f, 1f), 0.05f);
            transform.position = Vector3.Slerp(all.transform.position, monpos, 0.2f);
        }
        else
        {
            // After 28 frames the object deactivates, so Update stops until it is enabled again.
            if (gameObject.activeSelf)
                gameObject.SetActive(false);
        }
        // Frames 0–5 hold the text at bigest, frames 6–11 at change; a Lerp with t of 1 returns
        // the target outright.
        if (i < 6)
        {
            i++;
            text.transform.localScale = Vector3.Lerp(text.transform.localScale, new Vector3(bigest, bigest, 1),1f);
        }
        else if(i < 12)
        {
            i++;
            text.transform.localScale = Vector3.Lerp(text.transform.localScale, new Vector3(change, change, 1), 1f);
        }
    }

    public void Activecombo()
    {

        // A t of 1 makes this an outright set to 0.3 scale.
        all.transform.localScale = Vector3.Lerp(all.transform.localScale, new Vector3(0.3f, 0.3f, 1f), 1f);
        switch(Random.Range(0, 2))
        {
            case (0):
                xran = -10f;
                break;
            case (1):
                xran = 10f;
                break;
        }
        if (direc == 0)
        {
            all.transform.position = new Vector2(Random.Range(ne.position.x - 2f, ne.position.x + 2f), Random.Range(ne.position.y - 2f, ne.position.y + 2f));
        }
        else
        {
            all.transform.position = new Vector2(Random.Range(po.position.x - 2f, po.position.x + 2f), Random.Range(po.position.y - 2f, po.position.y + 2f));
        }
        // xran of ±10 times 4 gives a ±40 sideways offset.
        monpos = new Vector2(all.transform.position.x + xran*4, all.transform.position.y + 200f);
        
        // A text scale of 1 gives bigest 1.3.
        bigest = (text.transform.localScale.x) + 0.3f;
        // A combo of 40 gives 1 + 0.5 × 40 / 100 = 1.2.
        change = 1f +(0.5f) * player.combo/100;
        i = 0;
        j = 0;
        // A combo of 40 gives 3 + 40 × 0.75 / 100 = 3.3.
        pic1.transform.localScale = new Vector3(3f + player.combo * 0.75f / 100, 3f + player.combo * 0.75f / 100, 1);
        pic2.transform.localScale = new Vector3(3f + player.combo * 0.75f / 100, 3f + player.combo * 0.75f / 100, 1);
    }

    public void reset()
    {
        pic1.transform.localScale = new Vector3(3f, 3f, 1f);
        pic2.transform.localScale = new Vector3(3f, 3f, 1f);
        text.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
