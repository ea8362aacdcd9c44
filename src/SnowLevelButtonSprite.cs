/*
 * On click, stores this button's name as the level number, fills PanelPlay's label and stars for
 * that level, opens the popup and raises the shield layer.
 */
using UnityEngine;
using GameDataEditor;
using Facebook.Unity;

public class SnowLevelButtonSprite : MonoBehaviour {

	public GameObject shieldLayer;

	public void snowLevelBtnClk()
	{
		Commondata.isGotoPlayPanel = true;
		GameDataManager.Instance.setLevelNumber(int.Parse(this.gameObject.name));

		GameObject rootui = GameObject.Find("UI Root");
		GameObject playpanel = rootui.transform.Find("PanelPlay").gameObject;
		
		PanelPlay pp = playpanel.GetComponent<PanelPlay>(); 
		pp.setPanelLevelNum ();
		pp.PlayMoveIn ();
		shieldLayer.SetActive(true);
	}
}
