using UnityEngine;
using UnityEngine.SceneManagement;
public class StartPage : MonoBehaviour {
	private AudioPlayer Audioplayer;
    // Use this for initialization
    void Start () {
		Audioplayer = GetComponent<AudioPlayer> ();
	}
	
	// Update is called once per frame
	void Update () {
		// On Android the back key reports as Escape, so pressing it on the start page quits the
		// app.
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit();
		}
	}
    public void startButtonClick()
    {
        Audioplayer.button_click_ok.play_withoutGM(Audioplayer);
        SceneManager.LoadScene("LevelScene");
    }
    
}
