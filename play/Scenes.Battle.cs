using UnityEngine;

public static partial class Scenes
{
	// BATTLESCENE, the hero and enemy prefabs.
	static void Battle()
	{
		foreach (string type in new[] { "MARINE", "HEALER", "TANK", "WIZARD", "COWBOY", "TRAINER", "PRIEST", "DRUID" }) {
			string t = type;
			Prefab("heroes/" + t, g => { Add(g, t == "HEALER" ? "Healer" : "Hero"); Fighter(g, "Player", 8); });
		}
		// Enemy types of gameData.xml and levelconfig.json, on the enemy scripts.
		foreach (string[] e in new[] { new[] { "TrooperA", "enemyMarine" }, new[] { "TrooperB", "enemyCowBoy" }, new[] { "FireSalamanderR", "Enemy" },
			new[] { "SnowGnomeA", "enemyDruid" }, new[] { "SnowWizard", "snowWizard" }, new[] { "RobotMechA", "enemyTrainer" }, new[] { "SandHunterA", "enemyPriest" } }) {
			string[] d = e;
			Prefab("enemies/" + d[0], g => {
				Component c = Add(g, d[1]);
				Fighter(g, "Enemy", 0);
				if (d[0] == "FireSalamanderR") Set(c, "pieceAnima", Add(Child(new GameObject("bones"), g, 0, 0, 0), "BoneEnemyFlamingPhoenix"));
			});
		}
		Prefab("effects/healBotControlled", g => Add(g, "healBotControlled"));

		Scene(GotoProxy.BATTLESCENE, () => {
			GameObject.Find("Main Camera").transform.position = new Vector3(0, 0, -1000);
			GameObject hud = new GameObject("hud");
			GameObject sk1 = SkillSlot(hud, "skIcon1", 250), sk2 = SkillSlot(hud, "skIcon2", 330);
			GameObject ccd = Box(Child(Obj("ItemIconsCCD", "HUDItemIconCCD"), hud, -330, 260, -200), 60, 60);
			Box(Child(Obj("ItemIconsRL", "HUDItemIconRL"), hud, -250, 260, -200), 60, 60);
			GameObject pause = Box(Child(Obj("pauseButton", "UIButton"), hud, 420, 280, -200), 60, 60);

			GameObject heal = Obj("HealMenu", "HealMenu");
			GameObject[] icons = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				icons[i] = Child(new GameObject("healIcon" + i), heal, -100 + 100 * i, 0, 0);
				icons[i].transform.localScale = new Vector3(80, 80, 1);
			}
			Set(heal.GetComponent("HealMenu"), "icons", icons, "healMarkPrb", Host.Prefab("effects/healBotControlled"));

			GameObject bg = Box(Obj("BattleBg", "BattleBg", "skIcon1", sk1, "skIcon2", sk2, "healMenu", heal.GetComponent("HealMenu"),
				"consumeItems", ccd.GetComponent("HUDItemIconCCD")), 1200, 700);
			bg.tag = "Background";
			foreach (string f in new[] { "healbot:HEALER", "marine:MARINE", "trainer:TRAINER", "cowboy:COWBOY", "wizard:WIZARD", "priest:PRIEST", "druid:DRUID", "tank:TANK" })
				Set(bg.GetComponent("BattleBg"), f.Split(':')[0], Host.Prefab("heroes/" + f.Split(':')[1]));

			GameObject handler = Obj("ButtonHandler", "ButtonHandler");
			Component bh = handler.GetComponent("ButtonHandler");
			UIButton pauseBtn = pause.GetComponent<UIButton>();
			Set(pauseBtn, "scriptWithMethodToInvoke", bh, "methodToInvoke", "pause");
			GameObject dialog = Child(new GameObject("pauseDialog"), handler, 0, 0, -300);
			UIButton merchants = Button(dialog, "merchantsBtn", bh, "gotoToMerchant");
			Set(bh, "pauseDialog", dialog, "infoTxt", Label(dialog, "infoTxt"), "merchantsTxt", Label(dialog, "merchantsTxt"),
				"merchantsBtnDec", Label(merchants.gameObject, "merchantsBtnDec"), "merchantsBtn", merchants, "pauseButton", pauseBtn,
				"continueButton", Button(dialog, "continueButton", bh, "pause").gameObject, "retryButton", Button(dialog, "retryButton", bh, "tryAgainHandler").gameObject,
				"quitButton", Button(dialog, "quitButton", bh, "battleGotoToMain"),
				"backButtonListener", Obj("BackButtonListener", "BackButtonListener", "virtualBackButton", pauseBtn).GetComponent("BackButtonListener"));

			GameObject alert = Obj("AlertBattleEnd", "AlertBattleEnd");
			Set(alert.GetComponent("AlertBattleEnd"), "homeBtn", Button(alert, "homeBtn", null, null, -100), "nextBtn", Button(alert, "nextBtn", null, null, 100),
				"equioBtn", Button(alert, "equioBtn", null, null, 0), "equipIcon", Child(Obj("equipIcon", "SimpleSprite"), Child(new GameObject("itemPanel"), alert, 0, 0, 0), 0, 0, 0).GetComponent("SimpleSprite"));
			alert.SetActiveRecursively(false);
			Obj("LevelMgr", "LevelMgr", "alertBattleEnd", alert.GetComponent("AlertBattleEnd"), "buttonHandler", bh);
			Obj("Fps", "Fps");
			Obj("Bruise", "Bruise");
		});

		// A hero or an enemy: tagged, on its layer (8: the heroes a drag can start on), with a hit box over its feet;
		// an enemy's box is deeper, so a drag released where an enemy and a hero overlap hits the enemy.
		static void Fighter(GameObject g, string tag, int layer)
		{
			g.tag = tag;
			g.layer = layer;
			Box(g, 100, 120, layer == 8 ? 20 : 40).GetComponent<BoxCollider>().center = new Vector3(0, 60, 0);
		}

		static GameObject SkillSlot(GameObject hud, string name, float x)
		{
			GameObject g = Child(Obj(name, "SkillIcon"), hud, x, -260, -200);
			Add(g, "UIButton");
			return Box(g, 60, 60);
		}

		static UIButton Button(GameObject parent, string name, Component script, string method, float x = 0)
		{
			GameObject g = Child(Obj(name, "UIButton", "scriptWithMethodToInvoke", script, "methodToInvoke", method ?? ""), parent, x, -100, 0);
			return Box(g, 120, 50).GetComponent<UIButton>();
		}

		static SpriteText Label(GameObject parent, string name)
		{
			return Child(Obj(name, "SpriteText"), parent, 0, 0, 0).GetComponent<SpriteText>();
		}

		static GameObject Child(GameObject g, GameObject parent, float x, float y, float z)
		{
			g.transform.parent = parent.transform;
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		static GameObject Box(GameObject g, float w, float h, float depth = 20)
		{
			g.AddComponent<BoxCollider>().size = new Vector3(w, h, depth);
			return g;
		}
	}
}
