/*
 * Controls an enemy that is reused by enabling and disabling. OnEnable resets hp and randomizes
 * scale, speed and spawn side: x 18 facing one way or x -18 facing the other. Update walks it
 * forward, turns and moves it away while retreating, or spins and flings it when dead. Touching
 * the Player damages them and starts a steal-and-retreat coroutine. DamageIncome applies each hit
 * after 0.12 s, picks a hit sound by combo, gives a knockback, and on death awards score, gold and
 * skill charge and hides the enemy after 0.6 s.
 */
using UnityEngine;
using System.Collections;

public class monsterAI : MonoBehaviour {
	public bool right;
	public bool retreat;
	public bool stop;
	public GameObject particle;
	public int hp;
	public int hpmax;
	public int point;
	public int drop;
	public int soundchannal;
	public int pausemove;
	public float speed;
	public float speedmin;
	public float speedmax;
	public float minscale;
	public float maxscale;
	public float random;
	public Animator myAnim;
	public Gameplayscript gamescript;
	public MonsterManager monmanager;
	public float x;
	public GameObject coin;
	Vector3 direction;

	void OnEnable(){
		pausemove = 1;
		myAnim.SetBool ("Pick",false);
		myAnim.SetBool ("Death",false);
		hp = hpmax;
		random = Random.Range (minscale, maxscale);
		gameObject.transform.localScale = new Vector3 (random, random, random);
		speed = Random.Range (speedmin, speedmax);
		stop = false;
		retreat = false;
		// The integer overload of Random.Range excludes its upper bound, so each side is picked
		// with a 0 or 1 roll.
		switch (Random.Range (0, 2)) {
		case 0:
			gameObject.transform.position = new Vector3 (18, -2, Random.Range (-1f, -3f));
			gameObject.transform.localEulerAngles = new Vector3(0,270,0);
			right = false;
			break;
		case 1:
			gameObject.transform.position = new Vector3 (-18, -2, Random.Range (-1f, -3f));
			gameObject.transform.localEulerAngles = new Vector3(0,90,0);
			right = true;
			break;
		}
		// The collider is switched back on here because both player contact and a lethal hit turn
		// it off.
		GetComponent<Collider> ().enabled = true;
	}

	void Update() {
		// pausemove becomes a multiplier of 0 or 1 on walking speed, so enemies freeze while the
		// player's ultimate is active.
		if (monmanager.player.ulticheck) {
			pausemove = 0;
		} else {
			pausemove = 1;
		}
		if (hp <= 0) {
			// Death flight uses the direction and x speed that waitdamage chose; the spin rate is
			// scaled by Time.timeScale.
			transform.Rotate (Vector3.forward * Time.timeScale * 30f);
			transform.position += direction * x * Time.deltaTime;
		} else if (retreat) {
            if (!right) {
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,170,0), Time.deltaTime * 5f);
            } else {
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,190,0), Time.deltaTime * 5f);
            }
			// The move is local while the heading turns, so the enemy curves away and sinks as it
			// turns.
			transform.Translate(new Vector3(0,-0.5f,1) * Time.deltaTime * 5);
        } else if (Manager.instance.playerstatus != Manager.Player_Status.Result) {
			if (!stop) {
				if (hp > 0) {
					transform.Translate (Vector3.forward * Time.deltaTime * speed * pausemove);
				}
			}
		}
	}
	void OnTriggerStay(Collider other) {
		if (other.gameObject.tag == "Player") {
			// The collider is turned off at once so OnTriggerStay does not fire again and repeat
			// the damage.
			GetComponent<Collider>().enabled = false;
			other.gameObject.GetComponent<Player>().Takedamage();
			myAnim.SetBool("Pick",true);
			stop = true;
            StartCoroutine(wait());
		}
    }
	public void DamageIncome() {
		// The collider is turned off as soon as the hit is known to be lethal, so no further hits
		// arrive during the 0.12 s delay. hp itself only drops after that delay.
		if (hp - 1 <= 0) {
			GetComponent<Collider>().enabled = false;
		}
		StartCoroutine(waitdamage());
    }

	IEnumerator waitdamage() {
		yield return new WaitForSeconds (0.12f);
		hp--;
		GameObject go =  Instantiate (particle);
		// Combo bands pick the hit sound: 100 and up, 80 to 99, 40 to 79, and below 40. The clip
		// is only reassigned when it differs from the current one.
		if (monmanager.player.combo >= 100 && Manager.instance.sounds [soundchannal].clip != Manager.instance.audioEffect [5]) {
			Manager.instance.sounds [soundchannal].clip = Manager.instance.audioEffect [5];
		} else if (monmanager.player.combo < 100 && monmanager.player.combo >= 80 && Manager.instance.sounds [soundchannal].clip != Manager.instance.audioEffect [4]) {
			Manager.instance.sounds [soundchannal].clip = Manager.instance.audioEffect [4];
		} else if (monmanager.player.combo < 80 && monmanager.player.combo >= 40 && Manager.instance.sounds [soundchannal].clip != Manager.instance.audioEffect [3]) {
			Manager.instance.sounds [soundchannal].clip = Manager.instance.audioEffect [3];
		} else if (monmanager.player.combo < 40 && Manager.instance.sounds [soundchannal].clip != Manager.instance.audioEffect [1]) {
			Manager.instance.sounds [soundchannal].clip = Manager.instance.audioEffect [2];
		}
		Manager.instance.sounds [soundchannal].Play ();
		go.transform.position = new Vector3 (transform.position.x, transform.position.y + 1.8f, transform.position.z - 0.2f);
		go.SetActive (true);
		if (hp <= 0) {
			// At combo 100 or more, rewards double. For example, point 10 and drop 5 give score
			// +20, gold +10 and skill charge +2.
			if (monmanager.player.combo >= 100) {
				Manager.instance.countskill = Manager.instance.countskill + 2;
				gamescript.score = gamescript.score + (point * 2);
				Manager.instance.gold = Manager.instance.gold + (drop * 2);
			} else {
				Manager.instance.countskill = Manager.instance.countskill + 1;
				gamescript.score = gamescript.score + point;
				Manager.instance.gold = Manager.instance.gold + drop;
			}
			// A skill charge of 50 resets the counter and shows the ultimate icon. While that icon
			// is already showing, the charge keeps growing.
			if (!monmanager.ultimateicon.activeSelf && Manager.instance.countskill >= 50) {
				Manager.instance.countskill = 0;
				monmanager.ultimateicon.SetActive (true);
				if (monmanager.ultimateicon2.activeSelf) {
					monmanager.ultimateicon2.SetActive (false);
				}
			}
			monmanager.gold.text = Manager.instance.gold.ToString ();
			monmanager.score.text = gamescript.score.ToString ();
			if (Manager.instance.bestscore < gamescript.score) {
				Manager.instance.bestscore = gamescript.score;
				monmanager.bestscore.text = gamescript.score.ToString ();
			}
			stop = true;
			myAnim.SetBool ("Death", true);

			StartCoroutine(waithide());
			// Sets a flight speed between 10 and 20. The x part of the direction points back
			// toward the spawn side, and the z part is always negative.
			x = Random.Range(10f,20f);

			if(right) {
				transform.Rotate (Vector3.up * 90f);
				direction = new Vector3(Random.Range(-1f,-0.3f),Random.Range(-1f,1f),Random.Range(-1f,-0.3f));
			} else {
				transform.Rotate (-Vector3.up * 90f);
				direction = new Vector3(Random.Range(0.3f,1f),Random.Range(-1f,1f),Random.Range(-1f,-0.3f));
			}
			
		} else {
			// A hit that does not kill knocks the enemy 5 units back along its local back axis.
			transform.Translate (Vector3.back * 5);
		}
	}
	
	IEnumerator waithide() {
		yield return new WaitForSeconds(0.6f);
		gameObject.transform.position = new Vector3(10,-2,-2);
		gameObject.SetActive(false);
	}

    IEnumerator wait () {
        yield return new WaitForSeconds(0.2f);
		// Plays the steal sound, shows the carried coin, and then retreats for one second before
		// the enemy is parked and disabled.
		Manager.instance.sounds [soundchannal].clip = Manager.instance.audioEffect [7];
		Manager.instance.sounds [soundchannal].Play ();
        coin.SetActive(true);
        retreat = true;
        yield return new WaitForSeconds(1);
		gameObject.transform.position = new Vector3(10,-2,-2);
        coin.SetActive(false);
		gameObject.SetActive(false);
    }
}
