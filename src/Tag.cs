/*
 * Serializable enum of five tags, Weapons through Dropshipfuels.
 */
using UnityEngine;

[System.Serializable]
public enum Tag
{
	Weapons,
	Armors,
	Trinkets,
	Pets,
	Dropshipfuels
}
