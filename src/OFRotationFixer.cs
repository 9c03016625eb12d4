/*
 * Polls orientation on each physics step without acting on it. Start and Update are empty, so
 * FixedUpdate is the only member with a body.
 */
using System;

[System.Serializable]
public class OFRotationFixer : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Reads device and screen orientation but changes nothing in either branch.
	/// </summary>
	public virtual void FixedUpdate()
	{
		// The screen setting is read only when the device reports an orientation other than either
		// landscape, such as portrait or face up.
		if (UnityEngine.Input.deviceOrientation != UnityEngine.DeviceOrientation.LandscapeLeft && UnityEngine.Input.deviceOrientation != UnityEngine.DeviceOrientation.LandscapeRight)
		{
			UnityEngine.iPhoneScreenOrientation screenOrientation;
			screenOrientation = UnityEngine.iPhoneSettings.screenOrientation;
			if (screenOrientation == UnityEngine.iPhoneScreenOrientation.LandscapeLeft)
			{
				return;
			}
			if (screenOrientation == UnityEngine.iPhoneScreenOrientation.LandscapeRight)
			{
				return;
			}
		}
	}
}
