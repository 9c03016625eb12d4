using UnityEngine;

public static partial class Scenes
{
	// TUTORIAL.
	static void Tutorial()
	{
		Scene(GotoProxy.TUTORIAL, () => {
			Obj("Tutorial", "Tutorial", "description", Text("tutorial.xml"));
			Obj("TutorialBattleBg", "TutorialBattleBg");
		});
	}
}
