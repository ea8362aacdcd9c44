// Stand-in for NGUI's widgets (UIWidget with UILabel, UISprite and UI2DSprite), written from their callers in src.
using UnityEngine;

/// <summary>Base of the drawn NGUI elements: keeps its colour and size.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	float fill = 1;

	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}
