/*
 * Toggles the in-level pause button panel: each ToggleBottomLeft call flips m_BottomLeft_IsOn and
 * slides PauseButtons and its children in or out to match, playing the up or down panel sound when
 * sound is on.
 */
using UnityEngine;

/// <summary>
/// Demo script for controlling 'GEA GUI Animation' in a game level.
/// </summary>
public class GEAControlrLevel : MonoBehaviour
{
    /// <summary>
    /// GEAnim Controls
    /// </summary>
    public GEAnim PauseButton;
    public GEAnim PauseButtons;

    bool m_BottomLeft_IsOn = false;
    private AudioPlayer audioPlayer;

    void Awake()
    {
        audioPlayer = GetComponent<AudioPlayer>();
    }

    /// <summary>
    /// Acts only when the panel is open, so a closed panel is not slid out again; unlike the
    /// toggle, it plays no sound.
    /// </summary>
    public void hideAllGUI()
    {
        if (m_BottomLeft_IsOn)
        {
            PauseButtons.MoveOut(eGUIMove.SelfAndChildren);

            m_BottomLeft_IsOn = false;

        }
    }

    #region Bottom Left Toggle Methods
    public void ToggleBottomLeft()
    {
        m_BottomLeft_IsOn = !m_BottomLeft_IsOn;

        if (m_BottomLeft_IsOn)
        {
            if(GameData.Sound_state)
            {
                audioPlayer.panel_up.play_withoutGM(audioPlayer);
            }
            PauseButtons.MoveIn(eGUIMove.SelfAndChildren);
        }
        else
        {
            if (GameData.Sound_state)
            {
                audioPlayer.panel_down.play_withoutGM(audioPlayer);
            }
            PauseButtons.MoveOut(eGUIMove.SelfAndChildren);
        }
    }
    #endregion
}
