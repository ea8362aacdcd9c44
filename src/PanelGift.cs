using UnityEngine;

/// <summary>
/// Shows one gift panel picked at random.
/// </summary>
public class PanelGift : MonoBehaviour
{
    public GameObject GameMap;
    public GameObject[] giftPanels;
    int shownPanel = -1;

	public void GiftPanelShow()
    {
        this.gameObject.SetActive(true);
        selectPanel();
	}

    public void selectPanel()
    {
        // The upper bound is exclusive, so 3 picks any of panels 0 to 2.
        shownPanel = Random.Range(0, 3);
        Debug.Log("num: " + shownPanel);
        Debug.Log("panels.Length: " + giftPanels.Length);
        for (int i = 0; i < 3; i++)
        {
            if (i == shownPanel)
            {
                giftPanels[i].gameObject.SetActive(true);
                iTween.MoveFrom(giftPanels[i].gameObject, iTween.Hash("y", 720, "time", 0.5f));
            }
            else
            {
                giftPanels[i].gameObject.SetActive(false);
            }
        }
        
    }

	public void CLoseLayer()
    {
        // shownPanel stays -1 when no panel is showing, so closing twice does nothing more.
        if (shownPanel >= 0 && shownPanel < 3)
        {
            iTween.MoveTo(giftPanels[shownPanel].gameObject, iTween.Hash("y", -750, "time", 0.5f));
            shownPanel = -1;
        }
        this.gameObject.SetActive(false);
	}

    public void buyBtn()
    {
        
    }
}
