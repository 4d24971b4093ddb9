/*
 * Holds the player's health, starting from the saved Health value, and shows it on segment bars
 * and on the dirt image's alpha. hit subtracts damage, calls failure at zero or below, and starts
 * regeneration. FixedUpdate then adds one point every timeDelay seconds until health is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthManager : MonoBehaviour {

	public int maxhealth = 100;

	void Start () {
		maxhealth = PlayerPrefs.GetInt ("Health", 100);
		health = maxhealth;
		setOpac ();
		setHealthBar ();
	}

	public Image dirt;
	public RectTransform[] bar;

	void setHealthBar()
	{
		Vector2 firstPos = bar [0].anchoredPosition;

		for (int obj = 0; obj < bar.Length; obj++) {
			bar[obj].gameObject.SetActive(false);		
		}

		// Shows one segment per full 10 points, placed 55 units apart from the first one, so 47
		// health shows four. bar needs at least maxhealth / 10 entries.
		for (int obj = 0; obj < health / 10; obj++)
		{
			bar[obj].gameObject.SetActive(true);
			bar[obj].anchoredPosition = firstPos;
			firstPos.x += 55;
		}
	}

	int health;
	public float timeDelay;
	float timer;
	bool heal;

	void FixedUpdate()
	{
		if(heal)
		if (timer < Time.time) {
				health++;
				if(health >= maxhealth)
				{
					health = maxhealth;
					heal = false;
				}
				setOpac();
				setHealthBar();
				timer = Time.time + timeDelay;
			}        
	}

	public void hit(int d)
	{
		heal = true;
		health -= d;
		if(health <= 0)
		{
			this.GetComponent<inGameUI>().failure();
		}
		setHealthBar ();
		setOpac ();
	}

	Color temp;

	void setOpac ()
	{
		// Alpha equals the fraction of health lost, so 25 out of 100 gives 0.75.
		float currentPercent = (float)health / maxhealth * 100;
		currentPercent = 100 - currentPercent;
		currentPercent = currentPercent / 100;
		temp = dirt.color;
		temp.a = currentPercent;
		dirt.color = temp;
	}
}
