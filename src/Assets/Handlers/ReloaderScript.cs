/*
 * Counts down delay seconds after each enable or reload call and shows the time left with one
 * decimal in txt. When time runs out it deactivates its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReloaderScript : MonoBehaviour {

	float timer;
	public float delay;
	public Text txt;
	void Start () 
	{
		timer = Time.time + delay;
	}


	void OnEnable()
	{
		timer = Time.time + delay;
	}

	public void reload()
	{
		timer = Time.time + delay;
	}

	void FixedUpdate () 
	{
		if (timer < Time.time)
			gameObject.SetActive (false);
		else 
		{
			float timeLeft = timer - Time.time;
			txt.text = timeLeft.ToString("0.0");
		}
	      
	}
}
