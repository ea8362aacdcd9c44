/*
 * On Start, loads the shared global save record through GDEDataManager and, only when both the
 * init and the lookup succeed, restyles the numbered level buttons in the scene. The playable
 * level is one past the saved cleared count, and the loop is also capped by
 * Commondata.GameTotalLevelNumber. For each visited button, one sprite name from the inspector
 * arrays, at index 0 or 1, is written into its Background UISprite and into all four
 * UIButtonExtended state sprites. This makes hover, pressed and disabled look the same as normal.
 */
using UnityEngine;
using GameDataEditor;
/// <summary>
/// Sets every level button up to the playable level to a locked or unlocked sprite.
/// </summary>
public class MapBubbtonTextureChange : MonoBehaviour
{

    public Sprite[] button_sprite_normal;
    public Sprite[] button_sprite_boss;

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
        // level_num counts cleared levels, so with 4 cleared nowLevel is 5, and buttons 1 to 5 are
        // visited when the game has at least 5 levels.
        int nowLevel = data.level_num + 1; //현재 레벨
        // Cleared levels and the playable one are looped over, so buttons above it keep the
        // sprite set in the scene.
        for (int i = 1; i <= Mathf.Min(nowLevel, Commondata.GameTotalLevelNumber); i++)
        {
            int levelType = 1; // 기본 : 1, 보스 : 2

            string forName = "" + i;
            // Buttons are looked up by their bare level number as name, for example "3".
            // GameObject.Find only returns active objects, so each visited button must be active
            // and have a child named Background.
            GameObject levelButton = GameObject.Find(forName);
            UIButtonExtended button = levelButton.GetComponent<UIButtonExtended>();
            GameObject backgroundObject = levelButton.transform.Find ("Background").gameObject;
            UISprite backgroundSprite = backgroundObject.GetComponent<UISprite> ();
            if (levelType == 1)
            {
                // In both sprite arrays, index 1 is used for a level above nowLevel and index 0
                // otherwise.
                if (nowLevel < int.Parse(forName))
                {
                    backgroundSprite.spriteName = button_sprite_normal[1].name;
                    button.normalSprite = button_sprite_normal[1].name;
                    button.hoverSprite = button_sprite_normal[1].name;
                    button.pressedSprite = button_sprite_normal[1].name;
                    button.disabledSprite = button_sprite_normal[1].name;
                }
                else
                {
                    backgroundSprite.spriteName = button_sprite_normal[0].name;
                    button.normalSprite = button_sprite_normal[0].name;
                    button.hoverSprite = button_sprite_normal[0].name;
                    button.pressedSprite = button_sprite_normal[0].name;
                    button.disabledSprite = button_sprite_normal[0].name;
                }
            }
            else if (levelType == 2)
            {
                if (nowLevel < int.Parse(forName))
                {
                    backgroundSprite.spriteName = button_sprite_boss[1].name;
                    button.normalSprite = button_sprite_boss[1].name;
                    button.hoverSprite = button_sprite_boss[1].name;
                    button.pressedSprite = button_sprite_boss[1].name;
                    button.disabledSprite = button_sprite_boss[1].name;
                }
                else
                {
                    backgroundSprite.spriteName = button_sprite_boss[0].name;
                    button.normalSprite = button_sprite_boss[0].name;
                    button.hoverSprite = button_sprite_boss[0].name;
                    button.pressedSprite = button_sprite_boss[0].name;
                    button.disabledSprite = button_sprite_boss[0].name;
                }
            }
        }
    }
}
