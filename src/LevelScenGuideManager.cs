/*
 * Shows a tip panel on the level-select screen when getLevelNumber returns 5, 8 or 11, unless the
 * matching Guidedata flag for that tip is already set. Start picks the tip and raises
 * guide_state_selectlayer. A polling coroutine opens the panel when that flag is set and closes it
 * when guide_state_selectlayer_waiting is set. Closing reports the tip to GameDataManager and
 * deactivates this object, which also stops the polling.
 */
using UnityEngine;
using System.Collections;

public class LevelScenGuideManager : MonoBehaviour
{
    /// <summary>
    /// UILabel object that receives the tip text.
    /// </summary>
    public GameObject label;

    /// <summary>
    /// Selects both the text in guideselectl_label and the background to show: 0, 1 or 2, or -1
    /// when this level has no tip.
    /// </summary>
    private int current_tag = -1;

    void Start()
    {
        switch (GameDataManager.Instance.getLevelNumber())
        {
            case 5:
                if (!Guidedata.guide_is_select_spin)
                {
                    current_tag = 0;

                    Guidedata.guide_state = true;
                    Guidedata.guide_state_selectlayer = true;

                    // Level 5's tip also writes 0 to the DayIsLucky preference.
                    PlayerPrefs.SetInt("DayIsLucky", 0);
                }
                break;
            case 8:
                if (!Guidedata.guide_is_select_snow)
                {
                    current_tag = 1;

                    Guidedata.guide_state = true;
                    Guidedata.guide_state_selectlayer = true;
                }
                break;
            case 11:
                if (!Guidedata.guide_is_select_cookit)
                {
                    current_tag = 2;
                    Guidedata.guide_state = true;
                    Guidedata.guide_state_selectlayer = true;
                }
                break;
        }

        StartCoroutine("levelGuideUpdate");
    }

    /// <summary>
    /// Activates the panel and fills in the text, then enables the background for the tip and moves
    /// SpriteMan to that tip's x position; it returns at once when no tip was chosen.
    /// </summary>
    private void TrigerGuideLayer()
    {
        if (current_tag == -1)
        {
            return;
        }

        gameObject.SetActive(true);

        GameObject temp_panel = gameObject.transform.Find("Panel").gameObject;
        GameObject temp_labelbg = temp_panel.transform.Find("SpriteLabelBg").gameObject;
        GameObject temp_spriteman = temp_labelbg.transform.Find("SpriteMan").gameObject;

        temp_labelbg.SetActive(true);

        UILabel templabel = label.GetComponent<UILabel>();
        templabel.text = GuideTypeData.guideselectl_label[current_tag];

        switch (current_tag)
        {
            case 0:
                GameObject temp_bgspin = gameObject.transform.Find("bgspin").gameObject;
                temp_bgspin.SetActive(true);
                temp_spriteman.transform.localPosition = new Vector3(-216f, -81f, 0f);
                break;
            case 1:
                GameObject temp_bgsnow = gameObject.transform.Find("bgsnow").gameObject;
                temp_bgsnow.SetActive(true);
                temp_spriteman.transform.localPosition = new Vector3(-33f, -81f, 0f);
                break;
            case 2:
                GameObject temp_bgcookie = gameObject.transform.Find("bgcookie").gameObject;
                temp_bgcookie.SetActive(true);
                temp_spriteman.transform.localPosition = new Vector3(24f, -81f, 0f);
                break;
        }
    }

    /// <summary>
    /// Turns the guide off, calls the GameDataManager setter for the tag with true, and hides the
    /// panel; when current_tag is -1, only the flag change and the hiding happen.
    /// </summary>
    private void closeGuideLayer()
    {
        Guidedata.guide_state = false;
        switch (current_tag)
        {
            case 0:
                GameDataManager.Instance.ChangeLevelLSpin(true);
                break;
            case 1:
                GameDataManager.Instance.ChangeLevelLSnow(true);
                break;
            case 2:
                GameDataManager.Instance.ChangeLevelLCookit(true);
                break;
        }

        // Deactivating the GameObject ends levelGuideUpdate, since Unity stops coroutines on an
        // inactive object.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// One WaitForSeconds instance is reused for every tick. Each flag is cleared before its
    /// action, so each request is handled once; if both flags are set in the same tick, the panel
    /// opens and closes within that tick.
    /// </summary>
    private IEnumerator levelGuideUpdate()
    {
        var time = new WaitForSeconds(1f);

        while (true)
        {
            yield return time;

            if (Guidedata.guide_state_selectlayer)
            {
                Guidedata.guide_state_selectlayer = false;

                TrigerGuideLayer();
            }

            if (Guidedata.guide_state_selectlayer_waiting)
            {
                Guidedata.guide_state_selectlayer_waiting = false;

                closeGuideLayer();
            }
        }
    }
}
