/*
 * Serializable enum of None plus four armory categories.
 */
using UnityEngine;

[System.Serializable]
public enum ArmoryTypes
{
	None,
	Weapons,
	Armors,
	Trinkets,
	Pets
}
