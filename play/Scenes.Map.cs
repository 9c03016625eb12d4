using UnityEngine;

public static partial class Scenes
{
	// MAP: four planets (buttonA..D), the level panel beside a zoomed planet (level1..level13, slot 7 is the arena),
	// the difficulty buttons, the fuel dialog (fuel*) and the planet alert prefab.
	static void Map()
	{
		Scene(GotoProxy.MAP, () => {
			GameObject cam = GameObject.Find("Main Camera");
			cam.transform.position = new Vector3(0, 0, 920);
			GameObject panel = MapChild(cam, "selectLvPanel", null, new Vector3(0, 0, 100));
			object[] levels = new object[26];
			for (int n = 1; n <= 13; n++) {
				int slot = n <= 7 ? n - 1 : n == 13 ? 7 : n;
				GameObject lv = MapChild(panel, "level" + (slot + 1), "PackedSprite", new Vector3(-240 + slot % 7 * 80, slot < 7 ? 60 : -40, 0));
				lv.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
				Set(Add(lv, "CheckpointControl"), "type", slot);
				levels[2 * n - 2] = "planet" + n;
				levels[2 * n - 1] = lv;
			}
			Obj("MapMgr", "MapMgr", levels);

			GameObject diff = Obj("difficultyButtonMethods", "difficultyButtonMethods");
			Component dm = diff.GetComponent("difficultyButtonMethods");
			GameObject button = Obj("difficultyButton", "UIButton", "scriptWithMethodToInvoke", dm, "methodToInvoke", "showDifficultySelections");
			GameObject[] picks = new GameObject[3];
			for (int i = 0; i < 3; i++)
				picks[i] = Obj(difficultyButtonMethods.DIFFICULTY_NAMES[i], "UIButton", "scriptWithMethodToInvoke", dm, "methodToInvoke", "select" + difficultyButtonMethods.DIFFICULTY_NAMES[i]);
			Set(dm, "difficultyButton", button, "currentDifficultyText", Add(MapChild(button, "currentDifficulty", null, Vector3.zero), "SpriteText"), "difficultySelections", picks);

			GameObject ship = Obj("BattleShipBtnScript", "BattleShipBtnScript");
			Component bs = ship.GetComponent("BattleShipBtnScript");
			GameObject bottom = Obj("buttonPanle", null);
			Set(bs, "mainCamera", cam, "difficultyButtonManager", dm, "selectLvPanel", panel,
				"buttonA", MapPlanet("buttonA", GData.FIRE, bs, new Vector3(-300, -100, 1400)),
				"buttonB", MapPlanet("buttonB", GData.ASTEROID, bs, new Vector3(300, 150, 1600)),
				"buttonC", MapPlanet("buttonC", GData.TECH, bs, new Vector3(350, -150, 1500)),
				"buttonD", MapPlanet("buttonD", GData.ICE, bs, new Vector3(-250, 150, 1500)),
				"myTeamObj", MapButton(bottom, "myTeamObj", bs, "myTeam"), "friendObj", MapButton(bottom, "friendObj", bs, "friends"));

			GameObject fuel = MapChild(cam, "Energy", "Energy", new Vector3(0, 0, -600));
			Set(fuel.GetComponent("Energy"), "okBtn", MapButton(fuel, "fuelOk", null, null), "closeBtn", MapButton(fuel, "fuelClose", null, null),
				"buyFuel", MapButton(fuel, "fuelBuy", null, null), "raid", MapButton(fuel, "fuelRaid", null, null), "cancel", MapButton(fuel, "fuelCancel", null, null));
			Obj("EnergyData", "EnergyData");

			GameObject nav = MapChild(cam, "NavMenu", "NavMenu", new Vector3(0, 100, 400)), navButtons = MapChild(nav, "navButtons", null, Vector3.zero);
			Component navMenu = nav.GetComponent("NavMenu");
			string[] navs = { "Home", "Fight", "Equip", "Store", "Raid" };
			for (int i = 0; i < navs.Length; i++)
				MapButton(navButtons, navs[i], navMenu, i == 2 ? "navToTeam" : "navTo" + navs[i]).transform.localPosition = new Vector3(-300 + 150 * i, 300, 0);
			Set(navMenu, "navButtons", navButtons, "switchButton", MapButton(nav, "switchButton", navMenu, "showNavButtons").GetComponent("UIButton"));
			GameObject back = MapButton(cam, "backBtn", bs, "gotoToMainMenu");
			back.transform.localPosition = new Vector3(-300, 200, 400);
			Set(Obj("BackButtonListener", "BackButtonListener").GetComponent("BackButtonListener"), "virtualBackButton", back.GetComponent("UIButton"));
			Obj("SL", "SL");
			Obj("tempSL", "tempSL");
		});
		Prefab("widgets/PlaneView", g => Add(g, "PlaneView"));
	}

	static GameObject MapChild(GameObject parent, string name, string script, Vector3 at)
	{
		GameObject g = new GameObject(name);
		Add(g, script);
		g.transform.parent = parent.transform;
		g.transform.localPosition = at;
		return g;
	}

	static GameObject MapButton(GameObject parent, string name, Component script, string method)
	{
		GameObject g = MapChild(parent, name, "UIButton", Vector3.zero);
		if (script != null) Set(g.GetComponent("UIButton"), "scriptWithMethodToInvoke", script, "methodToInvoke", method);
		g.AddComponent<BoxCollider>().size = new Vector3(120, 50, 1);
		MapChild(g, name + "Label", null, Vector3.zero);
		return g;
	}

	static GameObject MapPlanet(string name, string type, Component ship, Vector3 at)
	{
		GameObject g = Obj(name, "UIButton", "scriptWithMethodToInvoke", ship, "methodToInvoke", name + "Pressed");
		Set(Add(g, "PlanetIcon"), "type", type);
		g.transform.position = at;
		return g;
	}
}
