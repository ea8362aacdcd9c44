// Stand-in for 2D Toolkit's tk2dSprite (SortingOrder), written from its callers in src.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	/// <summary>Draw order among sprites of the same sorting layer.</summary>
	public int SortingOrder { get; set; }
}
