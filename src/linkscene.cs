/*
 * Handles scene navigation and audio through the Manager singleton. On Start the banner is hidden
 * in build index 0 and shown elsewhere, and index 0 also waits 5 s before going to the Lobby. Each
 * Goto method puts a background clip from audioBG into sounds[0] before loading the scene by name:
 * 2 for Gameplay, 0 for Lobby, 1 for Shop. adspluss increases both ad counters, and Beep plays
 * effect 0 on channel 2.
 */
using UnityEngine;
using System.Collections;

public class linkscene : MonoBehaviour {
    // Use this for initialization
    void Start () {
        if (Application.loadedLevel == 0) {
            Manager.instance.ads.onClickShowHideBanner (false);
        } else {
            Manager.instance.ads.onClickShowHideBanner (true);
        }
		if (Application.loadedLevel == 0) {
			StartCoroutine (wait ());
		}
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	
    public void GotoPlay() {
		// Resets to Playing at time scale 1 so a paused or result state does not carry into the
		// next scene.
		Manager.instance.playerstatus = Manager.Player_Status.Playing;
		Time.timeScale = 1;
		Manager.instance.sounds[0].clip = Manager.instance.audioBG[2];
		Manager.instance.sounds[0].Play();
        Application.LoadLevel("Gameplay");
    }
    public void GotoLobby() {
		Manager.instance.playerstatus = Manager.Player_Status.Playing;
		Time.timeScale = 1;
        Manager.instance.sounds[0].clip = Manager.instance.audioBG[0];
        Manager.instance.sounds[0].Play();
        Application.LoadLevel("Lobby");
    }
	public void GotoShop() {
		Manager.instance.sounds[0].clip = Manager.instance.audioBG[1];
		Manager.instance.sounds[0].Play();
		Application.LoadLevel("Shop");
    }
	IEnumerator wait() {
		yield return new WaitForSeconds (5);
		// GotoLobby assigns and plays this same clip again right after.
		Manager.instance.sounds [0].clip = Manager.instance.audioBG [0];
		Manager.instance.sounds [0].Play ();
		GotoLobby ();
    }
    public void adspluss() {
        Manager.instance.adscount++;
        Manager.instance.adsrewardcount++;
    }
	public void Beep() {
		Manager.instance.sounds [2].clip = Manager.instance.audioEffect [0];
		Manager.instance.sounds [2].Play ();
    }
}
