/*
 * Drives the end-of-level dialogs and closes the pause panel. The pause flag lives in
 * Commondata.pause, so hideAllGUI acts only while that shared flag is set, resetting a zero time
 * scale to 1 and clearing the flag. showWinDialog slides the win dialog in and starts one delayed
 * coroutine per earned star, while showLoseDialog just slides the lose dialog in.
 */
using UnityEngine;

public class GEAControlr : MonoBehaviour
{
    [Space(20)]
    public GEAnim DialogWin;
    public GameObject[] Star_on;
    public ParticleSystem[] star_par;
    public GEAnim DialogLose;   
    private GameUIManager gum;
    private AudioPlayer audioPlayer;
    public GameObject PanelBG;
    // On while the pause panel is open: showPausePanel sets the pause and closing it clears it.
    bool m_BottomLeft_IsOn { get { return Commondata.pause; } set { Commondata.pause = value; } }

    void Awake()
    {
        gum = GetComponent<GameUIManager>();
        audioPlayer = GetComponent<AudioPlayer>();
    }

    public void hideAllGUI()
    {
        if (m_BottomLeft_IsOn)
        {
            if (GameData.Sound_state)
            {
                audioPlayer.panel_down.play_withoutGM(audioPlayer);
            }
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
            }
            PanelBG.SetActive(false);
            gum.changePauseButtons();
            m_BottomLeft_IsOn = false;
        }
    }

    #region Win or Lose
    public void showWinDialog(int star)
    {
        DialogWin.MoveIn();
        DialogWin.ResetAllChildren();
        if (GameData.Sound_state)
        {
            audioPlayer.panel_up.play_withoutGM(audioPlayer);
        }
        for (int i = 0; i < star; i++)
        {
            StartCoroutine(playStarMuisc(i));
        }
    }

    System.Collections.IEnumerator playStarMuisc(int star)
    {
        // Star i appears 1 + 0.5·i seconds after the call, so three stars show at 1.0, 1.5 and 2.0
        // seconds; star must be below Star_on's length.
        yield return new WaitForSeconds(1f + star * 0.5f);
        Star_on[star].gameObject.SetActive(true);
        audioPlayer.transitionsStar.play_withoutGM(audioPlayer);
    }

    public void showLoseDialog()
    {
        if (GameData.Sound_state)
        {
            audioPlayer.panel_up.play_withoutGM(audioPlayer);
        }
        DialogLose.MoveIn();
    }
    #endregion
}
