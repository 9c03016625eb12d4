// Stand-in for the sprite/UI kit's animated sprite base: size, hiding and the current animation (no rendering).
using System;
using UnityEngine;

public class AutoSpriteBase : MonoBehaviour
{
	public float width, height;
	public bool hidden;
	// The animations set up for this sprite; one played by an index past this list is named by its index.
	public UVAnimation[] animations = new UVAnimation[0];
	UVAnimation curAnim;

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

	UVAnimation Anim(int index)
	{
		if (index >= 0 && index < animations.Length)
			return animations[index];
		UVAnimation a = new UVAnimation();
		a.name = index.ToString();
		return a;
	}

	public void DoAnim(int index)
	{
		curAnim = Anim(index);
	}

	public void DoAnim(string name)
	{
		curAnim = Array.Find(animations, a => a != null && a.name == name);
		if (curAnim == null)
		{
			curAnim = new UVAnimation();
			curAnim.name = name;
		}
	}

	public void PlayAnim(int index)
	{
		DoAnim(index);
	}

	public void PlayAnim(string name)
	{
		DoAnim(name);
	}

	// Until another is played, the sprite shows its first (default) animation.
	public UVAnimation GetCurAnim()
	{
		if (curAnim == null)
			curAnim = Anim(0);
		return curAnim;
	}
}

[Serializable]
public class UVAnimation
{
	public string name;
}
