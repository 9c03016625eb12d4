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
			GameObject sk1 = Box(At(Obj("skIcon1", "SkillIcon"), hud, 250, -260, -200), 60, 60), sk2 = Box(At(Obj("skIcon2", "SkillIcon"), hud, 330, -260, -200), 60, 60);
			Add(sk1, "UIButton");
			Add(sk2, "UIButton");
			GameObject ccd = Box(At(Obj("ItemIconsCCD", "HUDItemIconCCD"), hud, -330, 260, -200), 60, 60);
			Box(At(Obj("ItemIconsRL", "HUDItemIconRL"), hud, -250, 260, -200), 60, 60);

			// The menu shows over the healer; it starts where the move lesson leaves the healer (on its circle at -53, 10).
			GameObject heal = Obj("HealMenu", "HealMenu");
			heal.transform.position = new Vector3(-53, 210, -400);
			GameObject icon = At(new GameObject("healIcon0"), heal, 0, 0, 0);
			icon.transform.localScale = new Vector3(80, 80, 1);
			Set(heal.GetComponent("HealMenu"), "icons", new[] { icon }, "healMarkPrb", Host.Prefab("effects/healBotControlled"));

			GameObject info = At(Obj("teachInfoBottom", "Dialogue"), hud, 0, -240, -300);
			GameObject portrait = At(new GameObject("heroIconObj"), info, -350, 0, 0);
			Set(info.GetComponent("Dialogue"), "portrait", portrait);
			At(new GameObject("skipBtn"), info, 400, 0, 0);
			At(new GameObject("name"), info, -250, 40, 0);

			GameObject bg = Box(Obj("TutorialBattleBg", "TutorialBattleBg", "hud", hud, "teachInfoBottom", info, "heroIconObj", portrait,
				"details", At(Obj("details", "SpriteText"), info, 0, 0, 0).GetComponent("SpriteText"), "enemyTrooperA", Host.Prefab("enemies/TrooperA"),
				"skIcon1", sk1, "skIcon2", sk2, "healMenu", heal.GetComponent("HealMenu"), "consumeItems", ccd.GetComponent("HUDItemIconCCD")), 1200, 700);
			bg.tag = "Background";
		});

		static GameObject At(GameObject g, GameObject parent, float x, float y, float z)
		{
			g.transform.parent = parent.transform;
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		static GameObject Box(GameObject g, float w, float h)
		{
			g.AddComponent<BoxCollider>().size = new Vector3(w, h, 20);
			return g;
		}
	}
}
