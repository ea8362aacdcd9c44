/*
 * Spins its object 300 degrees a second about its local z axis.
 */
using UnityEngine;

public class RotateGuangQuan : MonoBehaviour 
{
	void Update () 
	{
		this.gameObject.transform.Rotate(0, 0, -300 * Time.deltaTime, Space.Self );
	}
}
