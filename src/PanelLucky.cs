/*
 * Drives the lucky spin panel. Opening swaps the first music slot to BgMusics[1], pauses the music
 * player at half volume and marks a panel open; closing restores the first track and releases the
 * panel. The spin shares static state with LuckySpin, whose isRotation flag blocks closing and the
 * gift card sound while a spin runs. Each spin costs more than the last, through the PlayerPrefs
 * counter DayIsLucky.
 */
using UnityEngine;
using System;

public class PanelLucky : MonoBehaviour
{
    public GameObject PanelShop;
    bool isSpin = false;
    public GameObject GameMap;
	public GameObject MapAudio;
    public AudioPlayer ap;
    public AudioClip[] BgMusics;
    public DownPanelManager downManage;
    public UILabel coinLbl;

    public void luckyPanelShow()
    {
        ap.bgm[0] = BgMusics[1];
        ap.bgmPlayer.GetComponent<AudioSource>().Pause();
        ap.button_click.play_withoutGM(ap);
        ap.bgmPlayer.volume = 0.5f;
        GameData.isPanelOpen = true;
        this.gameObject.SetActive(true);
        // The coin label is refreshed from Commondata.coin_count each time the panel opens.
        coinLbl.text = getCoinNumberFont();
        if (Guidedata.guide_state)
        {
            Guidedata.guide_state_selectlayer_waiting = true;
        }
    }

    public void CLoseLayer()
    {
        // Volume is restored even when a running spin keeps the panel open.
        ap.bgmPlayer.volume = 1.0f;
        if (!LuckySpin.isRotation)
        {
            GameData.isPanelOpen = false;
            this.gameObject.SetActive(false);
            ap.bgm[0] = BgMusics[0];
            if (GameData.Music_state)
            {
                ap.button_click.play_withoutGM(ap);
                ap.bgmPlayer.GetComponent<AudioSource>().Pause();
            }
            ap.button_click.play_withoutGM(ap);
            downManage.setLuckySpinLblText();
        }
    }

    public void GiftCard()
    {
        if (!LuckySpin.isRotation)
        {
            if (GameData.Sound_state)
            {
                ap.button_click.play_withoutGM(ap);
            }
        }
    }

    public void LuckySpinBtn()
    {
        if (GameData.Sound_state)
        {
            ap.button_click.play_withoutGM(ap);
        }
        if (!LuckySpin.isRotation)
        {
             // Cost is 1000 times the spins already counted. The first spin, with DayIsLucky at 0,
             // is free; the second costs 1000 and the third 2000. Without enough coins, the shop
             // opens on panel 3.
             if (Commondata.coin_count >= 1000 * PlayerPrefs.GetInt("DayIsLucky", 0))
             {
                 LuckySpin.addSpeed = 30f;
                 LuckySpin.isStop = false;
                 LuckySpin.isRotation = true;
                 LuckySpin.nowTime = Time.time;
                 // Coins are charged before the counter is raised, so the price matches the check
                 // above.
                 GameDataManager.Instance.addConin_Count(-1000 * PlayerPrefs.GetInt("DayIsLucky"));
                 PlayerPrefs.SetInt("DayIsLucky", PlayerPrefs.GetInt("DayIsLucky", 0) + 1);

                 Debug.Log("LuckyDay" + DateTime.Now.ToLongDateString());
                 // LuckyDay stores today's long date string for the last spin.
                 PlayerPrefs.SetString("LuckyDay", DateTime.Now.ToLongDateString());
                 setCoinLabel();
             }
             else
             {
                PanelShop.SetActive(true);
                PanelShop.GetComponent<LevelScneShopManager>().ChangePanelAndButton(3);
             }
        }
    }
    public void setCoinLabel()
    {
        coinLbl.text = getCoinNumberFont();
    }
    private string getCoinNumberFont()
    {
        int value = Commondata.coin_count;
        // Formats the coin count with comma groups. Below 1000 it is plain. 12045 gives 12 and a
        // remainder of 45, padded to "045", for "12,045". 3004050 gives 3, "004" and "050" for
        // "3,004,050".
        if (value / 1000 == 0)
        {
            return value.ToString();
        }
        else
        {
            if (value / 1000000 == 0)
            {
                int mid = value % 1000;
                string mid_str;
                if (mid < 10)
                {
                    mid_str = "00" + mid;
                }
                else if (mid < 100)
                {
                    mid_str = "0" + mid;
                }
                else
                {
                    mid_str = mid.ToString();
                }
                return (value / 1000) + "," + mid_str;
            }
            else
            {
                int below = (value % 1000000) / 1000;
                string below_str;
                if (below < 10)
                {
                    below_str = "00" + below;
                }
                else if (below < 100)
                {
                    below_str = "0" + below;
                }
                else
                {
                    below_str = below.ToString();
                }

                int mid = (value % 1000000) % 1000;
                string mid_str;
                if (mid < 10)
                {
                    mid_str = "00" + mid;
                }
                else if (mid < 100)
                {
                    mid_str = "0" + mid;
                }
                else
                {
                    mid_str = mid.ToString();
                }
                return (value / 1000000) + "," + below_str + "," + mid_str;
            }
        }
    }
}
