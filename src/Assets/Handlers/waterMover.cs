/*
 * Moves the object by hotlineBling each physics step. It snaps back to startingPOS on enable or
 * once z drops below -distance, giving a looping scroll.
 */
using UnityEngine;

public class waterMover : MonoBehaviour {
	public Transform ship;
	public Transform other;
	public Vector3 hotlineBling;
	public Vector3 startingPOS;
	public float distance;

	void Start () 
	{

	}



	void OnEnable()
	{
		transform.position = startingPOS;
	}

	void FixedUpdate () 
	{

		transform.Translate (hotlineBling);
		if (transform.position.z < -distance) {
			transform.position = startingPOS;			
		}
	}
}
