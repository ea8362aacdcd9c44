using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns a short-lived "+score" copy of this label. The template itself stays at zero scale.
/// </summary>
public class HUDPopUp : MonoBehaviour {
	private UILabel ScoreLabel;
	private Vector3 showSize;

	public HUDPopUp(){}

	public void Awake() {
		ScoreLabel = GetComponent<UILabel> ();
		transform.localScale = new Vector3 (0, 0, 1);
	}

	public void display(int score){
		gameObject.SetActive (true);
		// The text is set before cloning so the copy carries the score.
		ScoreLabel.text = "+"+score.ToString ();
		GameObject _g = GameObject.Instantiate (gameObject);
		_g.transform.parent = gameObject.transform.parent;
		_g.transform.position = gameObject.transform.position;
		_g.transform.localScale = new Vector3 (0.05f, 0.05f, 1);
		_g.gameObject.SetActive (true);
		// The rise lasts 2 s, but the copy is destroyed after 0.7 s, so only the start of the rise
		// is seen.
		iTween.MoveTo (_g, iTween.Hash ("y", _g.transform.position.y + 0.1, "time",2f, "easeType", iTween.EaseType.easeOutCirc));
		// This coroutine runs on the template, so the template must stay active until it fires.
		StartCoroutine ("HideScore", _g);
	}
		
	IEnumerator HideScore(GameObject scoreHUDObj) {
		yield return new WaitForSeconds(0.7f);
		Destroy (scoreHUDObj);
	}
}
