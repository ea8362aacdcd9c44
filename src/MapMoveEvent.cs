/*
 * Sets up the level map scroll view on load and blocks map input while a panel is open. Start
 * picks the level to centre on: the saved current level on the game's first load, otherwise the
 * level held in GameData.current_lv. initMapPosition then loads the image sets around that level
 * and scrolls the content to its button. Update watches GameData.isPanelOpen and toggles the UI
 * event object only when the flag changes.
 */
using UnityEngine;
using System.Collections.Generic;


public class MapMoveEvent : MonoBehaviour {
    public GameObject map;
    public GameObject uiEventSys;
    public Transform ScrollViewContent;
    public List<buttonImageSet> ImageSet;

    public List<int> listButtonNum;
    public List<float> buttonLocalPosY;
    

    private int currentLevel=1;
    private float startPos = -2914;
    private bool ischangedTrue;
    private bool ischangedfalse;
    void Start()
    {
        if (Commondata.game_is_first_loading)
        {
            Commondata.game_is_first_loading = false;
            currentLevel = GameDataManager.Instance.getCurrentLevelNum();
            if (GameData.IsTest)
            {
                currentLevel = GameData.current_lv;
            }
            GameData.current_lv = currentLevel;
        }
        else {
            currentLevel = GameData.current_lv;
        }
        initMapPosition();
    }

    private void initMapPosition() {
        // A level of 0 or below loads image sets 0, 1 and 3, treats the level as 1 and leaves the
        // scroll where it is.
        if (currentLevel <= 0)
        {
            ImageSet[0].SetImage();
            ImageSet[1].SetImage();
            ImageSet[3].SetImage();
            currentLevel = 1;
        }
        else
        {
            UnityEngine.Debug.Log("currentLevel = " + currentLevel);
            // listButtonNum is read as ascending upper level bounds for each map section. The
            // first section whose bound reaches the level is loaded together with its neighbours:
            // with bounds 20, 40 and 60, level 25 loads sets 0, 1 and 2.
            for (int i = 0; i < listButtonNum.Count; i++) {
                if (currentLevel <= listButtonNum[i]) {
                    if (i == listButtonNum.Count - 1)
                    {
                        ImageSet[i - 1].SetImage();
                        ImageSet[i].SetImage();

                    }
                    else if (i == 0)
                    {
                        ImageSet[i].SetImage();
                        ImageSet[i + 1].SetImage();
                    }
                    else
                    {
                        ImageSet[i - 1].SetImage();
                        ImageSet[i].SetImage();
                        ImageSet[i + 1].SetImage();
                    }
                    break;
                }
            }

            // buttonLocalPosY has one entry per level; a button at y = -1000 moves the content
            // down by -1000 + 2914 - 500 = 1414 units.
            ScrollViewContent.transform.localPosition -= Vector3.up * (buttonLocalPosY[currentLevel - 1] - startPos - 500);
        }
    }


    // Update is called once per frame
    void Update () {
        // The paired flags make each branch run once per change of isPanelOpen instead of calling
        // SetActive every frame.
        if (GameData.isPanelOpen && !ischangedfalse)
        {
            uiEventSys.SetActive(false);
            ischangedTrue = false;
            ischangedfalse = true;
        }
        else if (!GameData.isPanelOpen  && !ischangedTrue)
        {
            uiEventSys.SetActive(true);
            ischangedTrue = true;
            ischangedfalse = false;
        }
    }
}
