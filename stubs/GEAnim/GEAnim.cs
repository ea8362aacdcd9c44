// Stand-in for the GUI Animator package's GEAnim (MoveIn, MoveOut, ResetAllChildren), written from its callers in src.
using UnityEngine;

/// <summary>Which elements a move applies to: the object itself, the GEAnim objects under it, or both.</summary>
public enum eGUIMove { Self, Children, SelfAndChildren }

/// <summary>
/// Slides a panel in and out. The slide itself is art; here moving in shows the panel and moving out hides it.
/// </summary>
public class GEAnim : MonoBehaviour
{
	public void MoveIn() { MoveIn(eGUIMove.SelfAndChildren); }
	public void MoveIn(eGUIMove move) { Show(move, true); }
	public void MoveOut(eGUIMove move) { Show(move, false); }

	/// <summary>Puts the children back to where they start a move; positions are not animated here, so they already are.</summary>
	public void ResetAllChildren() { }

	void Show(eGUIMove move, bool shown)
	{
		if (move != eGUIMove.Self)
			foreach (GEAnim child in GetComponentsInChildren<GEAnim>(true))
				if (child != this) child.gameObject.SetActive(shown);
		if (move != eGUIMove.Children) gameObject.SetActive(shown);
	}
}
