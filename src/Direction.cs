/*
 * Serializable enum naming the horizontal and vertical directions.
 */
using UnityEngine;

[System.Serializable]
public enum Direction
{
	HORIZONTAL,
	VERTICAL
}
