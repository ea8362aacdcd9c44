// Stand-in for NGUI's UISlider (its value), written from its callers in src.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float current = 1;

	/// <summary>Fill of the bar, 0 to 1.</summary>
	public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
}
