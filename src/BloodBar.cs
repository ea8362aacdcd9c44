/*
 * Draws an IMGUI health bar on every OnGUI pass from public fields that other code sets.
 * bloodValue becomes the fill of a horizontal scrollbar at positionX/positionY, with current_count
 * "/" total_count drawn over it as labels.
 */
using UnityEngine;

public class BloodBar : MonoBehaviour {
	public GUISkin theSkin;
	public float bloodValue;
	public float positionX;
	public float positionY;

	public string current_count="99";
	public string total_count="99";

	private float tmpValue;
	private float m_fScreenWidth = 480f;
	private float m_fScreenHeight = 800f;
	private float m_fScaleWidth;
	private float m_fScaleHeight;

	void Start()
	{
		m_fScaleWidth = Screen.width / m_fScreenWidth;
		m_fScaleHeight = Screen.height / m_fScreenHeight;
		tmpValue=bloodValue;
	}
	void OnGUI(){
		GUI.skin = theSkin;

		// The clamp works on a copy, so bloodValue itself stays unclamped. For example, 1.4 draws
		// a full bar and -0.2 draws an empty one.
		tmpValue=bloodValue;
		if(bloodValue>1){
			tmpValue=1;
		}
		if(bloodValue<0){
			tmpValue=0;
		}

		GUI.HorizontalScrollbar(new Rect(positionX, positionY, 80 ,13  ), 0, tmpValue, 0.0f, 1f, GUI.skin.GetStyle("horizontalscrollbar"));

		GUI.Label(new Rect(positionX + 15, positionY, 30 ,15),current_count);
		GUI.Label(new Rect(positionX + 25, positionY, 30 ,15),"/");
		GUI.Label(new Rect(positionX + 35, positionY, 30 ,15),total_count);
	}

}
