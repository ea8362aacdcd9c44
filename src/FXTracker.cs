using UnityEngine;

/// <summary>
/// Forwards a click on this button to FXToggle on the "Sound Buttons" object, tagged with this
/// button's type.
/// </summary>
public class FXTracker : MonoBehaviour {
	//This is a "Slave script" that will be attached to apropriate buttons to communicate with the "FXToggle" script
	//"I am a" type, now in use roughly as a replacement for the "mytag.text" function or variable or whatever it is that was used before
	public soundButtonType IamA;
	
	
	private FXToggle myMaster; 		//Var holding reference to the master, aka FXToggle script

	private bool isScriptBroken;	//"Error" variable to track whether the references in the script are set up correctly

	//Relay itself
	void OnMouseUpAsButton(){
			// Unity calls this only when press and release land on the same collider. It does
			// nothing when the master was not found.
			if(!isScriptBroken)myMaster.slaveClick(IamA);	//Call out master
	}

	// Use this for initialization
	void Awake () {
		//Searching for the reference by name
		myMaster = GameObject.Find("Sound Buttons").GetComponent<FXToggle>();
		if(myMaster==null){
			Debug.Log("You changed the \"Sound Button\" game object! revise the FXTracker script!");
			// Marks the relay as broken so later clicks are ignored.
			isScriptBroken=true;
		}
	}
}
