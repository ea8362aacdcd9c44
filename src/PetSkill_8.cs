/*
 * Pet 8 always rolls at Start for skill 4, which gives three moves back three seconds after a hit,
 * and the pet's first use always hits. From level 5 it also shows SkillInfoBorder and a counter of
 * all removed pieces. When the target read from its level is reached, it plays skill 6, the
 * vertical prop, once.
 */
using UnityEngine;
using System.Collections;

public class PetSkill_8 : PetsFather {

	public GameManager gm;

	public GameObject 	SkillInfoBorder;
	public UILabel 		SkillLabel;
	private int			Skill_Triger_Number;
	private int			Skill_Candy_Num;
	private int     	Skill_Triger_Probability;
	private bool 		Skill_Triger_Already;

	public PetSkillProduceInGame PSP;

	// Use this for initialization
	void Start () {
		Skill_Triger_Probability = PetGameData.Pet8Skill_1 [PetGameData.AllPetsLv [7] - 1];
		Skill_Step ();
		
		// Below level 5 the border stays as the scene set it and no counter runs, so skill 6 never
		// fires.
		if (PetGameData.AllPetsLv [7] >= 5) {
			SkillInfoBorder.SetActive (true);
			Skill_Candy_Num  = PetGameData.Pet8Skill_2 [PetGameData.AllPetsLv [7] - 1];
			SkillLabel.text =  Skill_Candy_Num.ToString ();
			StartCoroutine (PetSkillUpdate ());
		}
	}
	
	public override void Skill_Step(){
		int randomNumber = UnityEngine.Random.Range (1, 101);
		
		if(PetGameData.FirstTakePet[7] == 0){
			StartCoroutine("SkillBegin");
			GameDataManager.Instance.FirstTakePetValue(7);
		}else if(randomNumber <= Skill_Triger_Probability){
			StartCoroutine("SkillBegin");
		}
	}
	
	private IEnumerator SkillBegin(){
		yield return new WaitForSeconds(3f);
		
		PSP.ProduceSkill (4);
	}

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
			
			// Skill_Triger_Already stays false until the first hit, so this branch runs once per
			// level.
			if(RemovedCandies() >= Skill_Candy_Num && Skill_Triger_Already == false){
				Skill_Triger_Already =  true;
				SkillLabel.text = "0";
				PSP.ProduceSkill(6);
				Skill_Booster();
			}else if(RemovedCandies() >= Skill_Candy_Num){
				SkillLabel.text = "0";
			}else{
				SkillLabel.text = (Skill_Candy_Num - RemovedCandies()).ToString();
			}
		}
	}
	
	public override void Skill_Booster(){
		
	}
}
