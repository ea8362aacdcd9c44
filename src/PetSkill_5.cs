/*
 * Pet 5's skill needs level 5, and below that Start does nothing, so the label keeps the text set
 * in the scene. From level 5 it sums all removed pieces once a second and shows what remains of a
 * target read from its level. When the target is reached it plays skill 3, the converter prop,
 * once.
 */
using UnityEngine;
using System.Collections;

public class PetSkill_5 : PetsFather {

	public GameManager gm;
	
	public UILabel 	SkillLabel;
	private int		Skill_Triger_Number;
	private int		Skill_Candy_Num;
	private bool 	Skill_Triger_Already;

	public PetSkillProduceInGame PSP;

	// Use this for initialization
	void Start () {
		if (PetGameData.AllPetsLv [4] >= 5) {
			Skill_Candy_Num = PetGameData.Pet5Skill_2 [PetGameData.AllPetsLv [4] - 1];
			SkillLabel.text = Skill_Candy_Num.ToString ();
			StartCoroutine (PetSkillUpdate ());
		}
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
			
			if(RemovedCandies() >= Skill_Candy_Num && Skill_Triger_Already == false){
				Skill_Triger_Already =  true;
				
				SkillLabel.text = "0";
				PSP.ProduceSkill(3);
				Skill_Booster();
			}else if(RemovedCandies() >= Skill_Candy_Num){
				SkillLabel.text = "0";
			}else{
				SkillLabel.text = ( Skill_Candy_Num - RemovedCandies()).ToString();
			}
		}
	}

	public override void Skill_Booster(){

	}
}
