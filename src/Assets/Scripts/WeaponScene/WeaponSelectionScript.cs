/*
 * Runs the hub scene between the main menu and missions. Start hides both sub-panels and shows the
 * tank and sound setting. buttplug routes button names to panels or loads the next scene. "Back"
 * calls hideAll, which shows an interstitial and re-reads state in ArsenalManager and
 * UpgradeScript on the same object before restoring the menu. Holding Escape returns to scene 0.
 */
using UnityEngine;

public class WeaponSelectionScript : MonoBehaviour {


	public GameObject upgradePanel;
	public GameObject arsenalPanel;
	public GameObject menuPanel;

	public GameObject[] upgradeStuff;
	public GameObject sound;
	public GameObject tank;



	// Use this for initialization
	void Start () {
		upgradePanel.SetActive (false);
		arsenalPanel.SetActive (false);
		tank.SetActive (true);
		if(PlayerPrefs.GetInt("Sound", 1) == 1){
			sound.SetActive(true);
		}else{
			sound.SetActive(false);
		}
	}

	void Update(){
		if(Input.GetKey(KeyCode.Escape)){
			Application.LoadLevel(0);
		}
	}
	void interstitial(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	void hideAll(){
		interstitial();
		// Both components must sit on this same GameObject, or GetComponent returns nothing.
		GetComponent<ArsenalManager>().initiation();
		GetComponent<UpgradeScript>().initiallize();
		for (int i = 0; i < upgradeStuff.Length; i++) {
			upgradeStuff [i].SetActive (false);
		}
		upgradePanel.SetActive (false);
		arsenalPanel.SetActive (false);
	}


	public void buttplug(string name){
		if (name == "Mission") {
			interstitial();
			// Loads the scene after this one in build order, so the mission-selection scene must
			// follow it.
			Application.LoadLevel(Application.loadedLevel + 1);
		}else if(name == "Upgrade"){
			tank.SetActive (false);
			menuPanel.SetActive (false);
			upgradePanel.SetActive (true);

		}else if(name=="Arsenal"){
			menuPanel.SetActive (false);
			arsenalPanel.SetActive (true);
		}else if(name == "Back"){
			hideAll ();
			menuPanel.SetActive (true);
			tank.SetActive (true);
		}else if(name == string.Empty){

		}
	}
}
