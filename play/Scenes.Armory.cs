/*
 * Builds the ARMORY scene with its prefabs, and the armory sub-screen that COMBINED_ARMORY shows.
 * Objects are made with ArmoryPart, and each script's fields are filled by Set from alternating
 * name and value arguments. Any object whose component is handed to another field has to exist
 * before that Set call. For that reason DragObj is made before the slot frames, and DragObj is
 * only given its chest reference once ChestBox_ButtonEven exists. ArmoryIcons and ArmoryParts also
 * feed into ArmoryPart: one builds the hero icon row, the other builds named placeholder objects
 * for inspector arrays.
 */
using UnityEngine;

public static partial class Scenes
{
	// ARMORY (the older screen) and its prefabs.
	static void Armory()
	{
		// What the armory's scripts set at run time is None in the scenes.
		Host.emptyFields.UnionWith(new[] { "Weapon_Item.targetBag", "Weapon_Item.lastBag", "Weapon_Item.inArmoryObj", "Weapon_Item.inItemFrameObj",
			"Weapon_Item.clone", "Weapon_Item.needrepairClone", "DragObj.dragObj", "DragObj.upItem", "DragObj.upItem_WeaponItem", "Up_Re_ButtonEven.wi",
			"Up_Re_ButtonEven.equipListObj", "ChestBox_ButtonEven.chestBoxObj", "ChestBox_ButtonEven.chestBoxW", "ArmoryFrame.hero", "ArmoryFrame.eds",
			"ArmoryFrame.clone", "ArmoryFrame.obj", "HeroIconArmy.tdm", "HeroIconArmy.hireHeroes_Prefab", "HeroIconArmy.selfPrefab",
			"Armory_PlayerArmory.armory", "Armory_PlayerArmory.itemProperties", "Bag.equip", "Bag.itemProperties", "Item_Properties.clone",
			"Item_Properties.isar", "Armory_Select.bagtouchObj", "Armory_Select.armorytouchObj", "Armory_Select.itemProperties", "Armory_Select.bag",
			"Armory_Select.armory", "Armory_Select.slHero" });
		// An item of the bag: the collider sits just in front of its slot's, so a touch finds the item.
		Prefab("armory/item", g => {
			Add(g, "Weapon_Item");
			// The radius of 45 is half of the item's 90 by 90 box.
			Set(g.GetComponent("Weapon_Item"), "radius", 45f);
			Box(g, 90, 90).GetComponent<BoxCollider>().center = new Vector3(0, 0, -1);
		});
		// An empty object; the point prefab has nothing added to it.
		Prefab("armory/point", g => { });
		Prefab("armory/oldItem", g => { Add(g, "Item_Properties"); Box(g, 80, 80); });
		Prefab("armory/repairIcon", g => {
			Add(g, "ArmoryIconPanel");
			g.AddComponent<BoxCollider>();
			// ArmoryIconPanel gets the availability label's GameObject, not its component.
			Set(g.GetComponent("ArmoryIconPanel"), "availability", Label(g, "availability").gameObject);
		});

		Scene(GotoProxy.ARMORY, () => {
			GameObject root = new GameObject("armory");
			// The bodies and the icons are both made in this order, so an index means the same
			// hero in both arrays.
			string[] types = { "WIZARD", "MARINE", "TRAINER", "PRIEST", "HEALER", "COWBOY" };
			GameObject[] bodies = new GameObject[types.Length];
			// Size 0 means ArmoryPart returns the object without a collider. The bodies are parked
			// at (1000, 1000).
			for (int i = 0; i < types.Length; i++) bodies[i] = ArmoryPart(root, "body" + types[i], 1000, 1000, null, 0);
			GameObject[] icons;
			Component list = ArmoryIcons(root, types, out icons);
			// Four pages of six cells; the page shown sits at x 254.085.
			GameObject[] pages = new GameObject[4], cells = new GameObject[24];
			for (int p = 0; p < 4; p++) {
				// Only page 0 starts at x 254.085; pages 1 to 3 sit at x -1000.
				pages[p] = ArmoryPart(root, "bagPage" + p, p == 0 ? 254.085f : -1000, 0, null, 0);
				for (int i = 0; i < 6; i++)
					cells[p * 6 + i] = ArmoryPart(pages[p], "cell" + (p * 6 + i), -150 + 100 * (i % 3), i < 3 ? 60 : -50, "Bag", 90, "Bag");
			}
			string[] slots = { "oldWeapon", "oldArmor", "oldTrinket" };
			for (int i = 0; i < 3; i++)
				ArmoryPart(root, slots[i], -150, 60 - 110 * i, "Armory", 90, "Armory_PlayerArmory", "armoryType", (ArmoryTypes)(i + 1));
			// Armory_Select is made first because its component is passed to Armory_ButtonEven's
			// armorySL.
			GameObject select = ArmoryPart(root, "Armory_Select", 0, 0, null, 0, "Armory_Select");
			ArmoryPart(root, "Armory_ButtonEven", 0, 0, null, 0, "Armory_ButtonEven", "bagPage", pages, "bag", cells, "weaponObj", Host.Prefab("armory/oldItem"),
				"heroIcon", icons, "heroListPanel", list, "heroBody", bodies, "armorySL", select.GetComponent("Armory_Select"));

			// The repair screen ("bg"), its buttons and labels.
			GameObject[] parts = new GameObject[7];
			string[] names = { "repairAllBtn", "repairBtn", "getCreditsBtn", "backBtn", "armoryNameLable", "armoryDescriptionLable", "moneyLable" };
			for (int i = 0; i < 7; i++) {
				parts[i] = ArmoryPart(root, names[i], 1000, 1000, null, 0);
				if (i < 4) parts[i].AddComponent<UIButton>(); else parts[i].AddComponent<SpriteText>();
			}
			// The parts are matched to fields by index, so the names array must stay in the order
			// of these pairs.
			ArmoryPart(root, "bg", 0, 0, null, 0, "ArmoryRepairManager", "repairAllBtn", parts[0], "repairBtn", parts[1], "getCreditsBtn", parts[2],
				"backBtn", parts[3], "armoryNameLable", parts[4], "armoryDescriptionLable", parts[5], "moneyLable", parts[6], "repairArmoryPrefab", Host.Prefab("armory/repairIcon"));
		});
	}

	// COMBINED_ARMORY: the armory sub-screen ("A").
	static void ArmoryObjects()
	{
		// 600 in front of the camera, where a dragged item goes.
		GameObject root = Child(null, "armoryObjects", null, 0, 0, 600);
		// The manager is given this root as its armoryObjects.
		Obj("CombinedArmoryManager", "CombinedArmoryManager", "armoryObjects", root);
		// These two are tagged only, with no collider and no script.
		ArmoryPart(root, "inArmory", -150, 0, "inArmory", 0);
		ArmoryPart(root, "inItemFrame", 120, 0, "inItemFrame", 0);

		// The hero icons (in ButtonEven's order) on their list panel.
		GameObject[] icons;
		// This row has eight heroes, where ARMORY has six. icons[1] is MARINE, and every slot
		// frame uses it as heroI.
		Component list = ArmoryIcons(root, new[] { "WIZARD", "MARINE", "TRAINER", "PRIEST", "HEALER", "COWBOY", "TANK", "DRUID" }, out icons);

		// The bag's page of six and the hero's four slots.
		GameObject[] bags = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// Bags sit at x 20, 120 and 220 on two rows, y 60 and -50. Each is tagged Bag with a
			// 90 box and has no script.
			bags[i] = ArmoryPart(root, "bag" + i, 20 + 100 * (i % 3), i < 3 ? 60 : -50, "Bag", 90);
			ArmoryPart(bags[i], "bagItem", 0, 0, null, 0, "PackedSprite");
		}
		// ItemList needs the finished bag array, so it is made after the loop.
		GameObject itemList = ArmoryPart(root, "ItemList", 0, 0, null, 0, "ItemList", "itemPrb", Host.Prefab("armory/item"), "bagSlots", bags);
		GameObject drag = ArmoryPart(root, "DragObj", 0, 0, null, 0, "DragObj");
		string[] slots = { "weapon", "armor", "trinket1", "trinket2" };
		Tag[] tags = { Tag.Weapons, Tag.Armors, Tag.Trinkets, Tag.Trinkets };
		GameObject[] frames = new GameObject[4];
		// Slot positions: weapon at (-150, 60), armor at (-150, -50), trinket1 at (-210, -160),
		// trinket2 at (-90, -160). Both trinket slots carry Tag.Trinkets, so isTrinkets1 is what
		// tells them apart. Each frame gets its own new HeroData.
		for (int i = 0; i < 4; i++)
			frames[i] = ArmoryPart(root, slots[i], i < 2 ? -150 : -210 + 120 * (i - 2), i < 2 ? 60 - 110 * i : -160, "Armory", 90, "ArmoryFrame",
				"tags", tags[i], "isTrinkets1", i == 2, "dragScript", drag.GetComponent("DragObj"), "heroI", icons[1],
				"heroData", new HeroData(), "point", Host.Prefab("armory/point"));
		// A single HeroBodys entry ties the four frames to ItemList. The field name armosr is used
		// exactly as it stands.
		Set(itemList.GetComponent("ItemList"), "herobody", new HeroBodys[] { new HeroBodys { weapon = frames[0], armosr = frames[1], trinkets1 = frames[2], trinkets2 = frames[3] } });

		// weaponicon, arrows and hidePlanel are filled with parked placeholder objects.
		GameObject buttons = ArmoryPart(root, "ButtonEven", 0, 0, null, 0, "ButtonEven", "heroIcon", icons, "heroListPanel", list,
			"itemList", itemList.GetComponent("ItemList"), "weaponicon", ArmoryParts(root, "weaponicon", 4), "arrows", ArmoryParts(root, "arrow", 2),
			"hidePlanel", ArmoryParts(root, "hidePlanel", 3), "creditsFront", Host.Prefab("merchant/creditsFront"));
		Obj("buttonScript", "purchaseCredit");
		// Back (on every sub-screen) and the nav bar.
		NavBar(Button(null, "backBtn", buttons.GetComponent("ButtonEven"), "Back", -420, 300, box: 1));
		// The chest comes after ItemList, because it takes ItemList's component.
		GameObject chest = ArmoryPart(root, "ChestBox_ButtonEven", 0, 0, null, 0, "ChestBox_ButtonEven", "itemL", itemList.GetComponent("ItemList"));
		// DragObj was made before the chest, so its ChestBoxButtonEven reference is set here
		// afterwards.
		Set(drag.GetComponent("DragObj"), "ChestBoxButtonEven", chest.GetComponent("ChestBox_ButtonEven"));
		GameObject[] arrows = ArmoryParts(root, "sArrow", 3);
		foreach (GameObject a in arrows) a.AddComponent<PackedSprite>();
		// ConvertAll turns the placeholder objects into the components that s and lvText hold.
		// hideIcon gets an empty array.
		ArmoryPart(root, "Up_Re_ButtonEven", 0, 0, null, 0, "Up_Re_ButtonEven", "dragObj", drag.GetComponent("DragObj"),
			"itemList", itemList.GetComponent("ItemList"), "buttonEven", buttons.GetComponent("ButtonEven"), "heroIco", ArmoryParts(root, "heroIco", 9),
			"s", System.Array.ConvertAll(ArmoryParts(root, "classIcon", 3), g => g.AddComponent<PackedSprite>()), "sObj", ArmoryParts(root, "classSlot", 3),
			"sArrow", arrows, "lvText", System.Array.ConvertAll(ArmoryParts(root, "classLv", 3), g => g.AddComponent<SpriteText>()), "hideIcon", new GameObject[0]);
	}

	// An object at (x, y) on its parent, tagged, with a box collider of that size (none for 0) and a script.
	static GameObject ArmoryPart(GameObject parent, string name, float x, float y, string tag, float size, string script = null, params object[] fields)
	{
		GameObject g = Child(parent, name, null, x, y);
		// When no script is given, c is null and the field setting below is skipped.
		Component c = Add(g, script);
		if (c != null) Set(c, fields);
		// A null tag leaves the object's default tag unchanged.
		if (tag != null) g.tag = tag;
		// Box gives back the object it sized, so callers always receive the GameObject.
		return size > 0 ? Box(g, size, size) : g;
	}

	// The hero icons, in the given order, on their list panel (added after them: it starts the first one).
	static Component ArmoryIcons(GameObject root, string[] types, out GameObject[] icons)
	{
		// The panel gets its HeroListPanel only after the loop, once the icons array it takes is
		// complete.
		GameObject panel = ArmoryPart(root, "heroListPanel", 0, 0, null, 0);
		icons = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++) {
			// Each label is made before its icon so it can be passed as levelLable. It is
			// reparented under that icon right after.
			GameObject label = new GameObject("levelLable");
			label.AddComponent<SpriteText>();
			// Icons step 100 apart from x -350. With eight heroes the last one lands at x 350, y
			// 230, with an 80 box.
			icons[i] = ArmoryPart(panel, "icon" + types[i], -350 + 100 * i, 230, null, 80, "HeroIconArmy", "heroType", types[i], "levelLable", label);
			label.transform.parent = icons[i].transform;
		}
		Component list = Add(panel, "HeroListPanel");
		Set(list, "icons", icons);
		return list;
	}

	// Plain objects for an inspector array: name0, name1...
	static GameObject[] ArmoryParts(GameObject parent, string name, int n)
	{
		GameObject[] parts = new GameObject[n];
		// The placeholders sit at (1000, 1000) with no tag, collider or script.
		for (int i = 0; i < n; i++) parts[i] = ArmoryPart(parent, name + i, 1000, 1000, null, 0);
		return parts;
	}
}
