using UnityEngine;

/// <summary>
/// Shows one gift panel picked at random.
/// </summary>
public class PanelGift : MonoBehaviour
{
    public GameObject GameMap;
    public GameObject[] giftPanels;
    int num = -1;

	public void GiftPanelShow()
    {
        this.gameObject.SetActive(true);
        selectPanel();
	}

    public void selectPanel()
    {
        // The upper bound is exclusive, so 3 picks any of panels 0 to 2.
        num = Random.Range(0, 3);
        Debug.Log("num: " + num);
        Debug.Log("panels.Length: " + giftPanels.Length);
        for (int i = 0; i < 3; i++)
        {
            if (i == num)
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
        // num stays -1 when no panel is showing, so closing twice does nothing more.
        if (num >= 0 && num < 3)
        {
            iTween.MoveTo(giftPanels[num].gameObject, iTween.Hash("y", -750, "time", 0.5f));
            num = -1;
        }
        this.gameObject.SetActive(false);
	}

    public void buyBtn()
    {
        
    }
}
