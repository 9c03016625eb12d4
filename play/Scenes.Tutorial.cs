using UnityEngine;

public static partial class Scenes
{
	// TUTORIAL: the battle HUD, the text box at the bottom (teachInfoBottom) and the two heroes of the lesson.
	static void Tutorial()
	{
		// The UI tutorials' dark cover and pointing arrow (TutorialUI).
		Prefab("widgets/blackMask", g => { });
		Prefab("widgets/tutorialArrow", g => { });

		Scene(GotoProxy.TUTORIAL, () => {
			GameObject.Find("Main Camera").transform.position = new Vector3(0, 0, -1000);
			Obj("Tutorial", "Tutorial", "description", Text("tutorial.xml"), "healbotPrb", Host.Prefab("heroes/HEALER"), "marinePrb", Host.Prefab("heroes/MARINE"));
			GameObject hud = new GameObject("hud");
			GameObject sk1 = Box(Child(hud, "skIcon1", "SkillIcon", 250, -260, -200), 60, 60, 20), sk2 = Box(Child(hud, "skIcon2", "SkillIcon", 330, -260, -200), 60, 60, 20);
			Add(sk1, "UIButton");
			Add(sk2, "UIButton");
			GameObject ccd = Box(Child(hud, "ItemIconsCCD", "HUDItemIconCCD", -330, 260, -200), 60, 60, 20);
			Box(Child(hud, "ItemIconsRL", "HUDItemIconRL", -250, 260, -200), 60, 60, 20);

			// The menu shows over the healer; it starts where the move lesson leaves the healer (on its circle at -53, 10).
			GameObject heal = Obj("HealMenu", "HealMenu");
			heal.transform.position = new Vector3(-53, 210, -400);
			GameObject icon = Child(heal, "healIcon0", null);
			icon.transform.localScale = new Vector3(80, 80, 1);
			Set(heal.GetComponent("HealMenu"), "icons", new[] { icon }, "healMarkPrb", Host.Prefab("effects/healBotControlled"));

			GameObject info = Child(hud, "teachInfoBottom", "Dialogue", 0, -240, -300);
			GameObject portrait = Child(info, "heroIconObj", null, -350);
			Set(info.GetComponent("Dialogue"), "portrait", portrait);
			Child(info, "skipBtn", null, 400);
			Child(info, "name", null, -250, 40);

			GameObject bg = Box(Obj("TutorialBattleBg", "TutorialBattleBg", "hud", hud, "teachInfoBottom", info, "heroIconObj", portrait,
				"details", Label(info, "details"), "enemyTrooperA", Host.Prefab("enemies/TrooperA"),
				"skIcon1", sk1, "skIcon2", sk2, "healMenu", heal.GetComponent("HealMenu"), "consumeItems", ccd.GetComponent("HUDItemIconCCD")), 1200, 700, 20);
			bg.tag = "Background";
		});
	}
}
