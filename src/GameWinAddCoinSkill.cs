/*
 * Shows and grants the coin reward on the win screen. Start picks a base amount from how many
 * times the level has been played, shows it, adds it to the saved coin count at once and starts
 * LaterReward. One second later LaterReward checks the chosen pet id. For ids 3, 4, 6, 9 and 10 a
 * PetN method shows that pet, flies the tuowei trail to the coin label and hands the pet's bonus
 * to ResetEffect through iTween's oncompleteparams. UpdateCoinLabel then counts the label up by
 * the bonus and saves only the bonus.
 */
using UnityEngine;
using System.Collections;

public class GameWinAddCoinSkill : MonoBehaviour 
{
	public GameObject[]	Pets;
	public UILabel 		GameWinCoin;
	public GameObject	tuowei;
	/// <summary>
	/// Every branch in Start overwrites this value, and UpdateCoinLabel later increments it, so it
	/// ends as base plus bonus.
	/// </summary>
	private int			Coin_num = 200;

	// Use this for initialization
	void Start () 
	{
		// Example: a first play gives 200 and a third play gives 25, while a play count of 0, 5 or
		// any other value falls to the else branch and gives 20.
		int playCount = GameData.LevelPlayTime;
		
		if (playCount == 1){
			Coin_num = 200;
		}else if(playCount == 2){
			Coin_num = 50;
		}else if(playCount == 3){
			Coin_num = 25;
		}else{
			Coin_num =  20;
		}

		GameWinCoin.text = Coin_num.ToString ();
		// The base coins are granted at Start; LaterReward adds a bonus pet's coins a second later.
		GameDataManager.Instance.addConin_Count (Coin_num);
		StartCoroutine (LaterReward ());
	}

	private IEnumerator LaterReward(){
		yield return new WaitForSeconds(1f);

		// Only these five ids have a bonus, and any other id falls through to the else branch.
		if (PetGameData.current_click_pet_ID == 3) {
			Pet4();
		}else if(PetGameData.current_click_pet_ID == 4){
			Pet5();
		}else if(PetGameData.current_click_pet_ID == 6){
			Pet7();
		}else if(PetGameData.current_click_pet_ID == 9){
			Pet9();
		}else if(PetGameData.current_click_pet_ID == 10){
			Pet10();
		}else{
			// With no bonus pet the label keeps the base amount, already granted at Start.
			GameWinCoin.text =  Coin_num.ToString() ;
		}
	}

	private void Pet4(){
		Pets [3].SetActive (true);
		tuowei.SetActive (true);

		// Levels are 1-based, so level 1 reads entry 0, and the level must lie between 1 and the
		// table's length.
		int pet4_coin = PetGameData.Pet4Skill [PetGameData.AllPetsLv [3] - 1];
		
		// The trail moves to the label at speed 1.5. On arrival iTween calls ResetEffect on this
		// object with pet4_coin as its argument, which is how the bonus reaches the counter.
		iTween.MoveTo (tuowei, iTween.Hash ("position" , GameWinCoin.transform.position, 
		                                                     "speed", 1.5f, 
		                                                     "easetype", iTween.EaseType.easeInOutSine, 
		                                                     "oncomplete", "ResetEffect", 
		                                                     "oncompletetarget", this.gameObject,
		                                                     "oncompleteparams", pet4_coin));
	}

	private void Pet5(){
		Pets [4].SetActive (true);
		tuowei.SetActive (true);
		
		int 	 pet5_coin = PetGameData.Pet5Skill_1[PetGameData.AllPetsLv[4] - 1];
		
		iTween.MoveTo (tuowei, iTween.Hash ("position" , GameWinCoin.transform.position, 
		                                                     "speed", 1.5f, 
		                                                     "easetype", iTween.EaseType.easeInOutSine, 
		                                                     "oncomplete", "ResetEffect", 
		                                                     "oncompletetarget", this.gameObject,
		                                                     "oncompleteparams", pet5_coin));
	}

	private void Pet7(){
		// Below level 5 nothing is shown, and the label keeps the base amount set at Start.
		if(PetGameData.AllPetsLv [6] >= 5){
			Pets[6].SetActive(true);
			tuowei.SetActive(true);
			
			// Reads pet 7's coin table, as the pet room shows it; Pet9 and Pet10 (ids 9 and
			// 10) read pets 10 and 11's.
			int 	 pet7_coin = PetGameData.Pet7Skill_2 [PetGameData.AllPetsLv [6] - 1];
			
			iTween.MoveTo (tuowei, iTween.Hash ("position" , GameWinCoin.transform.position, 
			                                                     "speed", 1.5f, 
			                                                     "easetype", iTween.EaseType.easeInOutSine, 
			                                                     "oncomplete", "ResetEffect", 
			                                                     "oncompletetarget", this.gameObject,
			                                                     "oncompleteparams", pet7_coin));
		}
	}


	private void Pet9(){
		if(PetGameData.AllPetsLv [9] >= 5){
			Pets[9].SetActive(true);
			tuowei.SetActive(true);
			
			int 	 pet9_coin = PetGameData.Pet10Skill_2 [PetGameData.AllPetsLv [9] - 1];
			
			iTween.MoveTo (tuowei, iTween.Hash ("position" , GameWinCoin.transform.position, 
			                                                     "speed", 1.5f, 
			                                                     "easetype", iTween.EaseType.easeInOutSine, 
			                                                     "oncomplete", "ResetEffect", 
			                                                     "oncompletetarget", this.gameObject,
			                                                     "oncompleteparams", pet9_coin));
		}
	}

	private void Pet10(){
		// This bonus needs level 8, where Pet7 and Pet9 need only level 5.
		if(PetGameData.AllPetsLv [10] >= 8){
			Pets[10].SetActive(true);
			tuowei.SetActive(true);

			int 	 pet10_coin = PetGameData.Pet11Skill_3 [PetGameData.AllPetsLv [10] - 1];

			iTween.MoveTo (tuowei, iTween.Hash ("position" , GameWinCoin.transform.position, 
			                                                     "speed", 1.5f, 
			                                                     "easetype", iTween.EaseType.easeInOutSine, 
			                                                     "oncomplete", "ResetEffect", 
			                                                     "oncompletetarget", this.gameObject,
			                                                     "oncompleteparams", pet10_coin));
		}
	}
	/// <summary>
	/// iTween calls this when a trail arrives, passing the bonus that was given as
	/// oncompleteparams.
	/// </summary>
	private void ResetEffect(int pet_coin){
		tuowei.SetActive (false);

		StartCoroutine(UpdateCoinLabel (pet_coin));
	}

	private IEnumerator UpdateCoinLabel(int pet_coin){
		// Each pass adds one coin, and the loop yields on passes 0, 3, 6 and so on, so a bonus of
		// 10 takes four short waits. Each wait lasts at least one frame, so the speed of the
		// count-up follows the frame rate.
		for(int i=0; i<pet_coin; i++){
			Coin_num = Coin_num + 1;
			GameWinCoin.text =  Coin_num.ToString() ;
			if(i%3 == 0){
				yield return new WaitForSeconds(0.001f);
			}
		}

		// Adds the bonus alone; the base was granted at Start.
		GameDataManager.Instance.addConin_Count (pet_coin);
	}
}
