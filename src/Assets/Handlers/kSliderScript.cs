/*
 * Lays out a row of UI buttons spaceBetweenButtons apart. A mouse drag then slides them
 * horizontally together, clamped so the row stops at its ends.
 */
using UnityEngine;

public class kSliderScript : MonoBehaviour {
	public GameObject[] buttons;
	public int spaceBetweenButtons;
	public float maxScale = 1000;

	void Start () 
	{
		clamp = new Vector2[buttons.Length];

		int number = 0;

		for(int obj = 0; obj < buttons.Length; obj++)
		{
			buttons[obj].GetComponent<RectTransform>().anchoredPosition = new Vector2(number, 0);
			number += spaceBetweenButtons;
		}
		float furthest = buttons[buttons.Length -1].GetComponent<RectTransform>().anchoredPosition.x;

		for(int obj = 0; obj < buttons.Length; obj++)
		{
			// Each button may move from its start x minus the last button's x up to its start x.
			// With spacing 200 and three buttons at 0, 200 and 400, button 1 gets the range [-200,
			// 200].
			clamp[obj].x = buttons[obj].GetComponent<RectTransform>().anchoredPosition.x - furthest;
			clamp[obj].y = buttons[obj].GetComponent<RectTransform>().anchoredPosition.x;
		}

	}
	public float swipeMultiplyer = 1000;

	void Update()
	{
		mover ();
	}

	Vector2[] clamp;
	Vector3 mouseLastFramePosition;
	bool isDragging = false;


	void mover()
	{

		if (Input.GetMouseButtonDown (0)) {
			mouseLastFramePosition = Camera.main.ScreenToViewportPoint (Input.mousePosition);
			isDragging = true;
		}
		if (isDragging) {
			Vector3 currentFramePosition = Camera.main.ScreenToViewportPoint (Input.mousePosition);
			Vector3 change = currentFramePosition - mouseLastFramePosition;
			mouseLastFramePosition = Camera.main.ScreenToViewportPoint (Input.mousePosition);
			for(int obj = 0; obj < buttons.Length; obj++)
			{
				// The viewport change spans 0 to 1 across the screen, so a full-width drag moves
				// each button by swipeMultiplyer units.
				buttons[obj].transform.Translate(change.x * swipeMultiplyer, 0 , 0);
				Vector2 temp = buttons[obj].GetComponent<RectTransform>().anchoredPosition;
				temp.x = Mathf.Clamp(temp.x, clamp[obj].x, clamp[obj].y);
				buttons[obj].GetComponent<RectTransform>().anchoredPosition = temp;
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			isDragging = false;
		}
	}

	/// <summary>
	/// Shrinks each button by its distance from x = 0 divided by maxScale, subtracted from this
	/// object's own scale. At x = 500 with maxScale 1000, a scale of 1 becomes 0.5.
	/// </summary>
	void resizer ()
	{
		for(int obj = 0; obj < buttons.Length; obj++)
		{
			Vector2 temp = buttons[obj].GetComponent<RectTransform>().anchoredPosition;
			if(temp.x < 0)
				temp.x = -temp.x;
			float leScaler = (temp.x / maxScale);
			
			buttons[obj].transform.localScale = new Vector3(transform.localScale.x - leScaler, transform.localScale.y - leScaler, transform.localScale.z - leScaler);
		}
	}
}
