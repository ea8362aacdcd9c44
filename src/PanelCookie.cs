/*
 * Opens and closes the cookie panel, keeping the shared GameData.isPanelOpen flag in step. Closing
 * plays the move-out animation and deactivates only after MoveOut's 0.2 s wait, so the animation
 * can run. Closing also resets the scroll clip offset and refreshes the cookie label.
 */
using UnityEngine;
using System.Collections;

public class PanelCookie : MonoBehaviour
{
	public GameObject GameMap;
    public UIScrollView scrollView;
    public AudioPlayer ap;

    public DownPanelManager downManage;
    
	public void CookiePanelShow()
	{
		GameData.isPanelOpen = true;
        this.gameObject.SetActive(true);
        GetComponent<Animation>().Play("CookieMoveIn");

        if (Guidedata.guide_state)
        {
            Guidedata.guide_state_selectlayer_waiting = true;
        }
        ap.button_click.play_withoutGM(ap);
	}

    public void CLoseLayer()
    {
        GetComponent<Animation>().Play("CookieMoveOut");
        StartCoroutine("MoveOut");
        scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0.0f, 0.0f);
        ap.button_click.play_withoutGM(ap);
        downManage.setCookieLblText();
    }
    IEnumerator MoveOut()
    {
        yield return new WaitForSeconds(0.2f);
        GameData.isPanelOpen = false;
        this.gameObject.SetActive(false);
        GameData.rewardPanel = false;
    }
}
