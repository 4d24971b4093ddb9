/*
 * Shows and sells mount levels for three guns. Level 0 hides both mounts, 1 shows the right one
 * only, and 2 shows both. Levels come from PlayerPrefs: "Minigun" defaults to 1, while
 * "Minirocket" and "Rocket" default to 0. gunSelect reloads these levels, remembers the gun, sets
 * the button text and previews the next level. Upgrade charges the selected gun through
 * transactionManager on the same object and saves the new level, capped at 2.
 */
using UnityEngine;

public class ArsenalManager : MonoBehaviour {

	public arsenal[] arse;
	public UnityEngine.UI.Text upgradepriceText;
	public UnityEngine.UI.Text upgradeButtonText;
	public NotificationScript notify;

	private GameObject temp;
	private int selectedGun;

	void Start () {
		initiation ();
	}

	public void initiation(){
		arse [0].level = PlayerPrefs.GetInt ("Minigun", 1);
		arse [1].level = PlayerPrefs.GetInt ("Minirocket", 0);
		arse [2].level = PlayerPrefs.GetInt ("Rocket", 0);	


		// Fixed at three guns, so arse needs at least three entries in this order.
		for (int i = 0; i < 3; i++) {
			if (arse [i].level == 0) {
				arse [i].objR.SetActive (false);
				arse [i].objL.SetActive (false);
			}else if(arse[i].level == 1){
				arse [i].objR.SetActive (true);
				arse [i].objL.SetActive (false);
			}else{
				arse [i].objR.SetActive (true);
				arse [i].objL.SetActive (true);
			}
		}
	}
	public void Upgrade(){
		if (arse [selectedGun].level < 2) {
			// The level is raised and saved only when transact returns true.
			if(GetComponent<transactionManager>().transact(arse[selectedGun].price)){
				arse [selectedGun].level++;
				if (selectedGun == 0) {
					PlayerPrefs.SetInt ("Minigun", arse [selectedGun].level);
				} else if (selectedGun == 1) {
					PlayerPrefs.SetInt ("Minirocket", arse [selectedGun].level);
				} else if (selectedGun == 2) {
					PlayerPrefs.SetInt ("Rocket", arse [selectedGun].level);
				}
			}
		}
	}

	public void gunSelect(int i){
		initiation ();
		selectedGun = i;
		// Previews the next level, e.g. level 0 → 1 shows the right mount only. At level 2 the
		// preview would be 3, so it shows MAX and stays at 2.
		int temp = arse [i].level + 1;



		//____________________upgradeText Stuff__________________
		if (temp == 3) {
			temp--;
			upgradeButtonText.text = "MAX";
			upgradepriceText.text = string.Empty;
		} else {
			upgradepriceText.text = "Cost: " + arse [i].price.ToString ();
			upgradeButtonText.text = "UPGRADE";
		}

		if (temp == 0) {
			arse [i].objR.SetActive (false);
			arse [i].objL.SetActive (false);
		} else if(temp == 1){
			arse [i].objR.SetActive (true);
			arse [i].objL.SetActive (false);
		}else{
			arse [i].objR.SetActive (true);
			arse [i].objL.SetActive (true);
		}

	}
}
[System.Serializable]
public class arsenal{
	public string name;
	public GameObject objL;
	public GameObject objR;
	public int price;
	public int level;
}
