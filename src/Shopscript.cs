/*
 * Runs the character shop. The selection index cycles through heroes 0 to 4 and wraps at both
 * ends. Each change calls loadchar, which loads the matching material, shows the price, and shows
 * or hides the buy, info and active buttons based on Manager ownership and the chosen hero. buy
 * spends Manager gold and saves, and select marks an owned hero as chosen. OnEnable restarts at
 * index 0 and refreshes the gold text each time the shop opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shopscript : MonoBehaviour {
	public Renderer hero;
	public Text gold;
	public Text price;
	public GameObject buybtn;
	public GameObject selectbtn;
	public GameObject activebtn;
	public GameObject buyinfo;
	public GameObject shop;
	public int selectnow;

	void OnEnable() {
		selectnow = 0;
		loadchar ();
		gold.text = Manager.instance.gold.ToString ();
    }
	void Update() {
    }

	public void ChangeRight() {
		if (selectnow == 4) {
			selectnow = 0;
        } else {
			selectnow++;
        }
		loadchar ();
    }
	public void ChangeLeft() {
		if (selectnow == 0) {
			selectnow = 4;
        } else {
			selectnow--;
        }
		loadchar ();
    }
	public void loadchar() {
		// Material files are numbered from 1, so index 0 loads Character_Texture_1.
		hero.sharedMaterial = Resources.Load ("player/FBX/Materials/Character_Texture_" + (selectnow + 1).ToString ()) as Material;
		// Price is 100 + (index - 1) * 300; index 2 costs 400 and index 4 costs 1000. buy repeats
		// this formula, so change both together.
		price.text = (100 + (selectnow - 1) * 300).ToString ();
		if (Manager.instance.hero [selectnow]) {
			if (buybtn.activeSelf) {
				buybtn.SetActive (false);
            }
			if (Manager.instance.herochoose == selectnow) {
				activebtn.SetActive (true);
            }
            if (buyinfo.activeSelf) {
				buyinfo.SetActive (false);
            }
        } else {
			if (!buybtn.activeSelf) {
				buybtn.SetActive (true);
            }
			if (Manager.instance.herochoose == selectnow) {
				activebtn.SetActive (false);
            }
            if (!buyinfo.activeSelf) {
				buyinfo.SetActive (true);
            }
        }
		// activebtn is shown only while the chosen hero is on display, so it is hidden when
		// browsing any other hero.
		if (selectnow != Manager.instance.herochoose && activebtn.activeSelf) {
			activebtn.SetActive (false);
        }
    }

	public void buy(){
		if (Manager.instance.gold >= 100 + (selectnow - 1) * 300) {
			Manager.instance.gold = Manager.instance.gold - (100 + (selectnow - 1) * 300);
			Manager.instance.hero[selectnow] = true;
			gold.text = Manager.instance.gold.ToString();
			buyinfo.SetActive (false);
			buybtn.SetActive (false);
			// Saves right after spending so the lower gold and the new ownership persist together.
			Manager.instance.Save ();
        }
    }
	public void shopclose(){
		if (shop.activeSelf) {
			shop.SetActive (false);
        }
    }
	/// <summary>
	/// Heroes that are not owned cannot be chosen; the call does nothing for them.
	/// </summary>
	public void select() {
		if (Manager.instance.hero [selectnow]) {
			Manager.instance.herochoose = selectnow;
			if (!activebtn.activeSelf) {
				activebtn.SetActive (true);
            }
        }
    }
}
