/*
 * Loads the two map sections around the player's current level when the scene starts, and holds
 * the flag lists that each LevelMapController reads and updates. Maps has one flag per section id
 * (0 to 13). TagsInvisible has one flag per controller index (0 to 11).
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSceneLoadingMap : MonoBehaviour {




    int current_level;
    public List<bool> Maps = new List<bool>()
    {
        false,false,false,false,false,false,false,false,false,false,false,false,false,false
    };

    public List<bool> TagsInvisible = new List<bool>()
    {
        false,false,false,false,false,false,false,false,false,false,false,false
    };


    void Awake()
    {
        // The thresholds pick a pair of adjacent sections. For example, level 50 fails the checks
        // against 24 and 47, passes the check against 77, and loads sections 3 and 4. Any level
        // from 196 up loads sections 12 and 13.
        int level = GameDataManager.Instance.getCurrentLevelNum();
        if (level < 24)
        {
            LoadMap(1);
            LoadMap(2);
        }
        else if (level < 47)
        {
            LoadMap(2);
            LoadMap(3);
        }
        else if (level < 77)
        {
            LoadMap(3);
            LoadMap(4);
        }
        else if (level < 97)
        {
            LoadMap(4);
            LoadMap(5);
        }
        else if (level < 105)
        {
            LoadMap(5);
            LoadMap(6);
        }
        else if (level < 116)
        {
            LoadMap(6);
            LoadMap(7);
        }
        else if (level < 131)
        {
            LoadMap(7);
            LoadMap(8);
        }
        else if (level < 146)
        {
            LoadMap(8);
            LoadMap(9);
        }
        else if (level < 168)
        {
            LoadMap(9);
            LoadMap(10);
        }
        else if (level < 187)
        {
            LoadMap(10);
            LoadMap(11);
        }
        else if (level < 196)
        {
            LoadMap(11);
            LoadMap(12);
        }
        else
        {
            LoadMap(12);
            LoadMap(13);
        }
    }

    /// <summary>
    /// Unlike the controllers' asynchronous loads, this loads synchronously during Awake, so the
    /// first two sections exist before the first frame.
    /// </summary>
    void LoadMap(int mapNum)
    {
        setMap(mapNum, true);
        GameObject map = Instantiate(Resources.Load("LevelSceneMap/Map" + mapNum.ToString())) as GameObject;
        map.transform.localScale = map.transform.localScale;
        map.transform.parent = transform;
        map.transform.localPosition = map.transform.position;
    }

    /// <summary>
    /// These accessors do no range check, so an id outside a list's size throws.
    /// </summary>
    public void setMap(int id,bool show)
    {
        Maps[id] = show;
    }

    public bool getMap(int id)
    {
        return Maps[id];
    }

    public void setTagInvisible(int id, bool show)
    {
        TagsInvisible[id] = show;
    }

    public bool getTagInvisible(int id)
    {
        return TagsInvisible[id];
    }
}
