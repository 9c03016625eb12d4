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
		if (UnityEngine.Input.deviceOrientation != UnityEngine.DeviceOrientation.LandscapeLeft && UnityEngine.Input.deviceOrientation != UnityEngine.DeviceOrientation.LandscapeRight)
		{
			UnityEngine.iPhoneScreenOrientation osh;
			osh = UnityEngine.iPhoneSettings.screenOrientation;
			if (osh == UnityEngine.iPhoneScreenOrientation.LandscapeLeft)
			{
				return;
			}
			if (osh == UnityEngine.iPhoneScreenOrientation.LandscapeRight)
			{
				return;
			}
		}
	}
}
