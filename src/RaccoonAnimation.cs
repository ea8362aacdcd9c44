/*
 * A left-click raycast that hits an object sharing this object's name plays "click". Otherwise
 * "idle" plays once no clip is running.
 */
using UnityEngine;

public class RaccoonAnimation : MonoBehaviour {
	
	RaycastHit hitInfo;

	int id=1;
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
				if(hitInfo.collider.gameObject.name==gameObject.name)
				{
					GetComponent<Animation>().Play("click"); 
					id=1;
				}
			}
		}
		else if(!GetComponent<Animation>().isPlaying)
		{
			// id is only ever assigned 1, so this check passes every time.
			if(id==1)
			{
			GetComponent<Animation>().Play("idle");
				id=1;
			}
		}
	}
}
