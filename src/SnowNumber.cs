/*
 * On Start, puts the saved snow total, or 0 if none is saved, into this object's UILabel.
 */
using UnityEngine;
using GameDataEditor;
using Facebook.Unity;
public class SnowNumber : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		this.gameObject.GetComponent <UILabel> ().text = getSnowNumber ().ToString ();
	}
	
	public int getSnowNumber ()
	{
			return PlayerPrefs.GetInt ("SnowTotalNumber", 0);
	}
	
}
