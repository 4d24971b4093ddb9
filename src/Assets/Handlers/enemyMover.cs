/*
 * Pushes the rigidbody each physics step with a relative force and torque, and destroys it when it
 * crosses z > 0 or falls below y = 0. Crossing z > 0 damages the linked HealthManager and vibrates
 * the device; for Allies it also counts a kill, plus an objective in Mission One. Falling below
 * zero fails the mission for Allies; for other tags it counts a kill and, in some missions, an
 * objective.
 */
using UnityEngine;

public class enemyMover : MonoBehaviour {
	public Vector3 direction;
	public Vector3 turn;
	public HealthManager hm;
	public float maxHeight = 15;
	

	void Start()
	{
		gm = GameObject.FindGameObjectWithTag ("Manager");
		turn.y = 0;
	}

	public int damage;

	void OnEnable()
	{
		if (this.tag == "Bomber") {
			GameObject g = GameObject.FindGameObjectWithTag ("Manager");
			g.GetComponent<inGameUI>().warningMenuFunc("Bomber Approaching!");



		}
	}

	GameObject gm;



	public void isHit()
	{
		// Gravity plus a large spin to a random side make the object tumble, which leads to the y
		// < 0 branch.
		this.rigidbody.useGravity = true;
				int rand = Random.Range(0,2);
				if(rand == 0)
				{
					turn.y = 30000;
				}
				else 
				{
					turn.y = -30000;
				}
				turn.x = 30000;
	}

	void FixedUpdate () 
	{
		this.rigidbody.AddRelativeTorque (turn);
		this.rigidbody.AddRelativeForce(direction);
		if (transform.position.y  > maxHeight) {
			direction.z = 0;		
		}

			if(transform.position.z > 0)
			{
				if(gameObject.tag == "Ally")
				{
					gm.GetComponent<objectivesManager>().incrementKills("Ally");
				}
				hm.hit(damage);
				Handheld.Vibrate();
			    if(Application.loadedLevelName == "Mission One" && gameObject.tag == "Ally")
					gm.GetComponent<objectivesManager>().incrementObjectives();
				Destroy(gameObject);
			}

		//destroy
		if(transform.position.y < 0 )
		{
			if(gameObject.tag == "Ally")
			{
				gm.GetComponent<inGameUI>().failure();
			}
			else
				gm.GetComponent<objectivesManager>().incrementKills(gameObject.tag);
			if((Application.loadedLevelName == "Mission Two" && gameObject.tag == "Bomber") || (Application.loadedLevelName == "Mission Three" && gameObject.tag == "Enemy"))
				gm.GetComponent<objectivesManager>().incrementObjectives();
			Destroy(gameObject);
		}
	}
}
