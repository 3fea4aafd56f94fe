// Stand-in for the UI kit's SpriteText (a text label).
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color;

	bool hidden;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}
}
