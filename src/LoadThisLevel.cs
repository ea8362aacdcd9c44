/*
 * Loads the scene named by sceneName when this object is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadThisLevel : MonoBehaviour {
	public string sceneName="SceneNameHere";
	void  OnMouseUpAsButton (){
		SceneManager.LoadScene(sceneName);
	}
}
