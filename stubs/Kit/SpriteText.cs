// Stand-in for the sprite/UI kit's SpriteText (a text label): keeps the text and its layout values, no rendering.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public float characterSize = 1f, lineSpacing = 1.1f, maxWidth;
	public bool hidden;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public float CharacterSpacing { get; set; } = 1f;

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}

	public void Hide(bool tf)
	{
		hidden = tf;
		if (renderer != null)
			renderer.enabled = !tf;
	}
}
