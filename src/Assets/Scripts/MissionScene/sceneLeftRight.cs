/*
 * Slides a UI element from its original anchored position toward x = 0 by 50 units each physics
 * step, snapping to (0,0) on arrival. The slide restarts whenever the object is enabled. For
 * example, original.x 500 arrives after ten steps.
 */
using UnityEngine;

public class sceneLeftRight : MonoBehaviour {

	public Vector2 original;
	private bool check = true;

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<RectTransform> ().anchoredPosition = original;
	}

	/// <summary>
	/// Resets the position and flag so the slide replays every time the object is re-enabled.
	/// </summary>
	void OnEnable(){
		check = true;
		gameObject.GetComponent<RectTransform> ().anchoredPosition = original;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (check) {
			if(gameObject.GetComponent<RectTransform> ().anchoredPosition.x != 0){
				Vector2 tempVec = gameObject.GetComponent<RectTransform> ().anchoredPosition;
				tempVec.x -= 50;
				gameObject.GetComponent<RectTransform> ().anchoredPosition = tempVec;
			}else{
				// Also zeroes y, which kept its original value throughout the slide.
				gameObject.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
				check = false;
			}
		}
	}

}
