/*
 * Keeps the player's money, saved under the "Money" key, and animates a text toward each new
 * balance one unit per repeated invoke. temporaryMoney is the shown value: it starts at the old
 * balance and steps until it passes money, then a sound plays and the repeat is cancelled.
 */
using UnityEngine;
using UnityEngine.UI;

public class transactionManager : MonoBehaviour {

	public int money;
	public Text txt;
	public AudioClip sound;
	private int temporaryMoney;
	public NotificationScript notify;


	// Use this for initialization
	void Start () {
		money = PlayerPrefs.GetInt("Money",0);
		if (txt)
			txt.text ="$"+money;
	}

	void textBoxUpdater()
	{
		// Counts up through money inclusive, so the last shown value equals the balance before the
		// repeat stops.
		if (temporaryMoney <= money){
			txt.text ="$"+temporaryMoney;
			temporaryMoney++;
		}
		else{
			if (sound)
			{
				GetComponent<AudioSource>().clip = sound;
				GetComponent<AudioSource>().Play();
			}
		CancelInvoke("textBoxUpdater");
		}
	}

	void textBoxUpdater2()
	{
		if (temporaryMoney >= money){
			txt.text = "$"+temporaryMoney;
			temporaryMoney--;
		}
		else{

			if (sound)
			{
				GetComponent<AudioSource>().clip = sound;
				GetComponent<AudioSource>().Play();
			}



		CancelInvoke("textBoxUpdater2");
		}
	}
	public void deposit(int amount)
	{
		temporaryMoney = money;
		money += amount;
		PlayerPrefs.SetInt("Money",money);
		if (txt)
		InvokeRepeating("textBoxUpdater",0.0f,0.00005f);
	}
	public bool transact(int amount)
	{
		// Fails without touching the balance when funds are short; a price equal to money is
		// allowed and leaves 0.
		if (amount > money )
		{
			Debug.Log ("Not Enough Money!"); 
			if (notify)
			{

				notify.gameObject.SetActive (true);
				notify.ShowMessage("Not Enough Money!");
			}
			return false;
		}
		// Example: with money 100 and amount 30, the saved balance is 70 and the display counts
		// down from 100 to 70.
		temporaryMoney = money;
		money -= amount;
		PlayerPrefs.SetInt("Money",money);
		if (txt)
		InvokeRepeating("textBoxUpdater2",0.0f,0.0001f);

		return true;
	}

}
