/*
 * Registers the prefabs for eight heroes, seven enemies and the heal marker, then builds
 * BATTLESCENE. The scene has the camera, a HUD of skill and item slots and a pause button, and a
 * heal menu. It also has a background holding each hero prefab, a ButtonHandler with its pause
 * dialog, and an end-of-battle alert. The local function Fighter gives every fighter prefab its
 * tag, layer and hit box, and SkillSlot builds each skill button.
 */
using UnityEngine;

public static partial class Scenes
{
	// BATTLESCENE, the hero and enemy prefabs.
	static void Battle()
	{
		// Only HEALER uses the Healer script; the other seven heroes get Hero.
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
				// Only FireSalamanderR gets a bones child; its BoneEnemyFlamingPhoenix becomes the
				// enemy's pieceAnima.
				if (d[0] == "FireSalamanderR") Set(c, "pieceAnima", Add(Child(g, "bones", null), "BoneEnemyFlamingPhoenix"));
			});
		}
		Prefab("effects/healBotControlled", g => Add(g, "healBotControlled"));

		Scene(GotoProxy.BATTLESCENE, () => {
			// The camera is pulled back to z -1000 for the battle.
			GameObject.Find("Main Camera").transform.position = new Vector3(0, 0, -1000);
			GameObject hud = new GameObject("hud");
			// Two skill slots, at x 250 and x 330.
			GameObject sk1 = SkillSlot(hud, "skIcon1", 250), sk2 = SkillSlot(hud, "skIcon2", 330);
			// The item slots sit at y 260 and z -200, each with a 60 by 60 box of depth 20.
			GameObject ccd = Box(Child(hud, "ItemIconsCCD", "HUDItemIconCCD", -330, 260, -200), 60, 60, 20);
			Box(Child(hud, "ItemIconsRL", "HUDItemIconRL", -250, 260, -200), 60, 60, 20);
			GameObject pause = Box(Child(hud, "pauseButton", "UIButton", 420, 280, -200), 60, 60, 20);

			GameObject heal = Obj("HealMenu", "HealMenu");
			GameObject[] icons = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				// The heal icons sit at x -100, 0 and 100, each scaled to 80 by 80.
				icons[i] = Child(heal, "healIcon" + i, null, -100 + 100 * i);
				icons[i].transform.localScale = new Vector3(80, 80, 1);
			}
			Set(heal.GetComponent("HealMenu"), "icons", icons, "healMarkPrb", Host.Prefab("effects/healBotControlled"));

			// The background box of 1200 by 700 is tagged Background.
			GameObject bg = Box(Obj("BattleBg", "BattleBg", "skIcon1", sk1, "skIcon2", sk2, "healMenu", heal.GetComponent("HealMenu"),
				"consumeItems", ccd.GetComponent("HUDItemIconCCD")), 1200, 700, 20);
			bg.tag = "Background";
			// Each entry is a BattleBg field and a hero type split at the colon. For example,
			// "healbot:HEALER" sets healbot to the heroes/HEALER prefab.
			foreach (string f in new[] { "healbot:HEALER", "marine:MARINE", "trainer:TRAINER", "cowboy:COWBOY", "wizard:WIZARD", "priest:PRIEST", "druid:DRUID", "tank:TANK" })
				Set(bg.GetComponent("BattleBg"), f.Split(':')[0], Host.Prefab("heroes/" + f.Split(':')[1]));

			GameObject handler = Obj("ButtonHandler", "ButtonHandler");
			Component bh = handler.GetComponent("ButtonHandler");
			UIButton pauseBtn = pause.GetComponent<UIButton>();
			// The pause button calls ButtonHandler.pause; continueButton below calls the same
			// method.
			Set(pauseBtn, "scriptWithMethodToInvoke", bh, "methodToInvoke", "pause");
			// The dialog sits at z -300.
			GameObject dialog = Child(handler, "pauseDialog", null, 0, 0, -300);
			UIButton merchants = Button(dialog, "merchantsBtn", bh, "gotoToMerchant", 0, -100, box: 20);
			Set(bh, "pauseDialog", dialog, "infoTxt", Label(dialog, "infoTxt"), "merchantsTxt", Label(dialog, "merchantsTxt"),
				"merchantsBtnDec", Label(merchants.gameObject, "merchantsBtnDec"), "merchantsBtn", merchants, "pauseButton", pauseBtn,
				"continueButton", Button(dialog, "continueButton", bh, "pause", 0, -100, box: 20).gameObject,
				"retryButton", Button(dialog, "retryButton", bh, "tryAgainHandler", 0, -100, box: 20).gameObject,
				"quitButton", Button(dialog, "quitButton", bh, "battleGotoToMain", 0, -100, box: 20),
				"backButtonListener", Obj("BackButtonListener", "BackButtonListener", "virtualBackButton", pauseBtn).GetComponent("BackButtonListener"));

			GameObject alert = Obj("AlertBattleEnd", "AlertBattleEnd");
			Component end = alert.GetComponent("AlertBattleEnd");
			// These buttons are given no script and no method.
			Set(end, "homeBtn", Button(alert, "homeBtn", null, null, -100, -100, box: 20), "nextBtn", Button(alert, "nextBtn", null, null, 100, -100, box: 20),
				"equioBtn", Button(alert, "equioBtn", null, null, 0, -100, box: 20));
			// The icon is made before its panel (both at the alert's origin).
			GameObject icon = Obj("equipIcon", "SimpleSprite");
			icon.transform.parent = Child(alert, "itemPanel", null).transform;
			Set(end, "equipIcon", icon.GetComponent("SimpleSprite"));
			// The alert is switched off only after all its fields are set and its icon is
			// parented.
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
			// Heroes get depth 20 and enemies depth 40. The y 60 center is half the 120 height, so
			// the box's bottom sits at the object's origin.
			Box(g, 100, 120, layer == 8 ? 20 : 40).GetComponent<BoxCollider>().center = new Vector3(0, 60, 0);
		}

		static GameObject SkillSlot(GameObject hud, string name, float x)
		{
			// Skill slots sit at y -260 and z -200.
			GameObject g = Child(hud, name, "SkillIcon", x, -260, -200);
			Add(g, "UIButton");
			return Box(g, 60, 60, 20);
		}
	}
}
