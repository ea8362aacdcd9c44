/*
 * Drives an NGUI health bar. Start fills the slider on this object, and setBoolBarStatus shows
 * "current/total" on the label.
 */
using UnityEngine;

public class BloodBar1 : MonoBehaviour {

	public float bloodValue;
	public float positionX;
	public float positionY;

	public string current_count="99";
	public string total_count = "99";
	public string bloodText="99/99";

	private float tmpValue;
	private float m_fScaleWidth;
	private float m_fScaleHeight;
	
	public UILabel blood_label;
	public UISlider silder;
	


	void Start() {

		silder = gameObject.GetComponent<UISlider>();
		silder.value = 1;

	
	}

	public void setBoolBarStatus(){
		bloodText = current_count + "/" + total_count;
		blood_label.text = bloodText;
		// For example, "45" over "90" gives a fill of 0.5.
		silder.value = float.Parse(current_count) / float.Parse(total_count);
	}
}
