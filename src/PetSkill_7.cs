/*
 * Pet 7 checks gm.matchCount[2] once a second against a target read from its level and shows what
 * remains. On reaching the target it plays skill 1 once, the same bomb prop as pet 2, and then
 * keeps the label at 0.
 */
using UnityEngine;
using System.Collections;

public class PetSkill_7 : PetsFather {
	
	public GameManager gm;
	
	public UILabel 	SkillLabel;
	private int		Skill_Triger_Number;
	private int		Skill_Candy_Num;
	private bool 	Skill_Triger_Already;

	public PetSkillProduceInGame PSP;

	// Use this for initialization
	void Start () {
		// Pet 7's level is AllPetsLv[6], the same index that the win screen's Pet7 checks.
		Skill_Candy_Num  = PetGameData.Pet7Skill_1 [PetGameData.AllPetsLv [6] - 1];
		SkillLabel.text =  Skill_Candy_Num.ToString ();
		StartCoroutine (PetSkillUpdate ());
	}
	
	private IEnumerator PetSkillUpdate(){
		while(true){
			yield return new WaitForSeconds (1f);
			
			if(gm.matchCount[2] >= Skill_Candy_Num && Skill_Triger_Already == false){
				Skill_Triger_Already =  true;
				
				SkillLabel.text = "0";
				PSP.ProduceSkill(1);																			// 添加炸彈
				Skill_Booster();
			}else if(gm.matchCount[2] >= Skill_Candy_Num){
				SkillLabel.text = "0";
			}else{
				SkillLabel.text = ( Skill_Candy_Num -  gm.matchCount[2]).ToString();
			}
		}
	}
	
	public override void Skill_Booster(){
		
	}
}
