/*
 * Drives a pet's skill button and its info panel. Each frame it switches between the two intro
 * labels and hides the unlock hints according to the level of the pet being shown. ShowSkillInfo
 * records this button's skill id and opens the panel, and CloseSkillInfo hides it, both with a
 * click sound.
 */
using UnityEngine;

public class SkillInfo : MonoBehaviour 
{
	public GameObject skill_info;																	// 技能描述 UI
	public GameObject label_skill_intro;															// 1-99 初始技能描述
	public GameObject label_skill_intro1;															// 1-99 初始技能描述
	public GameObject UnlockSkillLabel;																// 5級解鎖技能需求文字(隱藏)
	public GameObject UnlockSkillLabel_8;															// 8級解鎖技能需求文字(隱藏)
	public int PetSkillNum;																			// 每個Pet 手動設置技能ID
	public AudioPlayer ap;																			// 音效

	void Start(){
		// When no AudioPlayer is assigned, one is looked up on the object named UI Root, which
		// must exist and carry that component.
		if (ap == null) {
			ap = GameObject.Find ("UI Root").GetComponent<AudioPlayer> ();
		}
	}

	public void Update(){
		if (label_skill_intro != null && label_skill_intro1 != null) {
			// Levels up to 9 show label_skill_intro1, and levels 10 and above show
			// label_skill_intro.
			if(PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9){												//9級以上使用回合
				label_skill_intro.SetActive(false);
				label_skill_intro1.SetActive(true);
			}else{
				label_skill_intro.SetActive(true);
				label_skill_intro1.SetActive(false);
			}
		}


		if (UnlockSkillLabel != null) {																								//解鎖提示	
			if(PetGameData.AllPetsLv [PetGameData.current_show_pet_id] >= 5){
				// Nothing here shows a hint again, so once hidden it stays hidden even when a
				// lower-level pet is shown later.
				UnlockSkillLabel.SetActive(false);
			}
		}

		if (UnlockSkillLabel_8 != null) {																							//解鎖提示	
			if(PetGameData.AllPetsLv [PetGameData.current_show_pet_id] >= 8){
				UnlockSkillLabel_8.SetActive(false);
			}
		}
	}

	public void ShowSkillInfo()
	{
		ap.button_click.play_withoutGM (ap);
		PetGameData.current_show_pet_skill = PetSkillNum;																						//顯示技能
		skill_info.SetActive (true);
	}

	public void CloseSkillInfo()
	{
		ap.button_click.play_withoutGM (ap);
		skill_info.SetActive (false);
	}
}
