/*
 * Serializable enum with two camera modes, Old and New.
 */
using UnityEngine;

[System.Serializable]
public enum CameraMode
{
	Old,
	New
}
