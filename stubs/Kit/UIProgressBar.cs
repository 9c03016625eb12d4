// Stand-in for the sprite/UI kit's UIProgressBar: keeps its value (0 to 1), no rendering.
using System;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	float value;

	public float Value
	{
		get { return value; }
		set { this.value = Math.Max(0f, Math.Min(1f, value)); }
	}
}
