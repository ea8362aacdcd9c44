/*
 * Pet info screen. Start loads the pet data record, sets the lower bar from that record's unlock
 * flag and shows the picked pet. ShowPetInfo then switches the shown pet on each press, reading
 * PetGameData.PetUnlockOrNot instead. downBars[0] shows for a locked pet and downBars[1] for an
 * unlocked one, and choosing an unlocked pet also makes it the current pet and updates the linked
 * pet room.
 */
using UnityEngine;
using GameDataEditor;

public class PetInfoManager : MonoBehaviour {

    public GameObject[] downBars;
    public GameObject[] pets;
    public PetRoomScript petRoom;
	public AudioPlayer ap;
    GDEPets_DataData data;

    // Use this for initialization
    void Start () {

		// init pet data
		if (!GDEDataManager.Init("12Animal_data"))
		{
			Debug.Log ("Status: Something went wrong. GDEDataManager was not initialized!");
			return;
		}

		if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.Pets_Data_PetsDatas, out data))
		{
			Debug.Log ("Status: Something went wrong. Couldn't load Read Scene data!");
			return;
		}

        // The initial bar follows the saved unlock state of the pet InitPetShow shows (pet 0 when none is picked).
        if (data.petUnlockOrNot[Mathf.Max(0, PetGameData.current_click_pet_ID)] == 1)
        {
            downBars[0].SetActive(false);
            downBars[1].SetActive(true);
        }
        else
        {
            downBars[0].SetActive(true);
            downBars[1].SetActive(false);
        }

        InitPetShow(PetGameData.current_click_pet_ID);

    }

    /// <summary>
    /// num is the pet index as a string from the button; only the pets entry at that index stays
    /// active.
    /// </summary>
    public void ShowPetInfo(string num)
    {
		ap.button_click.play_withoutGM (ap);

        //找到id所对应的对象取消它的选择状态
        int index = 0;
        int petid = int.Parse(num);
        foreach(GameObject go in pets)
        {
            if (index == petid)
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
            index++;

        }
        // PetInfoLevel reads this id to show the pet's level.
        PetGameData.current_show_pet_id = petid;
        if (PetGameData.PetUnlockOrNot[petid] == 1)
        {
            downBars[0].SetActive(false);
            downBars[1].SetActive(true);
            GameDataManager.Instance.SetCurrentPetId(petid);
            if (petRoom != null)
            {
                petRoom.ChangePetKind(petid);
            }
        }
        else
        {
            downBars[0].SetActive(true);
            downBars[1].SetActive(false);
        }
    }
    public void InitPetShow(int petid)
    {
        // -1 (no pet picked) falls back to pet 0, matching the bar choice in Start.
        if (petid== -1)
        {
            petid = 0;
        }
        for (int i = 0; i < pets.Length; i++)
        {
            if (i == petid)
            {
                pets[i].SetActive(true);
            }
            else
            {
                pets[i].SetActive(false);
            }
        }
    }
}
