using UnityEngine;
using System.Collections;

/// <summary>
/// Pet 3: a chance of a board bomb at level start.
/// </summary>
public class PetSkill_3 : PetsFather {

	public WinningConditions WC;

	private int		Skill_Triger_Probability;
	public PetSkillProduceInGame PSP;

	// Use this for initialization
	void Start () {
		// Reads Pet1Skill, the table pets 1 and 3 share (as the pet room shows), with pet 3's level.
		Skill_Triger_Probability = PetGameData.Pet1Skill [PetGameData.AllPetsLv [2]-1];
		Skill_Bomb ();
	}
	
	public override void Skill_Bomb(){
		int randomNumber = Random.Range (1, 101);

		if(PetGameData.FirstTakePet[2] == 0){
			StartCoroutine("SkillBegin");
			GameDataManager.Instance.FirstTakePetValue(2);
		}else if(randomNumber <= Skill_Triger_Probability){
			StartCoroutine("SkillBegin");
		}
	}

	private IEnumerator SkillBegin(){
		yield return new WaitForSeconds(3f);

		PSP.ProduceSkill (2);
	}
}
