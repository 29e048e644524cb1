// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite) and the UIAtlas and UIViewport the game reads:
// they hold values only (text, sprite name, fill, colour, alpha); nothing is drawn or laid out.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
	float fill = 1f;

	// NGUI keeps the fill within 0..1.
	public float fillAmount
	{
		get { return fill; }
		set { fill = Mathf.Clamp01(value); }
	}

	// No atlas sizes here: the sprite keeps the scale it has.
	public void MakePixelPerfect()
	{
	}

	// This game's NGUI copy: set the sprite and the scale together.
	public void ChangeSprite(string name, Vector3 scale)
	{
		spriteName = name;
		transform.localScale = scale;
	}
}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect inner;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
}
