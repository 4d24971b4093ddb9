/*
 * Draws a marker texture over each object tagged Ally, Enemy or Bomber that is within maxDistance
 * of this object and roughly in front of it, using one TargetTexture entry per tag.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour
{
	public Texture2D[] TargetTexture;
	public float maxDistance = 250f;
	public float maxlook	= 0.8f;
	public bool hud = true;

	void Start(){
	} 
	void OnGUI ()  
	{     
		printer("Ally",0);
		printer("Enemy",1);
		printer("Bomber",2);
	}    

	void printer(string leTag, int texture)
	{
		if (hud) {
			GameObject[] target = GameObject.FindGameObjectsWithTag (leTag);  
            
            		for(int i = 0; i < target.Length; i++)  
			{  
                		if(Vector3.Distance(transform.position, target[i].transform.position) < maxDistance)  
				{  
					Vector3 dir = (target[i].transform.position - Camera.main.transform.position).normalized;

					// The dot product compares the camera-to-target direction with this object's
					// forward. A value of 1 is dead ahead, so maxlook 0.8 keeps targets within
					// about 37 degrees.
					float direction = Vector3.Dot(dir, transform.forward);
                    
                    			if(direction >= maxlook)  
					{  
                        			Vector3 targetPos = Camera.main.WorldToScreenPoint(target[i].transform.position);  
                        
                        			// Screen y is flipped because WorldToScreenPoint measures from
                        			// the bottom-left while GUI rects start at the top-left.
                        			// Subtracting half the texture size centres the marker on the
                        			// target.
                        			if(TargetTexture[texture]) 
						GUI.DrawTexture( new Rect(targetPos.x - TargetTexture[texture].width / 2,Screen.height - targetPos.y - TargetTexture[texture].height / 2,TargetTexture[texture].width,TargetTexture[texture].height),TargetTexture[texture]);  
                	    		}  
                		}  
            		} 
		}
	} 

}
