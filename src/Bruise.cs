/*
 * Forces a full garbage collection every 300th frame, checked in Update.
 */
using System;

[UnityEngine.AddComponentMenu("My_Self_Script/Bruise")]
[System.Serializable]
public class Bruise : UnityEngine.MonoBehaviour
{
	public virtual void Update()
	{
		if (UnityEngine.Time.frameCount % 300 == 0)
		{
			System.GC.Collect();
		}
	}
}
