/*
 * Loads global level data on Start, then every sixth frame shows zero to three star objects for
 * the current level according to that data.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
using Facebook.Unity;

public class StarsManager : MonoBehaviour {
	public GameObject stars_1;
	
	public GameObject stars_2;
	
	public GameObject stars_3;
	
	private GDEglobal_dataData data;
	// Use this for initialization
	void Start ()
	{
		if (!GDEDataManager.Init ("12Animal_data")) {
			Debug.Log ("Status: Something went wrong. GDEDataManager was not initialized!");
			return;
		}
		if (GDEDataManager.DataDictionary.TryGetCustom (GDEItemKeys.global_data_global_item, out data)) {
		} else {
			Debug.Log ("Status: Something went wrong. Couldn't load Read Scene data!");
		}
		
	}
	
	void Update ()
	{
		// Refreshes on every sixth frame only, so a change in stars shows within six frames.
		if (Time.frameCount % 6 == 0) {
			int curLevel = GameDataManager.Instance.getLevelNumber ();
			// level_infos is zero-based while level numbers start at 1; e.g. level 4 reads entry
			// 3. A level past the end of the list shows no stars.
			if (data.level_infos.Count > curLevel - 1) {
				List<int> level = data.level_infos [curLevel - 1];

				int star = level [0];
				switch (star) {
				case 0:
					this.stars_1.SetActive (false);
					this.stars_2.SetActive (false);
					this.stars_3.SetActive (false);
					break;
				case 1:
					this.stars_1.SetActive (true);
					this.stars_2.SetActive (false);
					this.stars_3.SetActive (false);
					
					break;
				case 2:
					this.stars_1.SetActive (true);
					this.stars_2.SetActive (true);
					this.stars_3.SetActive (false);
					break;
				case 3:
					this.stars_1.SetActive (true);
					this.stars_2.SetActive (true);
					this.stars_3.SetActive (true);
					break;
				default:
					break;
				}
			}
			else{
					this.stars_1.SetActive (false);
					this.stars_2.SetActive (false);
					this.stars_3.SetActive (false);
			}
		}
	}
}
