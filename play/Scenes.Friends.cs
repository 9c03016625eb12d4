using UnityEngine;

public static partial class Scenes
{
	// FRIEND_LIST.
	static void Friends()
	{
	}

	// MAIN_MENU: Facebook and the friends' entry points.
	static void FriendsInMenu()
	{
	}
}
