/*
 * Destroys its object delay seconds after it starts or is enabled, or after the latest reload
 * call.
 */
using UnityEngine;

public class timerScript : MonoBehaviour {

	float timer;
	public float delay;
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
			Destroy (gameObject);
	}
}
