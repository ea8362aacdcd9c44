/*
 * Rolls once at Start for pet 1's skill and, three seconds after a hit, plays skill 0 through PSP.
 * The pet's first use always hits and records that, and later a roll of 1 to 100 hits when at or
 * below the level's chance.
 */
using UnityEngine;
using System.Collections;

public class PetSkill_1 : PetsFather {

	public WinningConditions WC;

	private int		Skill_Triger_Probability;
	public PetSkillProduceInGame PSP;

	// Use this for initialization
	void Start () {
		Skill_Triger_Probability = PetGameData.Pet1Skill [PetGameData.AllPetsLv [0]-1];
		Skill_LineErase ();
	}

	public override void Skill_LineErase(){
		int randomNumber = Random.Range (1, 101);

		if(PetGameData.FirstTakePet[0] == 0){
			StartCoroutine("SkillBegin");
			GameDataManager.Instance.FirstTakePetValue(0);
		}else if(randomNumber <= Skill_Triger_Probability){
			StartCoroutine("SkillBegin");
		}
	}


	private IEnumerator SkillBegin(){
		yield return new WaitForSeconds(3f);

		PSP.ProduceSkill (0);
	}
}
