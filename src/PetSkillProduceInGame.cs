/*
 * Plays a pet skill during a level and applies its effect. Pet scripts call ProduceSkill with a
 * skill number, and a trail flies out from its start. ResetEffect then shows that skill's card and
 * particles, and after 1.5 seconds UnactiveSkill sends a second trail toward a target chosen by
 * the number and hides the card. Numbers 1, 3, 4, 5, 6 and 8 take effect in ResetEffect1 when the
 * second trail lands, as a prop or as extra moves. Every other number first calls a
 * WinningConditions method to place a special board piece, then flies to WC.selected_temp.
 */
using UnityEngine;
using System.Collections;

public class PetSkillProduceInGame : MonoBehaviour {
	
	/// <summary>
	/// The skill cards are indexed by skill number, so there must be an entry for every number
	/// passed to ProduceSkill.
	/// </summary>
	public GameObject[]					SkillsImg;
	public GameObject 					SkillEffect;
	public GameObject 					TuoWeiEffect;
	public GameObject 					TuoWeiEffect1;
	/// <summary>
	/// The second trail's targets, also indexed by skill number; entries are read only for 1, 3, 4,
	/// 5, 6 and 8.
	/// </summary>
	public Transform[] 					Skill_to_transform;

	public GameManager gm;
	public WinningConditions WC;

	private int 						skill_sign;
	private Vector3 					trailStart;

	void Start(){
		// Keeps a copy of the trail's start position, so ResetEffect can move it back there.
		trailStart = TuoWeiEffect.gameObject.transform.position;
	}

	public void ProduceSkill(int skill_num){
		Vector3 screenPos = Camera.main.WorldToScreenPoint (TuoWeiEffect.transform.position);				// 世界座標からスクリーン座標に変換
		// In ScreenToWorldPoint, z is the distance from the UI camera, so a value of 0 maps the
		// point onto the camera's own plane.
		screenPos.z = 0;
		Vector3 nguiPos = UICamera.currentCamera.ScreenToWorldPoint (screenPos);						// スクリーン座標からNGUI座標に変換

		TuoWeiEffect.SetActive (true);
		// The trail moves to where its own position falls in UI space, and the skill number rides
		// along as oncompleteparams to ResetEffect.
		iTween.MoveTo (TuoWeiEffect.gameObject, iTween.Hash ("position", nguiPos, 
		                                                        "speed", 1.5f, 
		                                                        "easetype", iTween.EaseType.easeInOutSine, 
		                                                        "oncomplete", "ResetEffect", 
		                                                        "oncompletetarget", this.gameObject,
		                                                        "oncompleteparams", skill_num));
	}

	private void ResetEffect(int skill_num){
		TuoWeiEffect.SetActive (false);
		// The trail is put back at its start so that the next ProduceSkill flies from the same
		// place.
		TuoWeiEffect.gameObject.transform.position = trailStart;

		// Shared field; UnactiveSkill hides the card by its own skill_num, so a second skill
		// arriving before it finishes still hides the first card.
		skill_sign = skill_num;

		SkillEffect.SetActive (true);
		SkillEffect.GetComponent <ParticleSystem> ().Play ();
		SkillsImg [skill_sign].SetActive (true);

		StartCoroutine (UnactiveSkill (skill_num));
	}

	private IEnumerator UnactiveSkill(int skill_num){
		yield return new WaitForSeconds (1.5f);																				// 技能牌的哪些等待其他Pet的碰撞動畫做完

		TuoWeiEffect1.SetActive (true);
		// For move skills the target's position is used as it is, without the screen conversion
		// that numbers 1, 3, 6 and 8 get.
		if(skill_num == 4 || skill_num == 5){																					//移动步数
			iTween.MoveTo (TuoWeiEffect1.gameObject, iTween.Hash ("position", Skill_to_transform [skill_num].position, 									//想使用的道具位置
			                                                          "speed", 2f, 
			                                                          "easetype", iTween.EaseType.easeInOutSine, 
			                                                          "oncomplete", "ResetEffect1", 
			                                                          "oncompletetarget", this.gameObject,
			                                                          "oncompleteparams", skill_num));
		}else if (skill_num == 1 || skill_num == 3 || skill_num == 6 || skill_num == 8) {										//使用按钮制造特效
			Vector3 screenPos = Camera.main.WorldToScreenPoint (Skill_to_transform [skill_num].position);				// 世界座標からスクリーン座標に変換
			screenPos.z = 0;
			Vector3 nguiPos = UICamera.currentCamera.ScreenToWorldPoint (screenPos);										// スクリーン座標からNGUI座標に変換
			iTween.MoveTo (TuoWeiEffect1.gameObject, iTween.Hash ("position", nguiPos, 											//想使用的道具位置
			                                                          "speed", 2f, 
			                                                          "easetype", iTween.EaseType.easeInOutSine, 
			                                                          "oncomplete", "ResetEffect1", 
			                                                          "oncompletetarget", this.gameObject,
			                                                          "oncompleteparams", skill_num));
		}else{																												// 消除直条\橫条\炸彈等技能
			// Number 0 calls PetrandomSpecialABoard and 9 calls the wipe variant. Every other
			// number that reaches here, such as 2 or 7, calls the bomb variant.
			if (skill_num == 0) {
				WC.PetrandomSpecialABoard ();
			} else if (skill_num == 9) {
				WC.PetrandomSpecialABoard_Wipe ();
			} else {
				WC.PetrandomSpecialABoard_Bomb ();
			}

			// The target is read from WC.selected_temp after this wait, so the trail uses whatever
			// that field holds 0.3 seconds after the call above.
			yield return new WaitForSeconds(0.3f);

			Vector3 screenPos = Camera.main.WorldToScreenPoint (WC.selected_temp.position);
			screenPos.z = 0;
			Vector3 nguiPos = UICamera.currentCamera.ScreenToWorldPoint (screenPos);
			iTween.MoveTo (TuoWeiEffect1.gameObject, iTween.Hash ("position", nguiPos, 
			                                                          "speed", 1f, 
			                                                          "easetype", iTween.EaseType.easeInOutSine, 
			                                                          "oncomplete", "ResetEffect1", 
			                                                          "oncompletetarget", this.gameObject,
			                                                          "oncompleteparams", skill_num));
		}

		// The card is hidden as soon as the second trail is launched, without waiting for it to
		// land. For the board-piece branch that is 0.3 seconds later than for the others.
		SkillsImg [skill_num].SetActive (false);
	}

	/// <summary>
	/// Runs when the second trail lands. Numbers with no branch here, such as 0, 2, 7 and 9, only
	/// hide the trail.
	/// </summary>
	private void ResetEffect1(int skill_num){																					//道具效果
		TuoWeiEffect1.SetActive (false);

		// 加炸彈
		if (skill_num == 1) {
			GameDataManager.Instance.addPropertyNumOne(1);
			gm.gum.changePropertystatus ((int)Commondata.PropertyStatus.ONE);
		}

		// 加converter
		else if (skill_num == 3) {
			GameDataManager.Instance.addPropertyNumNine (1);
			gm.gum.changePropertystatus ((int)Commondata.PropertyStatus.NINE);
		}

		// 加步数
		else if (skill_num == 4) {																								// 3步
			// gm.moves counts moves already used, so lowering it gives moves back, and the label
			// shows allowedMoves minus moves, never below 0. Example: with allowedMoves 20 and
			// moves 15, moves becomes 12 and the label shows 8.
			gm.moves -= 3;																										//增加可用步数
			if (JMFUtils.wc.allowedMoves - gm.moves >= 0) {																		//得到步数显示
				gm.gum.updateMovedLable(JMFUtils.wc.allowedMoves - gm.moves);
			} else {
				gm.gum.updateMovedLable(0);
			}
		}else if (skill_num == 5) {																								// 2步
			gm.moves -= 2;																										//增加可用步数
			if (JMFUtils.wc.allowedMoves - gm.moves >= 0) {																		//得到步数显示
				gm.gum.updateMovedLable(JMFUtils.wc.allowedMoves - gm.moves);
			} else {
				gm.gum.updateMovedLable(0);
			}
		}

		// 加炮弹
		else if (skill_num == 6) {
			GameDataManager.Instance.addPropertyNumH(1);
			gm.gum.changePropertystatus ((int)Commondata.PropertyStatus.VERTICAL);
		}

		// 加刷新
		else if (skill_num == 8) {
			GameDataManager.Instance.addPropertyNumRef (1);
			gm.gum.changePropertystatus ((int)Commondata.PropertyStatus.REFRESH);
		}
	}
}
