/*
 * Drives one level button on the level map by comparing its level number with the saved current
 * level. Start sets the initial look: a full, highlighted or empty background, plus the label,
 * stars and shine. SyncButton redoes this later and then asks ScoreStarFromMemory to redraw the
 * stars. openPlayPanel checks the lock and the hearts, then records the level in GameData and
 * GameDataManager and plays the click sound. Last, it starts MoveIn, which half a second later
 * finds PanelPlay under UI Root and slides it in.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;



public class ButtonSprite : MonoBehaviour
{
    public AudioPlayer audioPlayer;

    public Image bg;

    public Text label;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public Sprite fullbg;
    public Sprite emptybg;
    public Sprite currentBg;
    public int thisLevelNum;
    public Animator BtnAnim;
    public GameObject currentShine;
    

    void Start()
    {
        audioPlayer = FindObjectOfType<AudioPlayer>();
        // Levels at or below the current level are unlocked, and the current one gets the
        // highlighted sprite and shine; with current level 7, button 3 is full, 7 is highlighted
        // and 9 is empty.
        if (thisLevelNum <= GameDataManager.Instance.getCurrentLevelNum())
        {
            bg.sprite = fullbg;
            label.gameObject.SetActive(true);
            if (thisLevelNum == GameDataManager.Instance.getCurrentLevelNum())
            {
                bg.sprite = currentBg;
                currentShine.SetActive(true);
                BtnAnim.SetTrigger("Normal");
            }
        }
        else
        {
            bg.sprite = emptybg;
            label.gameObject.SetActive(false);
            star1.SetActive(false);
            star2.SetActive(false);
            star3.SetActive(false);
            // In test mode a locked button shows the full background and its label, but its stars
            // stay hidden.
            if (GameData.IsTest)
            {
                bg.sprite = fullbg;
                label.gameObject.SetActive(true);
            }
        }
    }

    public void SyncButton() {
        if (thisLevelNum <= GameDataManager.Instance.getCurrentLevelNum())
        {
            bg.sprite = fullbg;
            label.gameObject.SetActive(true);
            // The shine is switched off first, so a button that is no longer the current level
            // loses it.
            currentShine.SetActive(false);
            if (thisLevelNum == GameDataManager.Instance.getCurrentLevelNum())
            {
                bg.sprite = currentBg;
                currentShine.SetActive(true);
                BtnAnim.SetTrigger("Normal");
            }
            else {
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);
            }
        }
        else
        {
            bg.sprite = emptybg;
            label.gameObject.SetActive(false);
            star1.SetActive(false);
            star2.SetActive(false);
            star3.SetActive(false);
        }
        this.gameObject.GetComponent<ScoreStarFromMemory>().ShowStar();
    }

    void playButtonClickEffect()
    {
        audioPlayer.button_click.play_withoutGM(audioPlayer);
    }

    public void openPlayPanel()
    {
        // Taps on locked levels do nothing unless test mode is on.
        if (!GameData.IsTest &&  thisLevelNum > GameDataManager.Instance.getCurrentLevelNum())
        {
            return;
        }
        // With no hearts left, the heart panel under UI Root is opened and the level is not
        // started.
        if (GameDataManager.Instance.getHeartNum() <= 0)
        {  //没有体力  
            GameObject goParent = GameObject.Find("UI Root");
            GameObject heartPanel = goParent.transform.Find("PanelHeart").gameObject;
            heartPanel.SetActive(true);
            return;
        }

        
        BtnAnim.SetTrigger("Pressed");
        

        GameData.current_lv = thisLevelNum;  //用于页面传值

        playButtonClickEffect();

        Commondata.isGotoPlayPanel = true;

        GameDataManager.Instance.setLevelNumber(thisLevelNum);  //游戏数据保存

        StartCoroutine("MoveIn");

    }
    /// <summary>
    /// The half-second wait lets the Pressed animation and click sound play before the panel moves
    /// in; setPanelLevelNum runs before PlayMoveIn so the panel picks up the level stored in
    /// openPlayPanel.
    /// </summary>
    IEnumerator MoveIn()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject goParent = GameObject.Find("UI Root");
        GameObject playPanel = goParent.transform.Find("PanelPlay").gameObject;
        PanelPlay panelScript = playPanel.GetComponent<PanelPlay>();
        panelScript.setPanelLevelNum();
        panelScript.PlayMoveIn();
    }



}
