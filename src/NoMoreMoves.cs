/*
 * On start, doubles the object's x and y scale over 0.5 seconds with a bouncing ease.
 */
using UnityEngine;

public class NoMoreMoves : MonoBehaviour {
	// Use this for initialization
	void  Start (){
		Vector3 now = Vector3.Scale(gameObject.transform.localScale, new Vector3(2, 2, 1));
		LeanTween.scale(gameObject, now, 0.5f).setEase(LeanTweenType.easeOutBounce);
	
	}

}
