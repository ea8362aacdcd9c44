/*
 * Keeps the screen awake and loads scene index 1 asynchronously. A UISlider fills by 0.01 per
 * frame before the scene is allowed to activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadSceneScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		LoadGame();
	}

	public void LoadGame() {
		StartCoroutine(StartLoading(1));
	}

	IEnumerator StartLoading(int scene) {
		float displayProgress = 0;
		float toProgress    = 0;
		AsyncOperation op = SceneManager.LoadSceneAsync(scene);
		op.allowSceneActivation = false; 
		// With activation held back, progress stops at 0.9 and this loop ends. The next loop fills
		// the bar from 0.9 to 1 in about ten frames.
		while (op.progress < 0.9f){
			toProgress = op.progress;
			while (displayProgress < toProgress)
			{
				displayProgress += 0.01f;
				SetLoadingPercentage(displayProgress);
				yield return new  WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}
		toProgress = 1;
		while (displayProgress < toProgress){
			displayProgress += 0.01f;
			SetLoadingPercentage(displayProgress);
			yield return new WaitForEndOfFrame();
		}
		op.allowSceneActivation = true; 
	}
	
	void SetLoadingPercentage(float progress) {
		gameObject.GetComponent<UISlider>().value = progress;
	}


}
