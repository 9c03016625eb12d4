/*
 * Builds the MAP scene, and registers the PlaneView prefab. The camera moves to z 920 and carries
 * the level panel, the fuel dialog, the nav menu and the back button. Thirteen level objects are
 * handed to MapMgr as planet1 to planet13. Planets and the bottom buttons are wired to
 * BattleShipBtnScript, and the difficulty buttons to difficultyButtonMethods. MapButton adds a
 * label child to each button it makes, and MapPlanet ties each planet to its own Pressed method.
 */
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
			GameObject panel = Child(cam, "selectLvPanel", null, 0, 0, 100);
			// 26 slots hold 13 pairs of a field name and a level object.
			object[] levels = new object[26];
			for (int n = 1; n <= 13; n++) {
				// Levels 1 to 7 take slots 0 to 6, levels 8 to 12 take slots 8 to 12, and level 13
				// takes slot 7. For example, level 13 becomes the object "level8" at x -240, y
				// -40, and level 8 becomes "level9" at x -160.
				int slot = n <= 7 ? n - 1 : n == 13 ? 7 : n;
				GameObject lv = Box(Child(panel, "level" + (slot + 1), "PackedSprite", -240 + slot % 7 * 80, slot < 7 ? 60 : -40), 60, 60);
				Set(Add(lv, "CheckpointControl"), "type", slot);
				levels[2 * n - 2] = "planet" + n;
				levels[2 * n - 1] = lv;
			}
			// The pairs are passed straight through as MapMgr's fields.
			Obj("MapMgr", "MapMgr", levels);

			GameObject diff = Obj("difficultyButtonMethods", "difficultyButtonMethods");
			Component dm = diff.GetComponent("difficultyButtonMethods");
			GameObject button = Button(null, "difficultyButton", dm, "showDifficultySelections").gameObject;
			GameObject[] picks = new GameObject[3];
			for (int i = 0; i < 3; i++)
				picks[i] = Button(null, difficultyButtonMethods.DIFFICULTY_NAMES[i], dm, "select" + difficultyButtonMethods.DIFFICULTY_NAMES[i]).gameObject;
			Set(dm, "difficultyButton", button, "currentDifficultyText", Label(button, "currentDifficulty"), "difficultySelections", picks);

			GameObject ship = Obj("BattleShipBtnScript", "BattleShipBtnScript");
			Component bs = ship.GetComponent("BattleShipBtnScript");
			GameObject bottom = Obj("buttonPanle", null);
			// Each planet sits at its own depth, between z 1400 and 1600.
			Set(bs, "mainCamera", cam, "difficultyButtonManager", dm, "selectLvPanel", panel,
				"buttonA", MapPlanet("buttonA", GData.FIRE, bs, new Vector3(-300, -100, 1400)),
				"buttonB", MapPlanet("buttonB", GData.ASTEROID, bs, new Vector3(300, 150, 1600)),
				"buttonC", MapPlanet("buttonC", GData.TECH, bs, new Vector3(350, -150, 1500)),
				"buttonD", MapPlanet("buttonD", GData.ICE, bs, new Vector3(-250, 150, 1500)),
				"myTeamObj", MapButton(bottom, "myTeamObj", bs, "myTeam"), "friendObj", MapButton(bottom, "friendObj", bs, "friends"));

			// The fuel dialog sits at z -600 in front of the camera.
			GameObject fuel = Child(cam, "Energy", "Energy", 0, 0, -600);
			Set(fuel.GetComponent("Energy"), "okBtn", MapButton(fuel, "fuelOk", null, null), "closeBtn", MapButton(fuel, "fuelClose", null, null),
				"buyFuel", MapButton(fuel, "fuelBuy", null, null), "raid", MapButton(fuel, "fuelRaid", null, null), "cancel", MapButton(fuel, "fuelCancel", null, null));
			Obj("EnergyData", "EnergyData");

			GameObject nav = Child(cam, "NavMenu", "NavMenu", 0, 100, 400), navButtons = Child(nav, "navButtons", null);
			Component navMenu = nav.GetComponent("NavMenu");
			string[] navs = { "Home", "Fight", "Equip", "Store", "Raid" };
			for (int i = 0; i < navs.Length; i++)
				MapButton(navButtons, navs[i], navMenu, i == 2 ? "navToTeam" : "navTo" + navs[i]).transform.localPosition = new Vector3(-300 + 150 * i, 300, 0);
			Set(navMenu, "navButtons", navButtons, "switchButton", MapButton(nav, "switchButton", navMenu, "showNavButtons").GetComponent("UIButton"));
			GameObject back = MapButton(cam, "backBtn", bs, "gotoToMainMenu");
			back.transform.localPosition = new Vector3(-300, 200, 400);
			// The back key's listener presses this back button.
			Set(Obj("BackButtonListener", "BackButtonListener").GetComponent("BackButtonListener"), "virtualBackButton", back.GetComponent("UIButton"));
			Obj("SL", "SL");
			Obj("tempSL", "tempSL");
		});
		Prefab("widgets/PlaneView", g => Add(g, "PlaneView"));
	}

	// A button with a collider and a label child.
	static GameObject MapButton(GameObject parent, string name, Component script, string method)
	{
		// box: 1 gives each map button a collider.
		GameObject g = Button(parent, name, script, method, box: 1).gameObject;
		Child(g, name + "Label", null);
		return g;
	}

	static GameObject MapPlanet(string name, string type, Component ship, Vector3 at)
	{
		// The planet's method is its name plus "Pressed", so buttonA calls buttonAPressed.
		GameObject g = Button(null, name, ship, name + "Pressed", at.x, at.y, at.z).gameObject;
		Set(Add(g, "PlanetIcon"), "type", type);
		return g;
	}
}
