/*
 * Shows a floating "+score" label. display clones this label, drifts the clone upward with iTween
 * and destroys it after 0.7 seconds, while the original stays as the template.
 */
using UnityEngine;
using System.Collections;

public class HUDPopUp : MonoBehaviour {
	private UILabel ScoreLabel;
	private Vector3 showSize;

	public HUDPopUp(){}

	public void Awake() {
		ScoreLabel = GetComponent<UILabel> ();
		// The template starts at zero scale, so activating it in display shows nothing; only the
		// clones get a visible scale.
		transform.localScale = new Vector3 (0, 0, 1);
	}

	public void display(int score){
		gameObject.SetActive (true);
		ScoreLabel.text = "+"+score.ToString ();
		GameObject popup = GameObject.Instantiate (gameObject);
		popup.transform.parent = gameObject.transform.parent;
		popup.transform.position = gameObject.transform.position;
		popup.transform.localScale = new Vector3 (0.05f, 0.05f, 1);
		popup.gameObject.SetActive (true);
		iTween.MoveTo (popup, iTween.Hash ("y", popup.transform.position.y + 0.1, "time",2f, "easeType", iTween.EaseType.easeOutCirc));
		StartCoroutine ("HideScore", popup);
	}
		
	IEnumerator HideScore(GameObject scoreHUDObj) {
		yield return new WaitForSeconds(0.7f);
		Destroy (scoreHUDObj);
	}
}
