using UnityEngine;

public static partial class Scenes
{
	// MAP.
	static void Map()
	{
	}
}
