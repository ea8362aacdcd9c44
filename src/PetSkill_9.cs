/*
 * Pet 9 rolls at Start for skill 2, a board piece made by PetrandomSpecialABoard_Bomb, and plays
 * it three seconds after a hit; the pet's first use always hits. From level 5 it also shows
 * SkillInfoBorder and checks gm.matchCount[5] once a second. When the target read from its level
 * is reached, it plays skill 3, the converter prop, once.
 */
using UnityEngine;
using System.Collections;

public class PetSkill_9 : PetsFather {

	public GameManager gm;
	public WinningConditions WC;

	public GameObject 	SkillInfoBorder;
	public UILabel 		SkillLabel;
	private int			Skill_Triger_Number;
	private int			Skill_Candy_Num;
	private int     	Skill_Triger_Probability;
	private bool		Skill_Triger_Already;

	public PetSkillProduceInGame PSP;
	
	// Use this for initialization
	void Start () {
		// The chance is a percentage checked against a roll of 1 to 100, so 30 fires about 30% of
		// the time, 0 never fires and 100 or more always fires.
		Skill_Triger_Probability = PetGameData.Pet9Skill_1 [PetGameData.AllPetsLv [8] - 1];
		Skill_Bomb ();

		if (PetGameData.AllPetsLv [8] >= 5) {
			SkillInfoBorder.SetActive (true);
			Skill_Candy_Num  = PetGameData.Pet9Skill_2 [PetGameData.AllPetsLv [8] - 1];
			SkillLabel.text =  Skill_Candy_Num.ToString ();
			StartCoroutine (PetSkillUpdate ());
		}
	}

	public override void Skill_Bomb(){
		int randomNumber = UnityEngine.Random.Range (1, 101);

		if(PetGameData.FirstTakePet[8] == 0){
			StartCoroutine("SkillBegin");
			GameDataManager.Instance.FirstTakePetValue(8);
		}else if(randomNumber <= Skill_Triger_Probability){
			StartCoroutine("SkillBegin");
		}
	}

	private IEnumerator SkillBegin(){
		yield return new WaitForSeconds(3f);
		
		PSP.ProduceSkill (2);
	}

	private IEnumerator PetSkillUpdate(){
		while(true){
			yield return new WaitForSeconds (1f);

			if(gm.matchCount[5] >= Skill_Candy_Num && Skill_Triger_Already == false){					//技能9方塊總數
				Skill_Triger_Already =  true;

				SkillLabel.text = "0";
				PSP.ProduceSkill(3);
				Skill_Booster();
			}else if(gm.matchCount[5] >= Skill_Candy_Num){
				SkillLabel.text = "0";
			}else{
				SkillLabel.text = ( Skill_Candy_Num -  gm.matchCount[5]).ToString();
			}
		}
	}

	public override void Skill_Booster(){

	}
}
