// Stand-in for NGUI's UIGrid (Reposition), written from its callers in src.
using UnityEngine;

/// <summary>Lays its active children out in one row of cells, left to right from its origin.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200;

	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(cellWidth * x++, 0, child.localPosition.z);
		}
	}
}
