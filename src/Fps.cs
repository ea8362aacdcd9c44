/*
 * Counts frames in Update and, once real time passes f_UpdateInterval seconds, writes frames
 * divided by elapsed seconds to the label, then restarts the count.
 */
using UnityEngine.UI;
using UnityEngine;

public class Fps : MonoBehaviour
{

    public float f_UpdateInterval = 0.5f;

    private float f_LastInterval;

    private int i_Frames = 0;

    private float f_Fps;

    public UILabel fps;

    public Color textColor = Color.white;

    GUIStyle style = new GUIStyle();

    void Start()
    {
        style.normal.textColor = textColor;
        // Real time keeps running while Time.timeScale is 0, so the reading does not stop during a
        // pause.
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
    }

    void Update()
    {
        ++i_Frames;

        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            // For example, 30 frames over 0.6 seconds shows 50.
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);

            i_Frames = 0;

            f_LastInterval = Time.realtimeSinceStartup;

            fps.text = f_Fps.ToString();

        }
    }
}
