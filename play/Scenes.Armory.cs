using UnityEngine;

public static partial class Scenes
{
	// ARMORY (the older screen) and its prefabs.
	static void Armory()
	{
	}

	// COMBINED_ARMORY: the armory sub-screen ("A").
	static void ArmoryObjects()
	{
	}
}
