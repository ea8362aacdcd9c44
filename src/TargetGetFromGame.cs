/*
 * Fills the win-panel goal slots once at start from the level's goal list. Start picks the target
 * group whose index is the number of goal entries minus one, activates it and collects its direct
 * children as slots. Each entry of gm.gum.typeList is read as [kind, sub-kind, required amount],
 * and each shown goal claims the next slot in order. A slot gets the kind's sprite, a count label
 * and an enough or noenough marker, with counts taken from gm.matchCount or from counters on wc.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetGetFromGame : MonoBehaviour {
	public WinningConditions wc;
	public GameManager gm;
	public GameObject[] TargetGroup;
	public List<GameObject> grouplist = new List<GameObject>();
	void Start () {
		int[] NumToGet = wc.numToGet;
		int arrayIndex = 0;
		int type_Count = gm.gum.typeList.Count;
		// Requires at least one goal entry and a TargetGroup array longer than the entry count
		// minus one; with three entries the group at index 2 is used.
		GameObject targetGroup = TargetGroup[type_Count - 1];
		targetGroup.SetActive(true);
		foreach(Transform child in targetGroup.transform){
			grouplist.Add(child.gameObject);
		}
		for(int i = 0; i < type_Count; i++){
			int getCount = 0;
			// Entries with a required amount of 0 or less, or at or past NumOfActiveType, are
			// skipped without using a slot, so arrayIndex packs the shown goals into the first
			// slots.
			if(gm.gum.typeList[i][2] > 0 &&  i < gm.NumOfActiveType){
				GameObject target = grouplist[arrayIndex];
				UISprite sprite = target.transform.Find("bg").GetComponent<UISprite>();
				int type_big = gm.gum.typeList[i][0];
				int type_small = gm.gum.typeList[i][1];
				// Kind 1 shows the match count directly; most other kinds show the required amount
				// minus a wc counter, so required 10 and wc.lollipopNeed 3 give 7. Kind 5 shows 1
				// or 0 by boss state, and a kind matching no branch keeps the old sprite and shows
				// 0.
				if(type_big == 1){
					sprite.spriteName = gm.gum.normalpiece_skin[type_small].spriteName;
					getCount = gm.matchCount[type_small];
				}
				else if(type_big == 2){
					sprite.spriteName = gm.gum.randomMonster_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.randomMonsterNeed;
				}
				else if(type_big == 3){
					sprite.spriteName = gm.gum.Treasure_skin[type_small].spriteName;
					getCount = gm.gum.typeList[i][2] - wc.spawnTreasuerType[type_small];
				}
				else if(type_big == 4){
					sprite.spriteName = gm.gum.shade_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.shadesRequiredNeed;
				}
				else if(type_big == 5){
					sprite.spriteName = gm.gum.boss_skin.spriteName;
					if(wc.isBossDead)
						getCount = 1;
					else 
						getCount = 0;
				}
				else if(type_big == 6){
					sprite.spriteName = gm.gum.upMonster_skin[type_small].spriteName;
					getCount = gm.gum.typeList[i][2] - wc.upMonsterCollected[type_small];
				}
				else if(type_big == 7){
					sprite.spriteName = gm.gum.lollipop_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.lollipopNeed;
				}else if(type_big == 8){
					sprite.spriteName = gm.gum.Christmastree_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.christmasTreeRequiredNeed;
				}else if(type_big == 9){
					sprite.spriteName = gm.gum.colorJelly_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.needColorJelly;
				}else if(type_big == 10){
					sprite.spriteName = gm.gum.specialHV_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.SpecialHVNeed;
				}else if(type_big == 11){
					sprite.spriteName = gm.gum.specialBoom_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.SpecialBoomNeed;
				}else if(type_big == 12){
					sprite.spriteName = gm.gum.specialRainbow_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.SpecialRainbowNeed;
				}else if(type_big == 13){
					sprite.spriteName = gm.gum.silverCoin_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.silverCoinNeed;
				}else if(type_big == 14){
					sprite.spriteName = gm.gum.chocolate_skin.spriteName;
					getCount = gm.gum.typeList[i][2] - wc.chocolateNeed;
				}

				GameObject enough = null;
				GameObject noenough = null;
				// Slot 0 holds children named enough and noenough, while later slots carry the
				// index after a space, such as enough 2. A missing child makes .gameObject throw,
				// which is logged, and the null check below then leaves both markers untouched.
				if(arrayIndex == 0){
					try{
						enough = target.transform.Find("enough").gameObject;
						noenough = target.transform.Find("noenough").gameObject;
					}catch(System.Exception error){
						Debug.Log("winpanel"+error.Data);
					}
				}
				else{
					try{
						enough = target.transform.Find("enough "+arrayIndex).gameObject;
						noenough = target.transform.Find("noenough "+arrayIndex).gameObject;
					}catch(System.Exception error){
						Debug.Log("winpanel"+error.Data);
					}
				}

				if(enough != null && noenough != null){
					// With 7 of 10 the noenough marker is shown; reaching or passing the required
					// amount shows enough.
					if(getCount < gm.gum.typeList[i][2]){
						enough.SetActive(false);
						noenough.SetActive(true);
					}
					else{
						enough.SetActive(true);
						noenough.SetActive(false);
					}
				}


				// After a won attack-bear game only the count is shown; otherwise the label reads
				// count/required, such as 7/10.
				if(wc.isAttackBearGame && wc.isPlayerWon())
				{
					target.transform.Find("count").GetComponent<UILabel>().text = getCount.ToString();
					arrayIndex++;
				}
				else
				{
					target.transform.Find("count").GetComponent<UILabel>().text = getCount.ToString() + "/" + gm.gum.typeList[i][2].ToString();
					arrayIndex++;
				}



			}
		}
	}



}
