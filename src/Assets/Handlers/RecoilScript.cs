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

	bool r = false;

	void Update()
	{
		if (r) {
			currentPos = transform.localPosition;
						currentPos.z += incrementZ;
			transform.localPosition = currentPos;
			if(currentPos.z > originalPos.z)
			{
				r = false;
			}			
		}
	}

	public void Recoiler()
	{
		Vector3 jizz = transform.localPosition;
		jizz.z = originalPos.z - recoilZ;
		transform.localPosition = jizz;
		r = true;
	}
}
