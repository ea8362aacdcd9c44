/*
 * Sets up one level button on the level map from saved progress. Start loads the global data
 * record and takes level_num plus one as the newest playable level. It then compares that number
 * with this object's name, parsed as an int. Lower levels show as unlocked, the newest one also
 * shows its marker particles, and higher ones show the locked art. If loading fails, Start logs
 * and returns before touching any child.
 */
using UnityEngine;


public class ButtonControl : MonoBehaviour
{
	private GameDataEditor.GDEglobal_dataData data;

	private int new_level;
	
	private int thisLevelName;
	
	private TextMesh level_numtext;
	
	private GameObject locked0;
	
	private GameObject unLocked0;
	
	private GameObject level_txt;
	
	private GameObject currentLevelMark;

	void Start()
	{
		
		if (!GameDataEditor.GDEDataManager.Init("12Animal_data", false))
		{
			Debug.Log("Status: Something went wrong. GDEDataManager was not initialized!");
			return;
		}
		
		if(!GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(GameDataEditor.GDEItemKeys.global_data_global_item, out data))
		{
			Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
			return;
		}

		locked0 = gameObject.transform.Find ("button0").gameObject;
		unLocked0 = gameObject.transform.Find ("button1").gameObject;
		level_txt = gameObject.transform.Find ("text").gameObject;
		currentLevelMark = gameObject.transform.Find("Particle System 1").gameObject;
		
		level_numtext = gameObject.transform.GetComponentInChildren<TextMesh>();
		
		// For example, with level_num 5, new_level is 6: buttons 1 to 5 are passed, 6 is current,
		// and 7 and up are locked.
		new_level = data.level_num+1;
		
		thisLevelName = int.Parse(gameObject.name);
		
		if(thisLevelName < new_level)
		{
			unLocked0.SetActive(true);
			locked0.SetActive(false);
			level_txt.SetActive(true);
			currentLevelMark.SetActive(false);
			level_numtext.text = gameObject.name;
		}
		else if(thisLevelName == new_level)
		{
			unLocked0.SetActive(true);
			locked0.SetActive(false);
			level_txt.SetActive(true);
			currentLevelMark.SetActive(true);
			
			level_numtext.text = gameObject.name;
		}
		else 
		{
			unLocked0.SetActive(false);
			locked0.SetActive(true);
			level_txt.SetActive(false);
			currentLevelMark.SetActive(false);
			
			level_numtext.gameObject.SetActive(false);
			level_numtext.gameObject.SetActive(true);
			level_numtext.text = gameObject.name;
		
		}
	}
	

}
