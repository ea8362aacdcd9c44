/*
 * Runs the panel that refills lives for coins. Each time it is enabled it shows the life count,
 * how many lives are missing, and one lit or grey sprite per life slot. The buy button closes the
 * panel first. If there are enough coins it charges them and fills lives to the cap. If not, it
 * opens the coin shop through ChangePanelAndButton(3).
 */
using UnityEngine;
using SA.Common.Pattern;

public class HeartPanelManager : MonoBehaviour {

    public UILabel heart_num;
    public GameObject shopCoinPanel;
    public GameObject heartPanel;
    private LevelScneShopManager levelScneScript;
    public GameObject shildPanel;
    public UILabel topHeartLbl;
    public UILabel addLives;
    public UISprite[] hearts;

	// Use this for initialization
	void Start () {
        levelScneScript=shopCoinPanel.GetComponent<LevelScneShopManager>();
	}

    void OnEnable() {
        heart_num.text = GameDataManager.Instance.getHeartNum().ToString();
        // The "+N" is the lives missing up to ConfigData.maxLife; at 2 lives it shows "+3".
        addLives.text = "+" + (ConfigData.maxLife - GameDataManager.Instance.getHeartNum()).ToString();

        SetHeartSprite();
    }

    public void BuyButtonCallBack()
    {
        // The panel is hidden before the coin check, so it closes in both branches.
        heartPanel.SetActive(false);

        // The coin check and the charge both use ConfigData.buyHeartCoin.
        if (Commondata.coin_count >= ConfigData.buyHeartCoin)
        {
            GameDataManager.Instance.setHeartNum(ConfigData.maxLife);
            topHeartLbl.text = ConfigData.maxLife.ToString();
            // A heart time of "0" means no refill timer is running, which is what HeartUIManager
            // also writes when lives are full; the stored heart notification is then cancelled.
            GameDataManager.Instance.setHeartTime("0");
            GameDataManager.Instance.addConin_Count(-ConfigData.buyHeartCoin);
            if (shildPanel != null)
            {
                shildPanel.SetActive(false);
            }
            Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(PlayerPrefs.GetInt("HeartNotisId"), true);
            // Clearing isPanelOpen lets MapMoveEvent turn map input back on.
            GameData.isPanelOpen = false;
        }
        else
        {
            Commondata.isGotoBuyCoin = true;
            shopCoinPanel.SetActive(true);
            levelScneScript.ChangePanelAndButton(3);

        }
    }

    public void CloseMyself() {
        if (shildPanel != null)
        {
            shildPanel.SetActive(false);
        }
        this.gameObject.SetActive(false);
        GameData.isPanelOpen = false;
    }

    /// <summary>
    /// Slots below the life count get the "Life" sprite and the rest get "GreyLife"; with 3 lives
    /// and 5 slots, slots 0 to 2 are lit.
    /// </summary>
    private void SetHeartSprite() {
        for (int i = 0; i < hearts.Length; i++)
        {
            if (i < GameDataManager.Instance.getHeartNum())
            {
                hearts[i].spriteName = "Life";
            }
            else
            {
                hearts[i].spriteName = "GreyLife";
            }
        }
    }
}
