/*
 * Rotates this object by drags, then clamps local pitch and yaw to within theClamp on either side
 * of zero, with roll forced to 0. Update uses MobileSwipe, which follows only the first finger
 * down until it lifts or is cancelled. NewSwipe is a mouse version that ignores the invert
 * setting.
 */
using UnityEngine;

public class rotatoryScript : MonoBehaviour {

	public int rotMultiplyer;

	public Vector3 theClamp;

	Vector3 mouseLastFramePosition;
	Vector3 clampedEuler;

	int touchID = -1;

	void Start(){
		// A saved Invert of 1, which is also the default, flips both drag axes.
		if (PlayerPrefs.GetInt ("Invert", 1) == 1)
			invert = -1;
		else
			invert = 1;
	}

	bool isDragging = false;

	void Update(){
		MobileSwipe ();
	}

	int invert;

	public void MobileSwipe()
	{
		foreach (Touch t in Input.touches) {
			if (t.phase == TouchPhase.Began && touchID == -1) {
				touchID = t.fingerId;
				mouseLastFramePosition = Camera.main.ScreenToViewportPoint(t.position);
				isDragging = true;
			}
			
			if(t.phase == TouchPhase.Moved && touchID == t.fingerId)
			{
				Vector3 currentFramePosition = Camera.main.ScreenToViewportPoint(t.position);
				Vector3 change = currentFramePosition - mouseLastFramePosition;
				mouseLastFramePosition = Camera.main.ScreenToViewportPoint(t.position);
				transform.Rotate(invert * change.y * rotMultiplyer, invert * -change.x * rotMultiplyer, 0);
				clamper();
			}

			if((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && touchID == t.fingerId)
			       touchID = -1;
			
		}
	}

	public void NewSwipe()
	{
		if (Input.GetMouseButtonDown (0)) {
			mouseLastFramePosition = Camera.main.ScreenToViewportPoint (Input.mousePosition);
			isDragging = true;
		}

		if (isDragging) {
			Vector3 currentFramePosition = Camera.main.ScreenToViewportPoint (Input.mousePosition);
			Vector3 change = currentFramePosition - mouseLastFramePosition;
			mouseLastFramePosition = Camera.main.ScreenToViewportPoint (Input.mousePosition);
			transform.Rotate (change.y * rotMultiplyer, -change.x * rotMultiplyer, 0);
			clamper();
		}

		if (Input.GetMouseButtonUp (0)) {
			isDragging = false;
		}
	}

	public void clamper()
	{
		clampedEuler = transform.localRotation.eulerAngles;

		// Euler angles come back in 0 to 360, so values below 180 count as positive turns and the
		// rest as negative ones. With theClamp.x at 30, an angle of 50 becomes 30 and 300 becomes
		// 330.
		if (clampedEuler.x < 180)
			clampedEuler.x = Mathf.Clamp (clampedEuler.x, 0, theClamp.x);
		else
			clampedEuler.x = Mathf.Clamp (clampedEuler.x, 360 - theClamp.x, 360);

		if (clampedEuler.y < 180)
			clampedEuler.y = Mathf.Clamp (clampedEuler.y, 0, theClamp.y);
		else
			clampedEuler.y = Mathf.Clamp (clampedEuler.y, 360 - theClamp.y, 360);

		clampedEuler.z = 0;

		transform.localRotation = Quaternion.Euler (clampedEuler);
	}
}
