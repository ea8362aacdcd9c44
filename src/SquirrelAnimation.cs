/*
 * Plays "click" when a left-click raycast hits this object, and otherwise restarts "idle" whenever
 * no clip is running.
 */
using UnityEngine;

public class SquirrelAnimation : MonoBehaviour {
	
	RaycastHit hitInfo;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hitInfo))
			{
				// Hits are matched by name, so any object with this same name counts as a hit.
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
