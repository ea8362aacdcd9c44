/*
 * Pet 2 checks gm.matchCount[0] once a second and shows how many remain of a target read from its
 * level. When the target is reached it plays skill 1, the bomb prop, once and then keeps the label
 * at 0.
 */
using UnityEngine;
using System.Collections;

public class PetSkill_2 : PetsFather {
	
	public GameManager gm;
	
	public UILabel 	SkillLabel;
	private int		Skill_Triger_Number;
	private int		Skill_Candy_Num;
	private bool 	Skill_Triger_Already;

	public PetSkillProduceInGame PSP;

	// Use this for initialization
	void Start () {
		// Levels are 1-based, so level 1 reads entry 0.
		Skill_Candy_Num  = PetGameData.Pet2Skill [PetGameData.AllPetsLv [1] - 1];
		SkillLabel.text =  Skill_Candy_Num.ToString ();
		StartCoroutine (PetSkillUpdate ());
	}
	
	private IEnumerator PetSkillUpdate(){
		while(true){
			yield return new WaitForSeconds (1f);

			if(gm.matchCount[0] >= Skill_Candy_Num && Skill_Triger_Already == false){
				Skill_Triger_Already =  true;
				
				SkillLabel.text = "0";
				PSP.ProduceSkill(1);																			// 添加炸彈
				Skill_Booster();
			}else if(gm.matchCount[0] >= Skill_Candy_Num){
				SkillLabel.text = "0";
			}else{
				SkillLabel.text = ( Skill_Candy_Num -  gm.matchCount[0]).ToString();
			}
		}
	}

	public override void Skill_Booster(){

	}
}
