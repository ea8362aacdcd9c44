/*
 * Shows a pet panel with a randomly chosen pet picture and name, and switches between the play,
 * pet and buy-pets panels on button clicks. OnEnable clears GameData.petAds when it finds it set,
 * so a new pet is picked only on an enabling that follows the flag being set again.
 * PetGameData.CurrentPageStay is set to 2 when the pet panel opens and 3 when the buy panel opens.
 */
using UnityEngine;
using System.Collections;

public class PanelPetAds : MonoBehaviour {

		public UI2DSprite petBg;
		public Sprite[] pets;
		public GameObject playPanel;
		public GameObject PetPanel;
		public GameObject BuyPetsPanel;
		public UILabel name;
		public UILabel discriable;
		public AudioPlayer ap;
		private Vector2 size;


		// Use this for initialization
		void  Start ()
		{
		}
				

		public void OnEnable ()
		{
				if (GameData.petAds) {
						GameData.petAds = false;
						//init pet
						int petIndex = Random.Range (0, 11);

						Debug.Log ("bgnum = " + petIndex);
						petBg.sprite2D = pets [petIndex];
						size = petBg.localSize;
						Vector2 spriteSize = pets [petIndex].rect.size;
						// Each axis scale is the widget's local size over the sprite's pixel size,
						// times 1.5; e.g. a 200-wide widget showing a 100-wide sprite gets x scale
						// 200 * 1.5 / 100 = 3.
						petBg.transform.localScale = new Vector3 (size.x * 1.5f / spriteSize.x, size.y * 1.5f / spriteSize.y, 1.5f);
						name.text = GameData.PetName [petIndex];
				}
		}

		public void CLoseLayer ()
		{
				ap.panel_down.play_withoutGM (ap);
				this.transform.localPosition = new Vector3 (0, 836, 0);
				this.gameObject.SetActive (false); 
				
		}

		public void IknowBtnClick ()
		{
				PetGameData.CurrentPageStay = 2;
				StartCoroutine ("ShowPetPanel");
		}

		IEnumerator ShowPetPanel ()
		{
				yield return new WaitForSeconds (0.5f);
				PetPanel.SetActive (true);
				playPanel.SetActive (false);
				this.transform.localPosition = new Vector3 (0, 836, 0);
				this.gameObject.SetActive (false);
		}

		public void closePetPanel ()
		{
				PetPanel.SetActive (false);
				playPanel.SetActive (true);
		}

		public void buyPet ()
		{
				PetGameData.CurrentPageStay = 3;
				PetPanel.SetActive (false);
				BuyPetsPanel.SetActive (true);
		}

		public void Back_BuyPetPanel ()
		{
				PetPanel.SetActive (true);
				BuyPetsPanel.SetActive (false);
		}
}
