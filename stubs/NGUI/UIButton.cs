// Stand-in for NGUI's UIButton (its four state sprite names), written from its callers in src.
using UnityEngine;

/// <summary>Keeps the sprite names of its states; the normal one is shown on the UISprite beside it.</summary>
public class UIButton : MonoBehaviour
{
	string normal = "";
	public string hoverSprite = "";
	public string pressedSprite = "";
	public string disabledSprite = "";

	public string normalSprite
	{
		get { return normal; }
		set
		{
			normal = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}
