/*
 * A left-click raycast whose first hit shares this object's name plays "click". On other frames,
 * "idle" plays once nothing is running.
 */
using UnityEngine;

public class GoatAnimation : MonoBehaviour {
	
	RaycastHit hitInfo;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hitInfo))
			{
				if(hitInfo.collider.gameObject.name==gameObject.name)
				{
					GetComponent<Animation>().Play("click"); 
				}
			}
		}
		else if(!GetComponent<Animation>().isPlaying)
		{
			GetComponent<Animation>().Play("idle");
		}
	}
}
