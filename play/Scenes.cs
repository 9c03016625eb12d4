using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host's scene and prefab table: for each scene and prefab, its objects and the scripts on them, with the
// inspector values a job needs (the engine stand-in gives every other Unity-object field a blank placeholder).
// Scripts are named as strings, so a row stays while its script is not in the build yet.
public static partial class Scenes
{
	public const string FIRST = "opening";

	public static void Register()
	{
		Scene(FIRST, () => Obj("OpeningAnima", "OpeningAnima"));
		Scene("initStaticData", () => Obj("InitStaticData", "InitStaticData", "trackPrb", Host.Prefab("TrackDMgr")));
		Scene(GotoProxy.LOADING_ASSETS, () => {
			Obj("InitGameData", "InitGameData", "gameDataXml", Text("gameData.xml"), "heroSkillList", Text("heroSkill.xml"),
				"eftData", Text("effects.xml"), "planetAInfo", Text("levelconfig.json"), "dialogue", Text("dialogue.txt"),
				"newsXml", Text("news.xml"), "gameConfig", Text("gameConfig.xml"), "cacheMgrPrb", Host.Prefab("CacheMgr"));
			GameObject g = GameObject.Find("InitGameData");
			TextAsset anim = Text("heroAnim.xml");
			foreach (string hero in new[] { "Tank", "Priest", "Marine", "Druida", "Druidb", "Cowboy", "Wizard", "Healer", "Trainer" })
				Set(g.GetComponent("InitGameData"), "XML" + hero + "Act", anim, "XML" + hero + "Bone", anim);
			Obj("loading", "loading");
		});
		Scene(GotoProxy.MAIN_MENU, () => { MenuObjects(); MerchantInMenu(); FriendsInMenu(); });
		Scene(GotoProxy.COMBINED_ARMORY, () => { ArmoryObjects(); HeroesObjects(); });
		Battle();
		Tutorial();
		Map();
		Armory();
		Heroes();
		Merchant();
		Friends();

		Prefab("TrackDMgr", g => Add(g, "TrackDMgr"));
		Prefab("CacheMgr", g => Add(g, "CacheMgr"));
		Prefab("widgets/AlertView", g => Add(g, "AlertView"));
	}

	// Every scene holds the main camera and a loading icon (found by name by several screens).
	static void Scene(string name, Action build)
	{
		Host.RegisterScene(name, () => {
			Obj("Main Camera", "Camera").tag = "MainCamera";
			Obj("loadingBg", null);
			build();
		});
	}

	static void Prefab(string name, Action<GameObject> build) { Host.RegisterPrefab(name, build); }

	static GameObject Obj(string name, string script, params object[] fields)
	{
		GameObject g = new GameObject(name);
		Component c = Add(g, script);
		if (c != null) Set(c, fields);
		return g;
	}

	static Component Add(GameObject g, string script)
	{
		Type t = script == null ? null : AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Game" || a.GetName().Name == "Stubs")
			.Select(a => a.GetType(script) ?? a.GetType("UnityEngine." + script)).FirstOrDefault(x => x != null);
		return t == null ? null : g.AddComponent(t);
	}

	static void Set(Component c, params object[] fields)
	{
		for (int i = 0; i + 1 < fields.Length; i += 2)
			c.GetType().GetField((string)fields[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, fields[i + 1]);
	}

	// An object named name under parent (at the top for null) at (x, y, z) from it, with the script if it is in the build.
	static GameObject Child(GameObject parent, string name, string script, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = Obj(name, script);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// A box collider w x h x depth on g, centred on it.
	static GameObject Box(GameObject g, float w, float h, float depth = 1)
	{
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, depth);
		return g;
	}

	// A button whose tap calls method on target; box > 0 gives it a 120 x 50 collider that deep.
	static UIButton Button(GameObject parent, string name, Component target, string method, float x = 0, float y = 0, float z = 0, float box = 0)
	{
		UIButton b = Child(parent, name, "UIButton", x, y, z).GetComponent<UIButton>();
		Set(b, "scriptWithMethodToInvoke", target, "methodToInvoke", method ?? "");
		if (box > 0) Box(b.gameObject, 120, 50, box);
		return b;
	}

	// A text label under parent at (x, y).
	static SpriteText Label(GameObject parent, string name, float x = 0, float y = 0)
	{
		return Child(parent, name, "SpriteText", x, y).GetComponent<SpriteText>();
	}

	static TextAsset Text(string file) { return new TextAsset(File.ReadAllText(Path.Combine(Start.dataDir, file))); }
}
