// Stand-in for NGUI's UIGrid (Reposition), written from its callers in src.
using UnityEngine;

/// <summary>Lays its active children out in cells, left to right (or top to bottom) from its origin.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200;
	public float cellHeight = 200;
	public int maxPerLine = 0;

	public void Reposition()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
			if (arrangement == Arrangement.Horizontal) { if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; } }
			else if (++y >= maxPerLine && maxPerLine > 0) { y = 0; x++; }
		}
	}
}
