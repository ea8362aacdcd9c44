// Stand-in for NGUI's UIPanel and UIScrollView, written from their callers in src.
using UnityEngine;

/// <summary>A clipping panel: keeps its clip offset and alpha.</summary>
public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset = Vector2.zero;
	public float alpha = 1;
}

/// <summary>Marks a scrolled panel; src only reaches the UIPanel beside it.</summary>
public class UIScrollView : MonoBehaviour
{
}
