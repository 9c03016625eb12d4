using UnityEngine;

public static partial class Scenes
{
	// BATTLESCENE, the hero and enemy prefabs.
	static void Battle()
	{
		foreach (string type in new[] { "MARINE", "HEALER", "TANK", "WIZARD", "COWBOY", "TRAINER", "PRIEST", "DRUID" }) {
			string t = type;
			Prefab("heroes/" + t, g => { Add(g, t == "HEALER" ? "Healer" : "Hero"); g.tag = "Player"; g.AddComponent<BoxCollider>(); });
		}
	}
}
