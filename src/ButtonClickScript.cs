using UnityEngine;

public class ButtonClickScript : MonoBehaviour {

	Vector3 target;
	Vector3 down;
	float lastDelta;
	private Camera myCamera;
	private int current_level;
	private GameObject current_level_go;
	private Transform cameraTransform;
	private Vector3 Current_Level_v3=new Vector3();
	private float cameraToLevelOffset;

	public Transform startTransform;
	public Transform endTransform;
	public float distance;

	private Vector3 current;
	private Vector3 cur_ScreenToWorld;
	private float delta;
	// Use this for initialization
	void Start ()
	{
		myCamera = GetComponent<Camera>();
		cameraTransform = gameObject.transform;
		// current_level is zero-based, so the next level's button is named current_level+1.
		current_level = GameDataManager.Instance.getCurrentLevelNum()-1;

		cameraToLevelOffset = transform.position.z - distance;

		// Once every level is done there is no button past the last one, so the last level is
		// targeted instead.
		if(current_level < Commondata.GameTotalLevelNumber)
		{
			current_level_go = GameObject.Find((current_level+1).ToString()).gameObject;
		}
		else
		{
			current_level_go = GameObject.Find(current_level.ToString()).gameObject;
		}
		Current_Level_v3 = cameraTransform.position;
		// The end test uses the placement's offset of 20, so the camera never goes past the end
		// bound.
		if(current_level_go.transform.position.z+cameraToLevelOffset+20 > endTransform.position.z)
		{
			Current_Level_v3.z = endTransform.position.z;	
		}else if(current_level_go.transform.position.z+cameraToLevelOffset+15 < startTransform.position.z){
			Current_Level_v3.z = startTransform.position.z;		
		}else{
			Current_Level_v3.z = current_level_go.transform.position.z+cameraToLevelOffset+20;		
		}
		cameraTransform.position= Current_Level_v3;
		
	}
	/// <summary>
	/// True when NGUI's raycast hits a collider, so the map doesn't scroll while the pointer is on a
	/// UI widget.
	/// </summary>
	public static bool IsMouseOverUI(){
		Vector3 m = Input.mousePosition;
		GameObject selectObj = UICamera.Raycast(m)?UICamera.lastHit.collider.gameObject  : null;
		if(selectObj != null) 
		{
			return true;
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButton(0) && !IsMouseOverUI()) 
		{
		if(Input.GetMouseButtonDown(0))
		{
			down =Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, myCamera.nearClipPlane));
			
			
		}
		if (Input.GetMouseButton(0))
		{
			current = transform.position;
			cur_ScreenToWorld = 
				Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, myCamera.nearClipPlane));
			
			// Vertical drag in world units is scaled by 1000 onto the camera's z; down.y then
			// advances by the same amount, so each frame applies only new movement.
			delta=cur_ScreenToWorld.y-down.y;
			current.z+=delta*1000;
			// An unchanged delta returns without moving, which also skips a repeated identical
			// step.
			if(delta==lastDelta)
			{
				return;
			}
			current=new Vector3(current.x,current.y,Mathf.Clamp(current.z,startTransform.position.z,endTransform.position.z));
				
			transform.position=current;
			lastDelta=delta;
			down.y+=delta;
		}
		}
		else if (Input.GetMouseButton(0))
		{
			// Held over a widget: the drag origin follows the pointer, so leaving the widget
			// does not jump the map.
			down =Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, myCamera.nearClipPlane));
		}
	}
}
