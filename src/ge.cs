/*
 * A component whose one action writes a fixed message to the debug log.
 */
using System;
using UnityEngine;


[Serializable]
public class ge : MonoBehaviour
{
	public void gotoArmory()
	{
		Debug.Log("wtf this?");
	}

	public void Main()
	{
	}
}
