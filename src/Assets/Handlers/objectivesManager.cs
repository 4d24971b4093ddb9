/*
 * Tracks the current mission's objective count and kill tallies by tag. Start reads the required
 * count for the loaded mission and fills the title and description texts from PlayerPrefs.
 * incrementObjectives counts down, updates the "done / total" label, and calls victory with the
 * tallies once none remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class objectivesManager : MonoBehaviour {
	public Text[] title;
	public Text[] description;
	public Text objTextBox;
	void Start()
	{
		if(Application.loadedLevelName == "Mission One")
			objective = PlayerPrefs.GetInt ("Rescue", 1);
		else if(Application.loadedLevelName == "Mission Two")
			objective = PlayerPrefs.GetInt ("Bomber", 1);
		else if(Application.loadedLevelName == "Mission Three")
			objective = PlayerPrefs.GetInt ("Enemy", 1);
		maxObjective = objective;
		objTextBox.text = (maxObjective - objective).ToString() + " / " + maxObjective.ToString();
		// description is indexed with title's length, so it needs at least as many entries.
		for (int t = 0; t < title.Length; t++) {
			title[t].text =  PlayerPrefs.GetString("Title","Yolo");
			description[t].text = PlayerPrefs.GetString("Description","Yolo");
		}

	}

	int bkills, ekills, fkills;

	public void incrementKills(string tag)
	{
		if (tag == "Bomber") {
			bkills++;
		}
		else if (tag == "Enemy") {
			ekills++;
		}
		else if (tag == "Ally") {
			fkills++;
		}

	}

	public int objective;
	int maxObjective;

	public void incrementObjectives(){
		objective--;
		objTextBox.text = (maxObjective - objective).ToString() + " / " + maxObjective.ToString();
		if (objective <= 0) {
			this.GetComponent<inGameUI>().victory(bkills,ekills,fkills);
		}
	}
}
