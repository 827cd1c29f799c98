/*
 * Runs the end-of-run result panel while the Manager status is Result. It shows the black
 * background, slides this panel down to local y 0, then counts the gold text up and then the score
 * text up, and finally shows the end object. Step orders these stages from 0 to 3, and the counter
 * i is shared between them and reset to 0 for each one. ResetGame puts the status back to Playing
 * and restores time scale, but it does not rewind Step.
 */
using UnityEngine;

public class Result : MonoBehaviour {
	public int Step;
	public bool get;
	public UnityEngine.UI.Text[] score;
	public GameObject end;
	public GameObject bgblack;
	public Gameplayscript gameplay;
	public Transform pos;
	public float slide;
	public float endpos;
	float i;

	void Start () {
		get = false;
		Step = 0;
		i = 0;
		score [0].text = "0";
		score [1].text = "0";
		// Spreads the distance to pos over about 50 Update calls. For example, a gap of 500 world
		// units gives a slide of 10 per frame.
		slide = (transform.position.y - pos.transform.position.y)/50f;
        }
	
	void Update () {
		if (Manager.instance.playerstatus == Manager.Player_Status.Result) {
			if (!bgblack.activeSelf) {
				bgblack.SetActive (true);
			}
			// Stage 0 only advances when the panel starts above local y 0.
			if (Step == 0 && transform.localPosition.y > 0) {
				// This branch runs on every frame of the slide, so get makes the best-score update
				// and Save happen only once.
				if (!get) {
					get = true;
					if (Manager.instance.bestscore < gameplay.score) {
						Manager.instance.bestscore = gameplay.score;
                    }
					Manager.instance.Save();
                }
				transform.Translate (Vector3.down * slide);
				if (transform.localPosition.y <= 0) {
					i = 0;
					Step = 1;
                }
			} else if (Step == 1) {
				// Counts up by gold/50 per frame, so the total is reached in about 50 frames. For
				// example, gold 200 shows 4, 8 and so on, then the exact 200. With gold 0 the
				// check passes at once and the stage is skipped.
				if (i >= Manager.instance.gold) {
					score [0].text = Manager.instance.gold.ToString();
					Step = 2;
					i = 0;
				} else {
					i += (Manager.instance.gold / 50f);
					score [0].text = ((int)i).ToString ();
				}
			} else if (Step == 2) {
				// Uses the same count-up as gold, but for the run score.
				if (i >= gameplay.score) {
					score [1].text = gameplay.score.ToString();
					Step = 3;
					i = 0;
				} else {
					i += (gameplay.score / 50f);
					score [1].text = ((int)i).ToString ();
                }
            } else if (!end.activeSelf && Step == 3) {
				end.SetActive (true);
            }
        }
    }

	/// <summary>
	/// Only restores the Playing status and unpauses time; the panel's Step and texts are left
	/// unchanged.
	/// </summary>
	public void ResetGame() {
		Manager.instance.playerstatus = Manager.Player_Status.Playing;
		Time.timeScale = 1;
    }
}
