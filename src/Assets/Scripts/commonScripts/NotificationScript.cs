/*
 * Shows a text message, then hides its own GameObject two seconds later. It starts hidden, so
 * callers must activate it before ShowMessage.
 */
using UnityEngine;
using System.Collections;

public class NotificationScript : MonoBehaviour {

	public UnityEngine.UI.Text txt;
	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
	}
	public void ShowMessage(string msg){
		StartCoroutine (ShowNoti (2));
		txt.text = msg;
	}

	 IEnumerator ShowNoti(float t) {
		yield return new WaitForSeconds(t);
		gameObject.SetActive (false);
	}

}
