/*
 * Applies upgrade levels saved in PlayerPrefs to the player's weapons at start. It sets which left
 * and right minigun, minirocket and rocket objects are active, the Damage on the minigun and
 * rocket projectile objects, and each launcher's FireRate. Saved values outside the handled levels
 * leave those objects as they are in the scene.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour {
		
	public GameObject minigunL;
	public GameObject minigunR;
	public GameObject minirocketL;
	public GameObject minirocketR;
	public GameObject rocketL;
	public GameObject rocketR;


	public GameObject minigunBullet;
	public GameObject rocketBullet;


	void Start () 
	{
		tankSetup ();
		minigunSetup ();
		rocketSetup ();
	}

	void rocketSetup()
	{
		int rockReload = PlayerPrefs.GetInt ("Rocket Reload", 1);
		int rockDamage = PlayerPrefs.GetInt ("Rocket Damage", 1);

		// Damage scales linearly with the saved level: level 3 gives 300 for rockets and 150 for
		// minigun rounds.
		rocketBullet.GetComponent<Damage>().Damage = 100 * rockDamage;

		// Reload levels 1, 2 and 3 give FireRate 2.5, 1.5 and 0.5 here, and 0.3, 0.2 and 0.1 for
		// the miniguns.
		if (rockReload == 1) {
			rocketL.GetComponent<WeaponLauncher>().FireRate = 2.5f;
			rocketR.GetComponent<WeaponLauncher>().FireRate = 2.5f;
		}
		else if (rockReload == 2) {
			rocketL.GetComponent<WeaponLauncher>().FireRate = 1.5f;
			rocketR.GetComponent<WeaponLauncher>().FireRate = 1.5f;
		}
		else if (rockReload == 3) {
			rocketL.GetComponent<WeaponLauncher>().FireRate = 0.5f;
			rocketR.GetComponent<WeaponLauncher>().FireRate = 0.5f;
		}
	}

	void minigunSetup()
	{
		int miniReload = PlayerPrefs.GetInt ("Minigun Reload", 1);
		int miniDamage = PlayerPrefs.GetInt ("Minigun Damage", 1);

		minigunBullet.GetComponent<Damage>().Damage = 50 * miniDamage;

		if (miniReload == 1) {
			minigunL.GetComponent<WeaponLauncher>().FireRate = 0.3f;
			minigunR.GetComponent<WeaponLauncher>().FireRate = 0.3f;
		}
		else if (miniReload == 2) {
			minigunL.GetComponent<WeaponLauncher>().FireRate = 0.2f;
			minigunR.GetComponent<WeaponLauncher>().FireRate = 0.2f;
		}
		else if (miniReload == 3) {
			minigunL.GetComponent<WeaponLauncher>().FireRate = 0.1f;
			minigunR.GetComponent<WeaponLauncher>().FireRate = 0.1f;
		}
	}

	void tankSetup () 
	{
		int weaponAc = PlayerPrefs.GetInt ("Minigun", 1);
		int minirocket = PlayerPrefs.GetInt ("Minirocket", 0);
		int rocket = PlayerPrefs.GetInt ("Rocket", 0);
			
		// For the minigun, level 1 enables only the right gun and level 2 enables both; there is
		// no level-0 branch. For minirockets and rockets, level 0 disables both sides, 1 enables
		// the right side only, and 2 enables both.
		if (weaponAc == 1) {
			minigunR.SetActive(true);
			minigunL.SetActive(false);
		} else if (weaponAc == 2) {
			minigunR.SetActive(true);
			minigunL.SetActive(true);
		}

		if (minirocket == 0) {
			minirocketR.SetActive(false);
			minirocketL.SetActive(false);
		} else if (minirocket == 1) {
			minirocketR.SetActive(true);
			minirocketL.SetActive(false);
		} else if (minirocket == 2) {
			minirocketR.SetActive(true);
			minirocketL.SetActive(true);
		}

		if (rocket == 0) {
			rocketR.SetActive(false);
			rocketL.SetActive(false);
		} else if (rocket == 1) {
			rocketR.SetActive(true);
			rocketL.SetActive(false);
		} else if (rocket == 2) {
			rocketR.SetActive(true);
			rocketL.SetActive(true);
		}
	}
}
