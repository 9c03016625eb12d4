using UnityEngine;

public static partial class Scenes
{
	// The heroes' prefabs (hireHeroes/hireHeroes...).
	static void Heroes()
	{
	}

	// COMBINED_ARMORY: the skills ("S") and edit-team ("E") sub-screens.
	static void HeroesObjects()
	{
	}
}
