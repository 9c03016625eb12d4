/*
 * Holds one static level name and has no behaviour of its own.
 */
using System;

[UnityEngine.AddComponentMenu("My_Self_Script/UnUsed/SaveManage")]
[System.Serializable]
public class SaveManage : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static string loadLevel;
}
