/*
 * Handles the player's attacks, combo, camera and health. AtkLeft and AtkRight cast rays sideways
 * from the check points, damage every object tagged monster along the ray and raise the combo.
 * They also drive the animator, the particle objects, the music clip and the camera's zoom and
 * turn; a ray that hits nothing resets the combo and stuns the player for half a second. The stun
 * flag blocks new actions until waitclear, wait or the ultimate clears it. Update eases the camera
 * toward cammove and cammovey every frame, and Takedamage removes a life and resets the combo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public int hp;
    /// <summary>
    /// cammove is the target camera z position and cammovey the target yaw in degrees; Update moves
    /// the camera toward both every frame.
    /// </summary>
    public float checkradius,delay,speed,cammove,cammovey,savepos,zoomspeed;
    /// <summary>
    /// combocount counts every hit without limit; combo follows it but stops at 100, which keeps
    /// the tint, zoom and speed formulas in range.
    /// </summary>
    public int combo, combocount;
    public Transform rightcheck, leftcheck;
    private Vector3 left,right;
    public Vector3 startcam;
    public LayerMask monstertarget;
    public Camera cam;
    public SphereCollider RS, LS;
    /// <summary>
    /// stun also works as an action lock: it is set at the start of each attack or ultimate and
    /// cleared by waitclear, wait or the end of useultimate.
    /// </summary>
    public bool death, stun,cammovenow,ulticheck;
    public Animator myAnim;
    public GameObject particle1, particle2, showpar1, showpar2, showpar3, showpar4, showpar5, stuner ,pause,result;
    public Comboscript comboscript;
    public GameObject[] Life, hand;
    public GameObject weaponR, weaponL, combotext, btnskill, btnskill2;
    public Text combotextcount;
    public Image pic;
    void Start()
    {
        ulticheck = false; zoomspeed = 0.1f;
        cammovey = 0f;
        cammove = -13f;
        
        combo = 0;
        if (showpar1.activeSelf) showpar1.SetActive(false);
        if (showpar2.activeSelf) showpar2.SetActive(false);
        if (showpar3.activeSelf) showpar3.SetActive(false);
        if (showpar4.activeSelf) showpar4.SetActive(false);
        speed = 2f; delay = 0.209f; death = false; stun = false;
        hp = 3;
        left = transform.TransformDirection(Vector3.right) * 1f;
        right = transform.TransformDirection(Vector3.left) * 1f;
        cammovenow = false;
    }
    void Update()
    {
        if (!stun && stuner.activeSelf) stuner.SetActive(false);
        // rotation.y is the quaternion's y component, not an angle; once the yaw passes about four
        // degrees either way, the target yaw goes back to 0, so turns from attacks spring back.
        if (cam.transform.rotation.y < -0.035f || cam.transform.rotation.y > 0.035f) cammovey = 0f;
        // With the default zoomspeed of 0.1, the camera covers 10% of the remaining distance to z
        // = cammove each frame while keeping its x and y.
        cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(cam.transform.position.x, cam.transform.position.y, cammove), zoomspeed);
        // Turns 17% of the way to the target yaw each frame, so both of these easings depend on
        // frame rate.
        cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, Quaternion.Euler(0, cammovey, 0), 0.17f);
    }
    void OnDrawGizmos()
    {
       
    }
    public void AtkRight()
    {
        // Attacks only while alive, in Playing status and not locked by stun.
        if (!death && Manager.instance.playerstatus == Manager.Player_Status.Playing && !stun)
        {
            myAnim.SetBool("hit", false);
            stun = true;
            // Animation speed grows with combo: combo 50 gives 2 + 0.5 = 2.5.
            myAnim.SetFloat("speed", speed + combo / 100f);
            myAnim.SetBool("atkright", true);
            // Every object on the ray is handled, not only the first; the ray starts at rightcheck
            // and runs along -rightcheck.right for checkradius.
            RaycastHit[] hits = Physics.RaycastAll(rightcheck.position, -rightcheck.right, checkradius);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.gameObject.tag == "monster")
                {
                    combocount++;
                    // Up to 100, combo follows combocount. At exactly 100 the music switches to
                    // audioBG[3], and from 50 to 99 showpar3 and showpar4 appear. Past 100, combo
                    // stays at 100 and showpar1 and showpar2 replace 3 and 4.
                    if (combocount <= 100)
                    {
                        combo = combocount;
                        if (combo == 100)
                        {
                            Manager.instance.sounds[0].clip = Manager.instance.audioBG[3];
                            Manager.instance.sounds[0].Play();
                        }
                        else if (combo >= 50)
                        {
                            if (!showpar3.activeSelf) showpar3.SetActive(true);
                            if (!showpar4.activeSelf) showpar4.SetActive(true);
                        }
                    }
                    else
                    {
                        if (!showpar1.activeSelf) showpar1.SetActive(true);
                        if (!showpar2.activeSelf) showpar2.SetActive(true);
                        if (showpar3.activeSelf) showpar3.SetActive(false);
                        if (showpar4.activeSelf) showpar4.SetActive(false);
                    }
                    // On every tenth combo the camera zooms in: combo 50 gives z = -13 + 1.25 =
                    // -11.75, and 100 gives -10.5.
                    if (combo % 10 == 0) cammove = -13 + 2.5f * combo / 100;
                    comboscript.direc = 1;
                    comboscript.Activecombo();
                    hits[i].collider.gameObject.GetComponent<monsterAI>().DamageIncome();
                    myAnim.SetBool("hit", true);
                    // Right hits turn the camera to positive yaw, 4 + 4 * combo / 100 degrees;
                    // combo 50 gives 6.
                    cammovey = 4f + 4f * combo / 100f;
                }
                // Runs once for every object the ray hit, tagged or not, so the tint matches the
                // combo after this hit.
                changecolor();
            }
            // Only an empty ray counts as a miss; hits on untagged objects neither raise nor reset
            // the combo. A miss resets the combo, puts the music back on audioBG[2] unless it is
            // already playing, hides all four effects, zooms out to -13 and starts wait's
            // half-second stun.
            if (hits.Length <= 0)
            {
                combocount = 0; combo = 0;
                if (Manager.instance.sounds[0].clip != Manager.instance.audioBG[2])
                {
                    Manager.instance.sounds[0].clip = Manager.instance.audioBG[2];
                    Manager.instance.sounds[0].Play();
                }
                if (showpar1.activeSelf) showpar1.SetActive(false);
                if (showpar2.activeSelf) showpar2.SetActive(false);
                if (showpar3.activeSelf) showpar3.SetActive(false);
                if (showpar4.activeSelf) showpar4.SetActive(false);
                cammove = -13 + 2.5f * combo / 100;
              
                StartCoroutine(wait());
                comboscript.reset();
            }
            else StartCoroutine(waitclear());
            // The counter appears from a combo of 2 and shows combocount, which can go past 100.
            if (combo >= 2)
            {
                combotextcount.text = combocount.ToString();
                if (!combotext.activeSelf) combotext.SetActive(true);
            }
            else if (combotext.activeSelf) combotext.SetActive(false);
        }
    }
    public void AtkLeft()
    {
        if (!death && Manager.instance.playerstatus == Manager.Player_Status.Playing && !stun)
        {
            myAnim.SetBool("hit", false);
            stun = true;
            // The left attack speeds up half as fast as the right one: combo 50 gives 2.25.
            myAnim.SetFloat("speed", speed + combo / 200f);
            myAnim.SetBool("atkleft", true);
            // Starts at leftcheck and points along rightcheck.right, the opposite of AtkRight's
            // direction.
            RaycastHit[] hits = Physics.RaycastAll(leftcheck.position, rightcheck.right, checkradius);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.gameObject.tag == "monster")
                {
                    combocount++;
                    if (combocount <= 100)
                    {
                        combo = combocount;
                        if (combo == 100)
                        {
                            Manager.instance.sounds[0].clip = Manager.instance.audioBG[3];
                            Manager.instance.sounds[0].Play();
                        }
                        else if (combo >= 50)
                        {
                            if (!showpar3.activeSelf) showpar3.SetActive(true);
                            if (!showpar4.activeSelf) showpar4.SetActive(true);
                        }
                    }
                    else
                    {
                        if (!showpar1.activeSelf) showpar1.SetActive(true);
                        if (!showpar2.activeSelf) showpar2.SetActive(true);
                        if (showpar3.activeSelf) showpar3.SetActive(false);
                        if (showpar4.activeSelf) showpar4.SetActive(false);
                    }
                    if (combo % 10 == 0) cammove = -13 + 2.5f * combo / 100;
                    comboscript.direc = 0;
                    comboscript.Activecombo();
                    hits[i].collider.gameObject.GetComponent<monsterAI>().DamageIncome();
                    myAnim.SetBool("hit", true);
                    // Left hits turn the camera to negative yaw; combo 50 gives -6 degrees.
                    cammovey = -4f + (-4f * combo / 100f);
                }
                changecolor();
            }
            if (hits.Length <= 0)
            {
                combocount = 0; combo = 0;
                if (Manager.instance.sounds[0].clip != Manager.instance.audioBG[2])
                {
                    Manager.instance.sounds[0].clip = Manager.instance.audioBG[2];
                    Manager.instance.sounds[0].Play();
                }
                if (showpar1.activeSelf) showpar1.SetActive(false);
                if (showpar2.activeSelf) showpar2.SetActive(false);
                if (showpar3.activeSelf) showpar3.SetActive(false);
                if (showpar4.activeSelf) showpar4.SetActive(false);
                cammove = -13 + 2.5f * combo / 100;
                comboscript.reset();
                StartCoroutine(wait());
            }
            else StartCoroutine(waitclear());
            if (combo >= 2)
            {
                combotextcount.text = combocount.ToString();
                if (!combotext.activeSelf) combotext.SetActive(true);
            }
            else if (combotext.activeSelf) combotext.SetActive(false);
        }
    }
    public void changecolor()
    {
        // Integer division picks one tint for each band of ten: combo 0 to 9 is case 0, 35 is case
        // 3 and 100 is case 10. Because combo stops at 100, every value has a case.
        switch (combo / 10)
        {
            case 0: pic.color = new Color32(150, 0, 150, 150); break;
            case 1: pic.color = new Color32(100, 0, 255, 150); break;
            case 2: pic.color = new Color32(0, 0, 255, 150); break;
            case 3: pic.color = new Color32(0, 100, 255, 150); break;
            case 4: pic.color = new Color32(0, 255, 255, 150); break;
            case 5: pic.color = new Color32(0, 255, 100, 150); break;
            case 6: pic.color = new Color32(0, 255, 0, 150); break;
            case 7: pic.color = new Color32(100, 255, 0, 150); break;
            case 8: pic.color = new Color32(255, 255, 0, 150); break;
            case 9: pic.color = new Color32(255, 60, 0, 150); break;
            case 10: pic.color = new Color32(255, 0, 0, 150); break;
        }
    }
    public void skillbutton()
    {
        // The alive, status and stun checks happen inside the coroutine, so pressing the button
        // while locked does nothing.
        StartCoroutine(useultimate());
    }
    public void pausemode()
    {
        if (!pause.activeSelf)
        {
            pause.SetActive(true);
            Manager.instance.playerstatus = Manager.Player_Status.Pause;
            // A time scale of 0 also freezes the WaitForSeconds delays in running coroutines until
            // unpause sets it back to 1.
            Time.timeScale = 0f;
        }
    }
    public void unpause()
    {
        if (pause.activeSelf)
        {
            pause.SetActive(false);
            Manager.instance.playerstatus = Manager.Player_Status.Playing;
            Time.timeScale = 1f;
        }
    }
    IEnumerator useultimate()
    {
        // Uses the same gate as the attacks, so it cannot start during a stun or a pause.
        if (!death && Manager.instance.playerstatus == Manager.Player_Status.Playing && !stun)
        {
            ulticheck = true;
            stun = true;
            if (btnskill.activeSelf) btnskill.SetActive(false);
            if (!btnskill2.activeSelf) btnskill2.SetActive(true);
            // At half speed, the scaled 0.4-second wait lasts about 0.8 seconds of real time.
            Time.timeScale = 0.5f;
            myAnim.SetBool("ultimate", true);
            // Zooms in to z = -8 during the wind-up, then returns to the combo zoom at the faster
            // 0.3 rate for 0.2 seconds.
            cammove = -8f;
            yield return new WaitForSeconds(0.4f);
            Time.timeScale = 1f;
            GameObject obj = Instantiate(particle2);
            obj.SetActive(true);
            GameObject obj2 = Instantiate(showpar5);
            obj2.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            Manager.instance.sounds[1].Play();
            zoomspeed = 0.3f;
            cammove = -13 + 2.5f * combo / 100;
            yield return new WaitForSeconds(0.2f);
            zoomspeed = 0.1f;
            // Two fixed 20-unit rays go in the same directions as AtkLeft and AtkRight. Unlike a
            // normal attack, an empty ray does not reset the combo, and no particle objects or
            // camera yaw change.
            RaycastHit[] hits = Physics.RaycastAll(leftcheck.position, rightcheck.right, 20f);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.gameObject.tag == "monster")
                {
                    combocount++;
                    if (combocount <= 100)
                    {
                        combo = combocount;
                        if (combo == 100)
                        {
                            Manager.instance.sounds[0].clip = Manager.instance.audioBG[3];
                            Manager.instance.sounds[0].Play();
                        }
                    }
                    if (combo % 10 == 0) cammove = -13 + 2.5f * combo / 100;
                    comboscript.direc = 0;
                    comboscript.Activecombo();
                    hits[i].collider.gameObject.GetComponent<monsterAI>().DamageIncome();
                    myAnim.SetBool("hit", true);
                }
                changecolor();
            }
            RaycastHit[] hits2 = Physics.RaycastAll(rightcheck.position, -rightcheck.right, 20f);
            for (int i = 0; i < hits2.Length; i++)
            {
                if (hits2[i].collider.gameObject.tag == "monster")
                {
                    combocount++;
                    if (combocount <= 100)
                    {
                        combo = combocount;
                        if (combo == 100)
                        {
                            Manager.instance.sounds[0].clip = Manager.instance.audioBG[3];
                            Manager.instance.sounds[0].Play();
                        }
                    }
                    if (combo % 10 == 0) cammove = -13 + 2.5f * combo / 100;
                    comboscript.direc = 1;
                    comboscript.Activecombo();
                    hits2[i].collider.gameObject.GetComponent<monsterAI>().DamageIncome();
                    myAnim.SetBool("hit", true);
                }
                changecolor();
            }
            myAnim.SetBool("ultimate", false);
            Time.timeScale = 1f;
            // The lock is lifted here directly; neither waitclear nor wait runs after an ultimate.
            stun = false;
            if (combo >= 2)
            {
                combotextcount.text = combocount.ToString();
                if (!combotext.activeSelf) combotext.SetActive(true);
            }
            else if (combotext.activeSelf) combotext.SetActive(false);
            ulticheck = false;
        }
    }
    IEnumerator waitclear()
    {
        // The lock lifts at once; delay shrinks with combo, so combo 100 gives 0.209 - 0.1045 =
        // 0.1045.
        stun = false;
        delay = 0.209f - 0.209f * combo / 200;
        // After 0.15 seconds the attack flags are cleared so the next attack animation can start.
        yield return new WaitForSeconds(0.15f);
        cammovenow = true;
        myAnim.SetBool("atkleft", false);
        myAnim.SetBool("atkright", false);
    }
    IEnumerator wait()
    {
        // The stun indicator shows and the yaw target is centred. After 0.5 seconds the attack
        // flags clear, hit is set and the lock lifts; Update then hides the indicator.
        if (!stuner.activeSelf) stuner.SetActive(true);
        cammovey = 0f;
        yield return new WaitForSeconds(0.5f);
        myAnim.SetBool("atkleft", false);
        myAnim.SetBool("atkright", false);
        myAnim.SetBool("hit", true);
        stun = false;
    }
    public void Takedamage()
    {
        // The icon at the new hp index is hidden, so from 3 the icons go Life[2], Life[1],
        // Life[0]. At 0 the status becomes Result, the die animation plays and both hands hide;
        // later calls skip this block but still reset the combo.
        if (hp > 0)
        {
            hp--;
            Life[hp].SetActive(false);
            if (hp <= 0)
            {
                death = true;
                Manager.instance.playerstatus = Manager.Player_Status.Result;
                myAnim.SetBool("die", true);
                hand[0].SetActive(false);
                hand[1].SetActive(false);
            }
        }
        // Any damage resets the combo, music, effects and zoom as a miss does, but without the
        // stun.
        combocount = 0; combo = 0;
        if (Manager.instance.sounds[0].clip != Manager.instance.audioBG[2])
        {
            Manager.instance.sounds[0].clip = Manager.instance.audioBG[2];
            Manager.instance.sounds[0].Play();
        }
        if (showpar1.activeSelf) showpar1.SetActive(false);
        if (showpar2.activeSelf) showpar2.SetActive(false);
        if (showpar3.activeSelf) showpar3.SetActive(false);
        if (showpar4.activeSelf) showpar4.SetActive(false);
        cammove = -13 + 2.5f * combo / 100;
        comboscript.reset();
        if (combotext.activeSelf) combotext.SetActive(false);
    }
}
