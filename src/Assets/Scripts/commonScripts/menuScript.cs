/*
 * Runs the main menu. On start it preloads an interstitial, hides the dialogs and sets the sound
 * and invert toggles from PlayerPrefs (both default 1). It shows a greeting for three seconds,
 * chosen by the "Virgin" key. buttPlug maps button names to scene loads, store pages, setting
 * toggles and the quit dialog, and many actions show an interstitial and preload the next. Escape
 * opens the quit dialog.
 */
using UnityEngine;
using System.Collections;

public class menuScript : MonoBehaviour {

	public GameObject sOnBtn , sOffBtn;
	public GameObject iOnBtn , iOffBtn;
	public GameObject menuBox, shipBox, settingsBox, quitBox;
	public GameObject sound;
	public GameObject StartingBox;
	public UnityEngine.UI.Text startingText;

	void Start () {
		AdmobAd.Instance().LoadInterstitialAd(true);
		quitBox.SetActive (false);
		shipBox.SetActive (false);
		settingsBox.SetActive (false);
		if(PlayerPrefs.GetInt("Sound", 1) == 1){
			sound.SetActive(true);
			sOnBtn.SetActive(true);
			sOffBtn.SetActive(false);
		}else{
			sound.SetActive(false);
			sOffBtn.SetActive(true);
			sOnBtn.SetActive(false);
		}


		if (PlayerPrefs.GetInt ("Invert", 1) == 1) {
			iOnBtn.SetActive (true);
			iOffBtn.SetActive (false);
		} else {
			iOffBtn.SetActive (true);
			iOnBtn.SetActive (false);
		}


		// A missing or 0 key gives the first-time greeting.
		if (PlayerPrefs.GetInt ("Virgin", 0) == 0) {
			startingText.text = "Welcome Commander";
		} else {
			startingText.text = "Welcome Back, Commander";
		}
		StartingBox.SetActive (true);
		StartCoroutine (startOff ());

	}

	IEnumerator startOff(){
		yield return new WaitForSeconds (3);
		StartingBox.SetActive (false);
	}

	void interstitial(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	void Update () {
		// GetKeyDown fires once per press, so the dialog and ad come up once per press rather than
		// every frame.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			quitBox.SetActive (true);
			interstitial();
		}
	}

	IEnumerator splashTimer(){
		yield return new WaitForSeconds (3.0f);
	}

	public void buttPlug(string name){
		if (name == "Play") {
			Application.LoadLevel ("Weapon Scene");
		} else if(name == "Ship"){
			shipBox.SetActive(true);
		}else if(name == "Close"){
			interstitial();
			settingsBox.SetActive(false);
			shipBox.SetActive(false);
		}else if(name=="Setting"){
			settingsBox.SetActive(true);
		}else if(name=="Jet"){
			Application.LoadLevel ("Jet Fashion");
		}else if(name=="More"){
			// Opens external store pages in the browser or store app.
			Application.OpenURL("https://play.google.com/store/apps/developer?id=QUADERIO+-+Top+Action+Games");
		}else if(name=="Rate"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaderio.ocean.warship.gunship.battle.navy.wars");
		}else if(name=="Sound On"){
			PlayerPrefs.SetInt("Sound",0);
			sound.SetActive(false);
			sOffBtn.SetActive(true);
			sOnBtn.SetActive(false);
			interstitial();
		}else if(name == "Sound Off"){
			PlayerPrefs.SetInt("Sound",1);
			sound.SetActive(true);
			sOnBtn.SetActive(true);
			sOffBtn.SetActive(false);
			interstitial();
		}else if(name=="Invert On"){
			PlayerPrefs.SetInt("Invert" , 0);
			iOffBtn.SetActive(true);
			iOnBtn.SetActive(false);
			interstitial();
		}else if(name=="Invert Off"){
			PlayerPrefs.SetInt("Invert" , 1);
			iOnBtn.SetActive(true);
			iOffBtn.SetActive(false);
			interstitial();
		}else if(name=="Yes"){
			// Application.Quit has no effect when run inside the editor.
			Application.Quit();
		}else if(name=="No"){
			quitBox.SetActive(false);
			interstitial();
		}else if(name == "Plug 1"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dratelin.lion.hunting3d");
		}else if(name == "Plug 2"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dratelin.deer.stag.hunting3d");
		}else if(name == "Plug 3"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dratelin.jungle.survival.hunt.free");
		}
	}
}
