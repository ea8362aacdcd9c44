/*
 * Destroys its own GameObject after destroytime seconds, using 3 seconds when the field is zero.
 */
using UnityEngine;

public class DestoryMe : MonoBehaviour
{
	public float destroytime;

	// Use this for initialization
	void Start ()
	{

		if (destroytime == 0) {
			destroytime = 3;
		}

		Invoke("doDestroy",destroytime);
	}

	void doDestroy() {
		Destroy(gameObject);
	}




}
