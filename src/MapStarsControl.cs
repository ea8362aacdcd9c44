/*
 * Shows a level's star rating on the map. Once Start has loaded the global save record, ShowStar
 * takes the level number from the parent object's name and reads that level's saved entry. A
 * failed load returns before ShowStar, so the star objects keep their scene state.
 */
using UnityEngine;
using GameDataEditor;

public class MapStarsControl : MonoBehaviour
{
    public GameObject stars_1;
    public GameObject stars_2;
    public GameObject stars_3;
    public GameObject stars_4;
    public GameObject stars_5;
    public GameObject stars_6;
    public GameObject bg;
    GDEglobal_dataData data;

    // Use this for initialization
    void Start()
    {
        if (!GDEDataManager.Init("12Animal_data"))
        {
            Debug.Log("Status: Something went wrong. GDEDataManager was not initialized!");
            return;
        }
        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.global_data_global_item, out data))
        {
            Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
            return;
        }
        ShowStar();
    }

    /// <summary>
    /// 맵 별 표시
    /// </summary>
    void ShowStar()
    {
        // The parent object must be named by an integer. Level 4 reads level_infos[3], which
        // exists only when the list has at least 4 entries.
        int levelIndex = int.Parse(gameObject.transform.parent.name);
        if (data.level_infos.Count > levelIndex - 1)
        {
            System.Collections.Generic.List<int> item = data.level_infos[levelIndex - 1];
            // The entry's first value is the star count n, from 0 to 3. The first n of stars_1 to
            // stars_3 and the first 3 - n of stars_4 to stars_6 are shown, so cases 0 to 3 each
            // leave three objects active. Any other value leaves all six as they were but still
            // shows bg.
            switch (item [0])
            {
                case 0:
                    stars_1.SetActive(false);
                    stars_2.SetActive(false);
                    stars_3.SetActive(false);
                    stars_4.SetActive(true);
                    stars_5.SetActive(true);
                    stars_6.SetActive(true);
                    break;
                case 1:
                    stars_1.SetActive(true);
                    stars_2.SetActive(false);
                    stars_3.SetActive(false);
                    stars_4.SetActive(true);
                    stars_5.SetActive(true);
                    stars_6.SetActive(false);
                    break;
                case 2:
                    stars_1.SetActive(true);
                    stars_2.SetActive(true);
                    stars_3.SetActive(false);
                    stars_4.SetActive(true);
                    stars_5.SetActive(false);
                    stars_6.SetActive(false);
                    break;
                case 3:
                    stars_1.SetActive(true);
                    stars_2.SetActive(true);
                    stars_3.SetActive(true);
                    stars_4.SetActive(false);
                    stars_5.SetActive(false);
                    stars_6.SetActive(false);
                    break;
                default:
                    break;
            }
            bg.SetActive(true);
        }
        else
        {
            // A level with no saved entry hides the background and all six star objects.
            bg.SetActive(false);
            stars_1.SetActive(false);
            stars_2.SetActive(false);
            stars_3.SetActive(false);
            stars_4.SetActive(false);
            stars_5.SetActive(false);
            stars_6.SetActive(false);

        }

    }
}
