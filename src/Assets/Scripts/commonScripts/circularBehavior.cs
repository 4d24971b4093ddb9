/*
 * Orbits this object around origin on the horizontal plane at radius, moving the angle by speed
 * degrees each physics step and always facing origin; ZoomIn and ZoomOut change the radius within
 * minZoom–maxZoom.
 */
using UnityEngine;

public class circularBehavior : MonoBehaviour {

	public Transform origin;
	public float degrees = 1;
	public float radius;
	public float speed;
	public float minZoom;
	public float maxZoom;
	private Vector2 circle;
	// Use this for initialization
	void Start () {
	
	}
	public void ZoomIn(float f){
		radius -= f;
		if(radius<minZoom){
			radius = minZoom;
		}
	}
	public void ZoomOut(float f){
		radius += f;
		if(radius>maxZoom){
			radius= maxZoom;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		circle.x = origin.position.x + radius * Mathf.Cos (degrees * Mathf.Deg2Rad);
		// circle.y carries the world z offset. Example: radius 10 at 90 degrees gives x offset 0
		// and z offset 10.
		circle.y = origin.position.z + radius * Mathf.Sin(degrees* Mathf.Deg2Rad);
		transform.position = new Vector3 (circle.x, transform.position.y, circle.y);
		degrees += speed;
		transform.LookAt (origin.position);
	}
}
