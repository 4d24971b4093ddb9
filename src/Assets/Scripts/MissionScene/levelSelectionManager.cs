/*
 * Drives the mission-selection screen. Start unlocks the first stage and mission, sets each
 * stage's lock flag from PlayerPrefs and enables one button per mission whose "Mission N" flag is
 * nonzero. levelSelect with a mission number (1–10, or 100 for the drill) shows the info panel
 * with that mission's sprite, lock state and text. It also saves the title, description and reward
 * to PlayerPrefs and remembers the number in levelNum. A later levelSelect(0) calls startGame,
 * which writes the mission's goal values and loads the matching scene asynchronously behind a
 * progress bar, so a nonzero selection must come first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class levelSelectionManager : MonoBehaviour {
	/// <summary>
	/// Mission number from the last nonzero levelSelect call, read by startGame; while it is still
	/// 0, startGame matches no branch and loads nothing.
	/// </summary>
	private int levelNum;
	public stage[] stages;
	/// <summary>
	/// Sprite for mission i sits at index i-1.
	/// </summary>
	public Sprite[] missions;
	/// <summary>
	/// Button at index i is gated by the PlayerPrefs key "Mission " + (i+1).
	/// </summary>
	public Button[] missionsL;
	public GameObject infoBar;
	public GameObject sound;
	public GameObject loadingScreen;

	public Text infoBarTitle;
	public Text infoBarDescription;
	public Text infoBarReward;
	public Text infoBarPlayText;
	public Button infoBarPlay;
	public Slider progressBar;
	public Image mission;


	void Start() {
		// Written on every load, so the first stage and first mission are open even on a fresh
		// install.
		PlayerPrefs.SetInt("The Pacific", 1);
		PlayerPrefs.SetInt("Mission 1", 1);
		for (int i = 0; i < stages.Length; i++) {
			// A missing key reads as 0, so any stage without a saved flag stays locked.
			if (PlayerPrefs.GetInt(stages[i].name, 0) == 0) {
				stages[i].locked = true;
			} else {
				stages[i].locked = false;
			}
		}

		// Sound defaults to on (1) when the key was never written.
		if(PlayerPrefs.GetInt("Sound", 1) == 1){
			sound.SetActive(true);
		}else{
			sound.SetActive(false);
		}

		setMissionButtons ();

	}
	void setMissionButtons(){

		for(int i=0 ; i < missionsL.Length ; i ++){

			// Example: index 0 reads "Mission 1", which Start has just set to 1, so the first
			// button is always enabled.
			if(PlayerPrefs.GetInt("Mission " + (i+1) , 0) == 0){
				missionsL[i].interactable = false;
			}else{
				missionsL[i].interactable = true;
			}

		}


	}

	public void BACK(){
		Application.LoadLevel (0);
	}

	void Update(){
		if(Input.GetKey(KeyCode.Escape)){
			Application.LoadLevel(0);
		}
	}

	/// <summary>
	/// Shows the current interstitial, then requests the next so one is ready for the following
	/// call.
	/// </summary>
	void interstitial(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	public void CloseInfoBar(){
		infoBar.SetActive (false);
	}
	public void Scenery(int i){
		stages [i].obj.SetActive (true);
	}
	/// <summary>
	/// Serves both as the per-mission button handler (i = mission number) and as the Play handler
	/// (i = 0), which launches whatever levelNum was last stored.
	/// </summary>
	public void levelSelect(int i){

		// Skips 0, and any number above the sprite count, so the drill (100) leaves the previous
		// sprite shown unless the array holds at least 100 sprites.
		if(i!=0 && i <= missions.Length){
			mission.sprite = missions [i-1];
		}

		infoBar.SetActive (true);

		// Also runs for i = 0, where it reads "Mission 0"; unless that key was set, the Play
		// button turns to "Locked" just before startGame runs.
		if(PlayerPrefs.GetInt("Mission "+i , 0) == 0){
			infoBarPlay.interactable = false;
			infoBarPlayText.text = "Locked";
		}else{
			infoBarPlay.interactable = true;
			infoBarPlayText.text = "Play";
		}

		// The 0 branch does not touch levelNum; it relies on the value left by an earlier
		// selection.
		if(i == 0){
			startGame();
		}else if (i == 1) {
			infoBarTitle.text = "Into The Sea";
			infoBarDescription.text = "Rescue 1 Ally Plane";
			infoBarReward.text = "Reward : 500$";

			// Stored in PlayerPrefs so the values outlive the scene change that startGame
			// triggers.
			PlayerPrefs.SetString ("Title", "Into The Sea");
			PlayerPrefs.SetString ("Description", "Rescue 1 Ally Planes");
			PlayerPrefs.SetInt ("Reward", 500);
			levelNum = i;

		}else if(i==2){
			infoBarTitle.text = "Now You Sea Me";
			infoBarDescription.text = "Rescue 3 Ally Planes";
			infoBarReward.text = "Reward : 700$";

			PlayerPrefs.SetString ("Title", "Now You Sea Me");
			PlayerPrefs.SetString ("Description", "Rescue 3 Ally Planes");
			PlayerPrefs.SetInt ("Reward", 700);
			levelNum = i;
		}else if(i==3){
			infoBarTitle.text = "Rumble In The Sea";
			infoBarDescription.text = "Shoot Down 10 Enemy Jets";
			infoBarReward.text = "Reward : 800$";

			PlayerPrefs.SetString ("Title", "Rumble In The Sea");
			PlayerPrefs.SetString ("Description", "Shoot Down 10 Enemy Jets");
			PlayerPrefs.SetInt ("Reward", 800);
			levelNum = i;
		}else if(i==4){
			infoBarTitle.text = "The Toxic Boat";
			infoBarDescription.text = "Shoot Down 25 Enemy Jets";
			infoBarReward.text = "Reward : 900$";

			PlayerPrefs.SetString ("Title", "The Toxic Boat");
			PlayerPrefs.SetString ("Description", "Shoot Down 25 Enemy Jets");
			PlayerPrefs.SetInt ("Reward", 900);
			levelNum = i;
		}else if(i==5){
			infoBarTitle.text = "A Storm Brewing";
			infoBarDescription.text = "Shoot Down a Bomber";
			infoBarReward.text = "Reward : 1000$";

			PlayerPrefs.SetString ("Title", "A Storm Brewing");
			PlayerPrefs.SetString ("Description", "Shoot Down a Bomber");
			PlayerPrefs.SetInt ("Reward", 1000);
			levelNum = i;
		}else if(i==6){
			infoBarTitle.text = "Scarface";
			infoBarDescription.text = "Rescue 5 Ally Planes";
			infoBarReward.text = "Reward : 1000$";

			PlayerPrefs.SetString ("Title", "Scarface");
			PlayerPrefs.SetString ("Description", "Rescue 5 Ally Planes");
			PlayerPrefs.SetInt ("Reward", 1000);
			levelNum = i;
		}else if(i==7){
			infoBarTitle.text = "Operation Caution";
			infoBarDescription.text = "Shoot Down 2 Bombers";
			infoBarReward.text = "Reward : 1200$";

			PlayerPrefs.SetString ("Title", "Operation Caution");
			PlayerPrefs.SetString ("Description", "Shoot Down 2 Bombers");
			PlayerPrefs.SetInt ("Reward", 1200);
			levelNum = i;
		}else if(i==8){
			infoBarTitle.text = "Enemy At The Gates";
			infoBarDescription.text = "Rescue 7 Ally Planes";
			infoBarReward.text = "Reward : 1200$";

			PlayerPrefs.SetString ("Title", "Enemy At The Gates");
			PlayerPrefs.SetString ("Description", "Rescue 7 Ally Planes");
			PlayerPrefs.SetInt ("Reward", 1200);
			levelNum = i;
		}else if(i==9){
			infoBarTitle.text = "The Great Escape";
			infoBarDescription.text = "Rescue 10 Ally Planes";
			infoBarReward.text = "Reward : 1000$";

			PlayerPrefs.SetString ("Title", "The Great Escape");
			PlayerPrefs.SetString ("Description", "Rescue 10 Ally Planes");
			PlayerPrefs.SetInt ("Reward", 1300);
			levelNum = i;
		}else if(i==10){
			infoBarTitle.text = "One Last Ride";
			infoBarDescription.text = "Shoot Down 3 Bombers";
			infoBarReward.text = "Reward : 1000$";

			PlayerPrefs.SetString ("Title", "One Last Ride");
			PlayerPrefs.SetString ("Description", "Shoot Down 3 Bombers");
			PlayerPrefs.SetInt ("Reward", 1500);
			levelNum = i;
		}else if (i == 100){

			infoBarTitle.text = "Drill Camp";
			infoBarDescription.text = "Learn The Basics, This is training 101.";
			infoBarReward.text = "Reward : 1000$";

			PlayerPrefs.SetString ("Title", "Drill Camp");
			PlayerPrefs.SetString ("Description", "Learn The Basics, This is training 101.");
			PlayerPrefs.SetInt ("Reward", 1000);
			// The drill uses 100 as its mission number, matched again in startGame.
			levelNum = i;
		}


	}


	/// <summary>
	/// Records levelNum as "Mission", sets one goal key (Rescue, Enemy or Bomber) plus Difficulty
	/// 1–3, then loads a scene that several missions share. Example: levelNum 4 writes Enemy 25 and
	/// Difficulty 1, then loads "Mission Three". Goal keys that a branch does not write keep
	/// whatever value an earlier launch left.
	/// </summary>
	void startGame(){
		// The ad is shown before the load starts.
		interstitial ();
		PlayerPrefs.SetInt ("Mission", levelNum);
		if(levelNum==1){
			PlayerPrefs.SetInt ("Rescue", 1);
			PlayerPrefs.SetInt ("Difficulty", 1);
			StartCoroutine(StartLoading("Mission One"));
		}else if (levelNum == 2) {
			PlayerPrefs.SetInt ("Rescue", 3);
			PlayerPrefs.SetInt ("Difficulty", 1);
			StartCoroutine(StartLoading("Mission One"));
		}else if(levelNum == 3){
			PlayerPrefs.SetInt ("Enemy", 10);
			PlayerPrefs.SetInt ("Difficulty", 1);
			StartCoroutine (StartLoading ("Mission Three"));
		}else if(levelNum == 4){
			PlayerPrefs.SetInt ("Enemy", 25);
			PlayerPrefs.SetInt ("Difficulty", 1);
			StartCoroutine (StartLoading ("Mission Three"));
		}else if(levelNum == 5){
			PlayerPrefs.SetInt ("Bomber", 1);
			PlayerPrefs.SetInt ("Difficulty", 2);
			StartCoroutine (StartLoading ("Mission Two"));
		}else if(levelNum == 6){
			PlayerPrefs.SetInt ("Rescue", 5);
			PlayerPrefs.SetInt ("Difficulty", 2);
			StartCoroutine(StartLoading("Mission One"));
		}else if (levelNum == 7) {
			PlayerPrefs.SetInt ("Bomber", 2);
			PlayerPrefs.SetInt ("Difficulty", 2);
			StartCoroutine (StartLoading ("Mission Two"));
		}else if (levelNum == 8) {
			PlayerPrefs.SetInt ("Rescue", 7);
			PlayerPrefs.SetInt ("Difficulty", 2);
			StartCoroutine(StartLoading("Mission One"));
		}else if (levelNum == 9) {
			PlayerPrefs.SetInt ("Rescue", 10);
			PlayerPrefs.SetInt ("Difficulty", 2);
			StartCoroutine(StartLoading("Mission One"));
		}else if (levelNum == 10) {
			PlayerPrefs.SetInt ("Bomber", 3);
			PlayerPrefs.SetInt ("Difficulty", 3);
			StartCoroutine (StartLoading ("Mission Two"));
		}else if (levelNum == 100) {
			// The drill writes only "Mission" and no goal or difficulty keys.
			StartCoroutine (StartLoading ("Mission Tutorial"));
		}


	}

	/// <summary>
	/// Coroutine that shows the loading screen, then polls the async load once per frame and
	/// mirrors its 0–1 progress on the slider until the scene switches. The scene name must be one
	/// included in the build.
	/// </summary>
	IEnumerator StartLoading(string levelName){
		loadingScreen.SetActive(true);
		AsyncOperation async = Application.LoadLevelAsync(levelName);
		while(!async.isDone){
			progressBar.value = async.progress;
			yield return null;
		}
	}



}
/// <summary>
/// Serializable so the stages array can be filled in the Inspector.
/// </summary>
[System.Serializable]
public class stage{
	public string name;
	public GameObject obj;
	/// <summary>
	/// Set in Start from PlayerPrefs; nothing else in this class reads it.
	/// </summary>
	public bool locked;
}
