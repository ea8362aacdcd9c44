/*
 * Runs a popup that shows the chosen level's number and earned stars, and either loads GameScene
 * or closes. setPanelLevelNum must run before PlayMoveIn so the label and stars match the level
 * being opened. PlayMoveIn sets GameData.isPanelOpen, and it is cleared again when the popup
 * closes or the scene loads. Playing and closing both wait 0.2 seconds before acting, so the click
 * sound or close animation starts first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;

public class PanelPlay : MonoBehaviour
{
	
		public AudioPlayer audioPlayer;

		public UILabel LevelNumber;

		public GameObject shieldLayer;

		public GameObject bg2;

		public GameObject bg;

		public GameObject stars_1;

		public GameObject stars_2;

		public GameObject stars_3;

		// Use this for initialization
		void Start ()
		{
		
		}

		public void setPanelLevelNum ()
		{	
				LevelNumber.text = GameDataManager.Instance.getLevelNumber ().ToString ();
				Debug.Log ("LevelNumber = " + LevelNumber.text);

				setPlayPanelStars ();
		}

		// play 
		public void PlayGame ()
		{
				playButtonClickEffect ();
				StartCoroutine ("loadLevel");
		}


		IEnumerator loadLevel ()
		{
				// The short delay lets the click sound begin before the scene is replaced.
				yield return new WaitForSeconds (0.2f);

				string levelName = GameDataManager.Instance.getLevelNumber ().ToString ();

				// Cleared before loading so the open-panel flag does not carry into GameScene.
				GameData.isPanelOpen = false;
				Application.LoadLevel ("GameScene");
		}

		void playButtonClickEffect ()
		{
				audioPlayer.button_click.play_withoutGM (audioPlayer);
		}   
		// play end

		public void CLoseLayer ()
		{
				// Clears the flag that the level buttons set when they open this popup.
				Commondata.isGotoPlayPanel = false;
				playButtonClickEffect ();
				PlayMoveOut ();
		}

		public void PlayMoveIn ()
		{
				GameData.isPanelOpen = true;
				bg2.GetComponent<Animation> ().Play ("PopupOpen 1");
				this.gameObject.SetActive (true);
		}

		public void PlayMoveOut ()
		{
				bg2.GetComponent<Animation> ().Play ("PopupClose 1");
				StartCoroutine ("waitMoveOut");

		}

		IEnumerator waitMoveOut ()
		{
				yield return new WaitForSeconds (0.2f);
				GameData.isPanelOpen = false;
				this.gameObject.SetActive (false); 
		}
		
		public void setPlayPanelStars ()
		{
				int curLevel = GameDataManager.Instance.getLevelNumber ();
				int gameStars = GameDataManager.Instance.getLevelStars (curLevel);
				// Star counts outside 0 to 3 leave the three star objects as they were.
				switch (gameStars) {
				case 0:
						stars_1.SetActive (false);
						stars_2.SetActive (false);
						stars_3.SetActive (false);
						break;
				case 1:
						stars_1.SetActive (true);
						stars_2.SetActive (false);
						stars_3.SetActive (false);
						break;
				case 2:
						stars_1.SetActive (true);
						stars_2.SetActive (true);
						stars_3.SetActive (false);
						break;
				case 3:
						stars_1.SetActive (true);
						stars_2.SetActive (true);
						stars_3.SetActive (true);
						break;
				default:
						break;
				}
		}
	
		public void ShareButton ()
		{	
				int curLevel = GameDataManager.Instance.getLevelNumber ();
				// The share URL is joined directly to the app identifier, followed by the current
				// level number.
				UM_ShareUtility.ShareMedia ("Share to Friends", "I found a Cool Match Game,the link is " + GameData.googleShareUrl + Application.identifier 
			+ " , I was on " + curLevel + " Stage. Wish play with you.Come join me!");
		}
		
}
