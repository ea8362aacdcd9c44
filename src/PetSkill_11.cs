/*
 * Pet 11 counts every removed piece, the sum of gm.matchCount, against a target read from its
 * level. It plays skill 8 once when the target is reached and shows the remainder until then. From
 * level 5 it also rolls at Start, always hitting on the pet's first use, and plays skill 5 three
 * seconds after a hit.
 */
using UnityEngine;
using System;
using System.Collections;

public class PetSkill_11 : PetsFather {

	public GameManager gm;
	
	public UILabel 	SkillLabel;
	private int		Skill_Triger_Number;
	private int		Skill_Candy_Num;
	private int     Skill_Triger_Probability;
	private bool 	Skill_Triger_Already;

	public PetSkillProduceInGame PSP;

	// Use this for initialization
	void Start () {
		Skill_Candy_Num  = PetGameData.Pet11Skill_1 [PetGameData.AllPetsLv [10] - 1];
		SkillLabel.text =  Skill_Candy_Num.ToString ();
		StartCoroutine (PetSkillUpdate ());

		if (PetGameData.AllPetsLv [10] >= 5) {
			Skill_Triger_Probability = PetGameData.Pet11Skill_2 [PetGameData.AllPetsLv [10] - 1];
			Skill_Step ();
		}
	}
	
	/// <summary>
	/// Example: counts of 4, 0 and 7 give 11.
	/// </summary>
	private int RemovedCandies() {														// 記錄被消去的 糖果數
		int removed=0;
		foreach(int i in gm.matchCount){
			removed += i;
		}
		return removed;
	}

	private IEnumerator PetSkillUpdate(){
		while(true){
			yield return new WaitForSeconds (1f);
			
			// RemovedCandies is summed again in each branch, up to three times in each one-second
			// check.
			if(RemovedCandies() >= Skill_Candy_Num && Skill_Triger_Already == false){				
				Skill_Triger_Already =  true;
				
				SkillLabel.text = "0";
				PSP.ProduceSkill(8);
				Skill_Booster();
			}else if(RemovedCandies() >= Skill_Candy_Num){
				SkillLabel.text = "0";
			}else{
				SkillLabel.text = ( Skill_Candy_Num -  RemovedCandies()).ToString();
			}
		}
	}
	
	public override void Skill_Booster(){

	}

	/// <summary>
	/// This method holds the roll and is called only from Start.
	/// </summary>
	public override void Skill_Step(){
		int randomNumber = UnityEngine.Random.Range (1, 101);
		
		if(PetGameData.FirstTakePet[10] == 0){
			StartCoroutine("SkillBegin");
			GameDataManager.Instance.FirstTakePetValue(10);
		}else if(randomNumber <= Skill_Triger_Probability){
			StartCoroutine("SkillBegin");
		}
	}
	
	private IEnumerator SkillBegin(){
		yield return new WaitForSeconds(3f);
		
		PSP.ProduceSkill (5);
	}
}
