/*
 * Slides this panel to (0, 2, 0) over one second, then starts the game. When a pet is selected,
 * the slide is delayed by two seconds. Once the move completes, it shows the boss panel, starts
 * play through GameUIManager, shows the blood bar and advances an active guide.
 */
using UnityEngine;
using System.Collections;


public class MoveMe : MonoBehaviour
{
    public GameUIManager gum;
    public WinningConditions wc;

    // Use this for initialization
    void Start()
    {
        
       
        if (PetGameData.current_click_pet_ID != -1)
        {
            StartCoroutine("MovePanel");
        }
        else
        {
            // iTween calls onCompelet by name when the move ends, so renaming that method stops
            // the game from starting.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 2, 0),
                                                "time", 1, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "onCompelet"));
        }

    }

    IEnumerator MovePanel()
    {
        yield return new WaitForSeconds(2f);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 2, 0),
                                                "time", 1, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "onCompelet"));
    }

    void onCompelet()
    {
        if (wc.BossPanelobj != null)
        {
            wc.BossPanelobj.SetActive(true);
        }

        if (gum != null)
        {
            gum.startGame();
            JMFUtils.wc.showBloodBar();
            if (Guidedata.guide_state)
            {
                Guidedata.guide_change_nextstate = true;
            }
        }
    }
}
