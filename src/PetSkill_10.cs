/*
 * Pet 10 has two skills. A label counts down the gm.matchCount[3] still needed, and when the
 * target is reached PetSkillUpdate plays skill 5 once, then shows 0. From level 8 a roll at Start,
 * which always hits on the pet's first use, plays skill 7 three seconds later.
 */
using UnityEngine;
using System;
using System.Collections;

public class PetSkill_10 : PetsFather {

	public GameManager gm;
	public WinningConditions WC;
	
	public UILabel 	SkillLabel;
	private int		Skill_Triger_Number;
	private int		Skill_Candy_Num;
	private bool 	Skill_Triger_Already;
	private int		Skill_Triger_Probability;

	public PetSkillProduceInGame PSP;

	// Use this for initialization
	void Start () {
		Skill_Candy_Num  = PetGameData.Pet10Skill_1 [PetGameData.AllPetsLv [9] - 1];
		SkillLabel.text =  Skill_Candy_Num.ToString ();
		StartCoroutine (PetSkillUpdate ());

		if (PetGameData.AllPetsLv [9] >= 8) {
			Skill_Triger_Probability = PetGameData.Pet10Skill_3 [PetGameData.AllPetsLv [9] - 1];
			Skill_Wipe ();
		}

	}

	private IEnumerator PetSkillUpdate(){
		while(true){
			yield return new WaitForSeconds (1f);

			// Skill_Triger_Already makes the skill fire once per level, and later passes only keep
			// the label at 0.
			if(gm.matchCount[3] >= Skill_Candy_Num && Skill_Triger_Already == false){							// 偵測炸彈數量
				Skill_Triger_Already =  true;

				SkillLabel.text = "0";
				PSP.ProduceSkill(5);
				Skill_Step();
			}else if(gm.matchCount[3] >= Skill_Candy_Num){
				SkillLabel.text = "0";
			}else{
				SkillLabel.text = ( Skill_Candy_Num -  gm.matchCount[3]).ToString();
			}
		}
	}

	public override void Skill_Step(){
		
	}

	public override void Skill_Wipe(){
		// UnityEngine.Random is written out in full because System, which also has a Random, is
		// imported.
		int randomNumber = UnityEngine.Random.Range (1, 101);
		
		if(PetGameData.FirstTakePet[9] == 0){
			StartCoroutine("SkillBegin");
			GameDataManager.Instance.FirstTakePetValue(9);
		}else if(randomNumber <= Skill_Triger_Probability){
			StartCoroutine("SkillBegin");
		}
	}
	
	private IEnumerator SkillBegin(){
		yield return new WaitForSeconds(3f);
		
		PSP.ProduceSkill(7);
	}
}
