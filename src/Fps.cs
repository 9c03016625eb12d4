/*
 * Shows an approximate frame rate on a SpriteText, refreshed every updateInterval seconds (0.5 by
 * default) from an average of per-frame rates.
 */
using System;

[UnityEngine.AddComponentMenu("My_Self_Script/UnUsed/Fps")]
[System.Serializable]
public class Fps : UnityEngine.MonoBehaviour
{
	public float updateInterval;

	public SpriteText fpsSpriteText;

	public string fpsString;

	public float accum;

	public int frames;

	public float timeleft;

	public float fps;

	public Fps()
	{
		this.updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		timeleft -= UnityEngine.Time.deltaTime;
		// With timeScale 1 and deltaTime 0.02, each frame adds 50, so the text reads 'FPS: 50.00'.
		accum += UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime;
		frames++;
		fps = accum / frames;
		if (timeleft <= 0)
		{
			fpsString = String.Format("{0:f2}", fps);
			fpsSpriteText.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition("FPS: ", fpsString);
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}
