/*
 * Sells fire-rate and fire-power upgrades for three weapons (weapons index 0, 1, 2). Levels 1–3
 * are stored in PlayerPrefs under "<Weapon> Reload" and "<Weapon> Damage", both defaulting to 1.
 * weaponChange swaps the shown model and fills the level and price labels. It disables the buttons
 * and shows the locker when the weapon's arsenal level key is 0; MaxFunction then replaces a price
 * with MAX at level 3. Each upgrade charges the current weapon's single price through
 * transactionManager and raises the level, or shows a notification when payment fails, then
 * refreshes through weaponChange.
 */
using UnityEngine;
using UnityEngine.UI;


public class UpgradeScript : MonoBehaviour {



	public NotificationScript notify;
	public GameObject locker;

	public upgrade[] weapons;
	public UpgradeButtons fireRate;
	public UpgradeButtons firePower;

	/// <summary>
	/// Ownership flags refreshed by initiallize; true when the arsenal level key is nonzero.
	/// </summary>
	private bool minirocket;
	private bool rocket;

	/// <summary>
	/// Index of the weapon on display; the upgrade methods treat any value other than 0 or 1 as the
	/// rocket.
	/// </summary>
	private int current;


	// Use this for initialization
	void Start () {
		locker.SetActive (false);
		initiallize ();

	}
	public void UpgradeFireRate(){
		if (current == 0) {
			int tempint = PlayerPrefs.GetInt ("Minigun Reload", 1);
			// Level 3 is the cap; at the cap nothing is charged and no message appears.
			if (tempint < 3) {
				if(GetComponent<transactionManager>().transact(weapons[current].price)){
					tempint++;
					PlayerPrefs.SetInt ("Minigun Reload", tempint);
				}else{
					// Activated before ShowMessage because the notification hides itself and a
					// coroutine cannot start on an inactive object.
					notify.gameObject.SetActive(true);
					notify.ShowMessage("Not Enough Money!");
				}
			}
		} else if (current == 1) {
			int tempint = PlayerPrefs.GetInt ("Minirocket Reload", 1);
			if (tempint < 3) {
				if(GetComponent<transactionManager>().transact(weapons[current].price)){
					tempint++;
					PlayerPrefs.SetInt ("Minirocket Reload", tempint);
				}else{
					notify.gameObject.SetActive(true);
					notify.ShowMessage("Not Enough Money!");
				}
			}
		} else {
			int tempint = PlayerPrefs.GetInt ("Rocket Reload", 1);
			if (tempint < 3) {
				if(GetComponent<transactionManager>().transact(weapons[current].price)){
					tempint++;
					PlayerPrefs.SetInt ("Rocket Reload", tempint);
				}else{
					notify.gameObject.SetActive(true);
					notify.ShowMessage("Not Enough Money!");
				}
			}
		}
		// Refreshes the labels so the new level, or MAX, appears right away.
		weaponChange (current);
	}
	public void UpgradeFirePower(){
		if (current == 0) {
			int tempint = PlayerPrefs.GetInt ("Minigun Damage", 1);
			if (tempint < 3) {
				if(GetComponent<transactionManager>().transact(weapons[current].price)){
					tempint++;
					PlayerPrefs.SetInt ("Minigun Damage", tempint);
				}else{
					notify.gameObject.SetActive(true);
					notify.ShowMessage("Not Enough Money!");
				}
			}
		} else if (current == 1) {
			int tempint = PlayerPrefs.GetInt ("Minirocket Damage", 1);
			if (tempint < 3) {
				if(GetComponent<transactionManager>().transact(weapons[current].price)){
					tempint++;
					PlayerPrefs.SetInt ("Minirocket Damage", tempint);
				}else{
					notify.gameObject.SetActive(true);
					notify.ShowMessage("Not Enough Money!");
				}
			}
		} else {
			int tempint = PlayerPrefs.GetInt ("Rocket Damage", 1);
			if (tempint < 3) {
				if(GetComponent<transactionManager>().transact(weapons[current].price)){
					tempint++;
					PlayerPrefs.SetInt ("Rocket Damage", tempint);
				}else{
					notify.gameObject.SetActive(true);
					notify.ShowMessage("Not Enough Money!");
				}
			}
		}
		weaponChange (current);
	}


	/// <summary>
	/// Rereads ownership each call, so purchases made in the arsenal panel show here; it hides the
	/// locker, and weaponChange shows it again for an unowned weapon.
	/// </summary>
	public void initiallize(){
		locker.SetActive (false);
		if (PlayerPrefs.GetInt ("Minirocket", 0) != 0) {
			minirocket = true;
		} else {
			minirocket = false;
		}

		if (PlayerPrefs.GetInt ("Rocket", 0) != 0) {
			rocket = true;
		} else {
			rocket = false;
		}
	}


	public void weaponChange(int i){
		initiallize ();
		// Hides the previous model before current is overwritten, so only one weapon model is
		// visible.
		weapons [current].obj.SetActive (false);
		current = i;
		weapons [i].obj.SetActive (true);


		


		// The minigun is never locked here; its buttons are always enabled.
		if (i == 0) {
			//_______buttons_____________
			fireRate.obj.interactable = true;
			firePower.obj.interactable = true;

			//________Upgrade Text_________
			fireRate.level.text = "Level " + PlayerPrefs.GetInt ("Minigun Reload", 1);
			fireRate.price.text = "$" + weapons[current].price;
			firePower.level.text = "Level " + PlayerPrefs.GetInt ("Minigun Damage", 1);
			firePower.price.text = "$" + weapons[current].price;
			// MaxFunction numbers weapons from 1, unlike the 0-based weapons index.
			MaxFunction(1);

		} else if (i == 1) {
			if(!minirocket){
				locker.SetActive(true);
				fireRate.obj.interactable = false;
				firePower.obj.interactable = false;
			}else{
				locker.SetActive(false);
				fireRate.obj.interactable = true;
				firePower.obj.interactable = true;
			}
			fireRate.level.text = "Level " + PlayerPrefs.GetInt ("Minirocket Reload", 1);
			fireRate.price.text = "$" + weapons[current].price;
			firePower.level.text = "Level " + PlayerPrefs.GetInt ("Minirocket Damage", 1);
			firePower.price.text = "$" + weapons[current].price;
			MaxFunction(2);
		} else {
			if(!rocket){
				locker.SetActive(true);
				fireRate.obj.interactable = false;
				firePower.obj.interactable = false;
			}else{
				locker.SetActive(false);
				fireRate.obj.interactable = true;
				firePower.obj.interactable = true;
			}
			fireRate.level.text = "Level " + PlayerPrefs.GetInt ("Rocket Reload", 1);
			fireRate.price.text = "$" + weapons[current].price;
			firePower.level.text = "Level " + PlayerPrefs.GetInt ("Rocket Damage", 1);
			firePower.price.text = "$" + weapons[current].price;
			MaxFunction(3);
		}


	}
	/// <summary>
	/// Runs after the prices are written, so MAX overwrites the price text. Example: "Minigun
	/// Reload" at 3 makes the fire-rate price read MAX.
	/// </summary>
	private void MaxFunction(int i ){
		if (i == 1) {
			if(PlayerPrefs.GetInt ("Minigun Reload", 1)==3){
				fireRate.price.text = "MAX";
			}
			if(PlayerPrefs.GetInt ("Minigun Damage", 1)==3){
				firePower.price.text = "MAX";
			}
		} else if (i == 2) {
			if(PlayerPrefs.GetInt ("Minirocket Reload", 1)==3){
				fireRate.price.text = "MAX";
			}
			if(PlayerPrefs.GetInt ("Minirocket Damage", 1)==3){
				firePower.price.text = "MAX";
			}
		} else if (i == 3) {
			if(PlayerPrefs.GetInt ("Rocket Reload", 1)==3){
				fireRate.price.text = "MAX";
			}
			if(PlayerPrefs.GetInt ("Rocket Damage", 1)==3){
				firePower.price.text = "MAX";
			}
		}
	}
}
[System.Serializable]
public class upgrade{
	public string name;
	public GameObject obj;
	public int price;
	public int damagelevel;
	public int reloadlevel;
}

/// <summary>
/// One upgrade row: level label, price label and its button.
/// </summary>
[System.Serializable]
public class UpgradeButtons{
	public Text level;
	public Text price;
	public Button obj;
}
