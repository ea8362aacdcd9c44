/*
 * Shows this object's name on the label and loads the scene with that name on click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class testLevelSelect : MonoBehaviour {
	public UILabel levelLabel;

	// Use this for initialization
	void Start () {
		levelLabel.text = gameObject.name;
	}

	public void levelButtonclick() {
		SceneManager.LoadScene(gameObject.name);
	}
}
