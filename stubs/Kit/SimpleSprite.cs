// Stand-in for the sprite/UI kit's SimpleSprite (a still sprite): size and hiding, no rendering.
using UnityEngine;

public class SimpleSprite : MonoBehaviour
{
	public float width, height;
	public bool hidden;

	public void Hide(bool tf)
	{
		hidden = tf;
		if (renderer != null)
			renderer.enabled = !tf;
	}

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}
}
