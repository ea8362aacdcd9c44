/*
 * Grows its GameObject from zero scale over one second. It then shows the optional particle, moves
 * the object to y = 1 and fades it to transparent over another second.
 */
using UnityEngine;
using System.Collections;

public class ScaleMe : MonoBehaviour {
    public ParticleSystem particle;
	// Use this for initialization
	void Start () {
        iTween.ScaleFrom (gameObject, iTween.Hash ("scale", new Vector3(0f, 0f, 0f), "time", 1, "oncomplete", "onCompete"));
    }

    void onCompete() {

        if (particle != null) {
            particle.gameObject.SetActive(true);
        }

        // The move's oncomplete names onCompete again, so each time the move ends this method
        // reruns, restarting the move and the fade.
        iTween.MoveTo (gameObject, iTween.Hash ("y", 1, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "onCompete"));
        var tweenParms1 = new Hashtable();
        tweenParms1.Add("alpha",0);//透明度为0
        tweenParms1.Add("time",1);
        tweenParms1.Add("easetype",iTween.EaseType.linear);
        tweenParms1.Add("includechildren",false);
        iTween.FadeTo(gameObject,tweenParms1);               //完成动画
    }
}
