/*
 * Runs a three-page tutorial that the forward and back buttons move through. Page 0 shows the
 * coins and runs a coroutine where a pointing hand taps right, then left, firing attack
 * animations. Page 1 shows the coins and taps the ultimate. Page 2 hides the coins and the hand
 * and plays die. Update sets up a page once while steponecheck is false. The coroutines clear that
 * flag at their end, so a demo page loops, and the buttons clear it too so the new page starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Toturialscript : MonoBehaviour {
	private int step;
	public GameObject hand;
	public GameObject btn1;
	public GameObject btn2;
	public GameObject[] coin;
	private bool steponecheck;
	public Text how;
	public Transform fixone;
	public Animator MyAnim;

	void OnEnable(){
		MyAnim.SetBool ("hit",true);
		step = 0;
		steponecheck = false;
		if (!hand.activeSelf) {
			hand.SetActive (true);
		}
	}

	void Update () {
		// The flag is set before the coroutine starts so that Update does not launch a new copy on
		// every frame.
		if(step == 0 && !steponecheck) {
			how.text = "Attack enemy by tab right side and left side";
			if (!coin[0].activeSelf) {
				coin[0].SetActive(true);
			}
			if (!coin[1].activeSelf) {
				coin[1].SetActive(true);
			}
			if (!coin[2].activeSelf) {
				coin[2].SetActive(true);
			}
			steponecheck = true;
			StartCoroutine (waitstepone ());
		}
		else if (step == 1 && !steponecheck) {
			how.text = "Release super power";
			if(!coin[0].activeSelf) {
				coin[0].SetActive(true);
			}
			if(!coin[1].activeSelf) {
				coin[1].SetActive(true);
			}
			if(!coin[2].activeSelf) {
				coin[2].SetActive(true);
			}
			steponecheck = true;
			StartCoroutine (waitsteptwo ());
		} else if (step == 2 && !steponecheck) {
			how.text = "Avoid enemy stolen stuff";
			if (coin[0].activeSelf) {
				coin[0].SetActive(false);
			}
			if (coin[1].activeSelf) {
				coin[1].SetActive(false);
			}
			if (coin[2].activeSelf) {
				coin[2].SetActive(false);
			}
			steponecheck = true;
			if (hand.activeSelf) {
				hand.SetActive (false);
			}
			MyAnim.SetBool("atkright",false);
			MyAnim.SetBool("atkleft",false);
			MyAnim.SetBool("reset",false);
			MyAnim.SetBool("die",true);
		}
	}
	
	IEnumerator waitstepone() {
		MyAnim.SetBool ("reset",true);
		MyAnim.SetBool("die",false);
		if (!hand.activeSelf) {
			hand.SetActive (true);
		}
		// The hand starts 220 units right of fixone and drops 5 units every 0.025 s until it is 85
		// below. That is 17 moves, about 0.43 s, before the tap.
		hand.transform.localPosition = new Vector3(fixone.localPosition.x + 220,fixone.localPosition.y,fixone.localPosition.z);
		while(hand.transform.localPosition.y > fixone.transform.localPosition.y - 85) {
			yield return new WaitForSeconds (0.025f);
			hand.transform.localPosition = hand.transform.localPosition + (Vector3.down * 5);
		}
		MyAnim.SetBool ("atkright",true);
		// The attack bool is held for 0.1 s so the animator sees a short pulse rather than a
		// lasting state.
		yield return new WaitForSeconds (0.1f);
		MyAnim.SetBool("atkright",false);
		while(hand.transform.localPosition.y < fixone.transform.localPosition.y) {
			yield return new WaitForSeconds (0.025f);
			hand.transform.localPosition = hand.transform.localPosition + (Vector3.up * 5);
		}
		yield return new WaitForSeconds (0.5f);
		hand.transform.localPosition = new Vector3(fixone.localPosition.x - 220,fixone.localPosition.y,fixone.localPosition.z);
		while(hand.transform.localPosition.y > fixone.transform.localPosition.y - 85) {
			yield return new WaitForSeconds (0.025f);
			hand.transform.localPosition = hand.transform.localPosition + (Vector3.down * 5);
		}
		MyAnim.SetBool ("atkleft",true);
		yield return new WaitForSeconds (0.1f);
		MyAnim.SetBool("atkleft",false);
		while(hand.transform.localPosition.y < fixone.transform.localPosition.y) {
			yield return new WaitForSeconds (0.025f);
			hand.transform.localPosition = hand.transform.localPosition + (Vector3.up * 5);
		}
		yield return new WaitForSeconds (0.5f);
		// Clearing the flag lets Update restart this page, which makes the demo repeat.
		steponecheck = false;
	}
	
	IEnumerator waitsteptwo() {
		MyAnim.SetBool("atkright",false);
		MyAnim.SetBool("atkleft",false);
		MyAnim.SetBool ("reset",true);
		MyAnim.SetBool("die",false);
		if (!hand.activeSelf) {
			hand.SetActive (true);
		}
		// The hand starts 330 units right and 70 units above fixone, so it reaches fixone's height
		// after 14 moves of 5.
		hand.transform.localPosition = new Vector3(fixone.localPosition.x + 330,fixone.localPosition.y + 70,fixone.localPosition.z);
		while(hand.transform.localPosition.y > fixone.transform.localPosition.y) {
			yield return new WaitForSeconds (0.025f);
			hand.transform.localPosition = hand.transform.localPosition + (Vector3.down * 5);
		}
		MyAnim.SetBool ("ultimate",true);
		yield return new WaitForSeconds (0.1f);
		MyAnim.SetBool("ultimate",false);
		while(hand.transform.localPosition.y < fixone.transform.localPosition.y + 70) {
			yield return new WaitForSeconds (0.025f);
			hand.transform.localPosition = hand.transform.localPosition + (Vector3.up * 5);
		}
		// The one-second pause before the loop restarts gives the ultimate demo a longer gap than
		// the attack demo.
		yield return new WaitForSeconds (1f);
		steponecheck = false;
	}

	public void forwardbtn() {
		// Stops any running hand animation first, so the old page's coroutine cannot keep moving
		// the hand or clear the flag on the new page.
		StopAllCoroutines ();
		if (step == 2) {
		} else {
			step = step + 1;
			// btn1 is hidden on the last page and btn2 on the first; the step stays within 0 to 2.
			if (step == 2) {
				if (btn1.activeSelf) {
					btn1.SetActive(false);
				}
			} else {
				if (!btn2.activeSelf) {
					btn2.SetActive(true);
				}
			}
		}
		steponecheck = false;
	}
	public void backbtn() {
		StopAllCoroutines ();
		if (step == 0) {
		} else {
			step = step - 1;
			if (step == 0) {
				if (btn2.activeSelf) {
					btn2.SetActive(false);
				}
			} else {
				if (!btn1.activeSelf) {
					btn1.SetActive(true);
				}
			}
		}
		steponecheck = false;
	}
}
