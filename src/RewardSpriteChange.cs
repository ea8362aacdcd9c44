/*
 * Sets one daily-reward slot's look on Awake from saved daily-reward data, using the object's name
 * as its 1-based day number. Claimed days show Background 2 and the Sprite child, and unclaimed
 * days show Background 1. The slot whose zero-based index equals days then shows Background 2
 * without the Sprite child.
 */
using UnityEngine;
using GameDataEditor;
using Facebook.Unity;
public class RewardSpriteChange : MonoBehaviour
{
		private GameObject select;
		
		private GDEdailyreward_default_dailyData rewardData; 
		void Awake ()
		{
				if (!GDEDataManager.Init ("12Animal_data")) {
						Debug.Log ("Status: Something went wrong. GDEDataManager was not initialized!");
						return;
				}
				
				if (GDEDataManager.DataDictionary.TryGetCustom (GDEItemKeys.dailyreward_default_daily_rewardData, out rewardData)) {
				} else {
						Debug.Log ("Status: Something went wrong. Couldn't load Read Scene data!");
						return;
				}

				GameObject background1 = gameObject.transform.Find ("Background 1").gameObject;
				GameObject background2 = gameObject.transform.Find ("Background 2").gameObject;

				// A slot named "3" reads isReward[2]; int.Parse throws if the name is not a
				// number.
				bool isReward = rewardData.isReward [int.Parse(this.gameObject.name) - 1];
				select = this.transform.Find ("Sprite").gameObject;
				if (isReward == false) {
						background1.SetActive (true);
						background2.SetActive (false);
						select.SetActive (false);
				} else {
						background1.SetActive (false);
						background2.SetActive (true);
						select.SetActive (true);
				}

				if (int.Parse (this.gameObject.name) - 1 == rewardData.days) {
						background1.SetActive (false);
						background2.SetActive (true);
						select.SetActive (false);
				}
		}
		
}
