/*
 * Pet 6 has two skills. Once 150 pieces in all have been removed, Skill_Booster adds a number of
 * coins read from its level to the saved total and refreshes the coin label, once per level. From
 * level 5 a roll at Start, which always hits on the pet's first use, plays skill 2 three seconds
 * later and switches the pet's animation.
 */
using UnityEngine;
using System.Collections;

public class PetSkill_6 : PetsFather {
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
		// The target is a fixed 150 at every level, where pets 2, 5, 7, 8, 9, 10 and 11 read
		// theirs from a table.
		Skill_Candy_Num = 150;
		SkillLabel.text =  Skill_Candy_Num.ToString ();
		StartCoroutine (PetSkillUpdate ());

		if (PetGameData.AllPetsLv [5] >= 5) {
			Skill_Triger_Probability = PetGameData.Pet6Skill_2 [PetGameData.AllPetsLv [5] - 1];
			Skill_Bomb ();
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
				// There is no ProduceSkill call here, because the reward is coins, which
				// Skill_Booster grants directly.
				Skill_Booster();
			}else if(RemovedCandies() >= Skill_Candy_Num){
				SkillLabel.text = "0";
			}else{
				SkillLabel.text = ( Skill_Candy_Num - RemovedCandies()).ToString();
			}
		}
	}

	public override void Skill_Booster(){
		int pet_coin = PetGameData.Pet6Skill_1 [PetGameData.AllPetsLv [5] - 1];

		// 技能加金幣
		GameDataManager.Instance.addConin_Count (pet_coin);
		gm.gum.changeCoinNumLabel ();
	}

	public override void Skill_Bomb(){
		int randomNumber = Random.Range (1, 101);
		
		if(PetGameData.FirstTakePet[5] == 0){
			StartCoroutine("SkillBegin");
			GameDataManager.Instance.FirstTakePetValue(5);
		}else if(randomNumber <= Skill_Triger_Probability){
			StartCoroutine("SkillBegin");
		}
	}
	
	private IEnumerator SkillBegin(){
		yield return new WaitForSeconds(3f);
		
		PSP.ProduceSkill (2);																	// 在 Produce 階段生成炸彈

		this.GetComponent<PetAnimationControl>().ChangePetAnim();
	}
}
