/*
 * Recoiler kicks the object back along local z to recoilZ behind its starting z. Update then moves
 * it forward by incrementZ each frame until it passes the start.
 */
using UnityEngine;

public class RecoilScript : MonoBehaviour {

	public float recoilZ;
	public float incrementZ;
	Vector3 originalPos;
	Vector3 currentPos;

	void Start () 
	{
		originalPos = transform.localPosition;
	}

	bool recoiling = false;

	void Update()
	{
		if (recoiling) {
			currentPos = transform.localPosition;
						currentPos.z += incrementZ;
			transform.localPosition = currentPos;
			if(currentPos.z > originalPos.z)
			{
				recoiling = false;
			}			
		}
	}

	public void Recoiler()
	{
		Vector3 recoiledPos = transform.localPosition;
		recoiledPos.z = originalPos.z - recoilZ;
		transform.localPosition = recoiledPos;
		recoiling = true;
	}
}
