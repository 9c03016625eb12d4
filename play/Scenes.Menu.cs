using UnityEngine;

public static partial class Scenes
{
	// MAIN_MENU: the team on its stands and its buttons, the options, music and sound, videos, the nav bar.
	static void MenuObjects()
	{
		GameObject msb = Obj("mainScreenButton", "mainScreenButton");
		Component screen = msb.GetComponent("mainScreenButton");
		GameObject mbh = Obj("MainBtnHandler", "MainBtnHandler");
		Set(mbh.GetComponent("MainBtnHandler"), "feedHintSpriteText", MenuAt(mbh, "feedHintSpriteText", 0, 0, "SpriteText"), "feedBG", MenuAt(mbh, "feedBG", 0, 0, "SimpleSprite"),
			"feedCancelBtn", MenuButton(mbh, "feedCancelBtn", -100, -100, null, null), "feedConfirmBtn", MenuButton(mbh, "feedConfirmBtn", 100, -100, null, null),
			"feedCancelText", MenuAt(mbh, "feedCancelText", -100, -100, "SpriteText"), "feedConfirmText", MenuAt(mbh, "feedConfirmText", 100, -100, "SpriteText"));
		GameObject home = Obj("InitHomeScreen", "InitHomeScreen");

		GameObject team = Obj("yourTeam", "yourTeam");
		string[] places = { "first", "second", "third", "fourth" };
		for (int i = 0; i < 4; i++)
			Set(team.GetComponent("yourTeam"), "heroName_" + places[i], MenuAt(team, "heroName_" + places[i], -330 + 160 * i, -200, "SpriteText").gameObject,
				"heroLv_" + places[i], MenuAt(team, "heroLv_" + places[i], -330 + 160 * i, -240, "SpriteText").gameObject);
		Set(team.GetComponent("yourTeam"), "changeTeamBtn", MenuButton(team, "changeTeamBtn", 380, 150, screen, "gotoEditTeam").gameObject,
			"trainSkillsBtn", MenuButton(team, "trainSkillsBtn", 380, 80, screen, "gotoToSkillTreePanel").gameObject,
			"gearBtn", MenuButton(team, "gearBtn", 380, 10, screen, "gotoToArmory").gameObject,
			"merchantBtn", MenuButton(team, "merchantBtn", 380, -60, screen, "gotoToMerchant").gameObject,
			"backBtn", MenuButton(team, "backBtn", -420, 280, screen, "BackToMainBg").gameObject);

		Obj("difficultyBG", "difficultyBG");

		GameObject options = new GameObject("optionsPanel");
		options.transform.position = new Vector3(3000, 0, 0);
		Component methods = Obj("OptionsMethods", "OptionsMethods").GetComponent("OptionsMethods");
		MenuButton(options, "feedbackButton", 0, 100, methods, "mail_feedback");
		MenuButton(options, "bugReportButton", 0, 30, methods, "mail_reportBug");
		MenuButton(options, "surveyButton", 0, -40, methods, "safari_survey");
		MenuButton(options, "rateButton", 0, -110, methods, "safari_rate");
		MenuButton(options, "achievementsButton", 0, -180, screen, "loadDefaultAchievementView");
		MenuButton(options, "closeOptionsButton", 200, 200, screen, "hideOptionsMenu");
		MenuButton(null, "optionsButton", -420, -280, screen, "showOptionsMenu");
		foreach (string toggle in new[] { "musicButton", "soundButton" }) {
			GameObject g = MenuCollider(MenuAt(null, toggle, toggle == "musicButton" ? -340 : -260, -280, "PackedSprite").gameObject, 60, 60);
			Set(Add(g, "MusicBtnHandler"), "isBg", toggle == "musicButton");
		}
		Obj("MusicHandler", "MusicHandler");

		GameObject video = new GameObject("videoPlane");
		video.transform.position = new Vector3(4000, 0, 0);
		string[] heroes = { "healer", "druid", "tank", "trainer", "cowboy", "marine", "wizard", "priest", "introVid" };
		for (int i = 0; i < heroes.Length; i++) {
			string get = heroes[i] == "introVid" ? "getIntroVideo" : "get" + char.ToUpper(heroes[i][0]) + heroes[i].Substring(1) + "Video";
			Set(screen, heroes[i] + "Button", MenuButton(video, heroes[i] + "Button", -320 + 160 * (i % 5), 100 - 160 * (i / 5), screen, get).gameObject);
		}
		MenuButton(video, "closeVideoButton", 420, 280, screen, "closeVideo");
		MenuButton(null, "videoButton", -180, -280, screen, "goToVideo");
		GameObject main = new GameObject("mainBg");
		MenuButton(main, "teamButton", -40, -280, screen, "goToTeam");
		MenuButton(main, "mapButton", 80, -280, screen, "gotoToMap");
		MenuButton(main, "friendsButton", 200, -280, screen, "gotoToFriendList");
		MenuButton(main, "raidsButton", 320, -280, screen, "gotoRaids");

		GameObject fbLogin = new GameObject("fbLoginPanel");
		fbLogin.transform.position = new Vector3(1300, 0, 0);
		Set(screen, "mainBg", main, "teamBg", team, "homeScreen", home.GetComponent("InitHomeScreen"), "optionsPanel", options, "videoPlane", video, "fbLoginPanel", fbLogin,
			"refuseFBButton", MenuButton(fbLogin, "refuseFBButton", 0, -100, null, null));

		GameObject staging = Obj("StagingSwitch", "StagingSwitch");
		Set(staging.GetComponent("StagingSwitch"), "colliderA", MenuCollider(MenuAt(staging, "colliderA", 450, -290, null).gameObject, 60, 60),
			"colliderB", MenuCollider(MenuAt(staging, "colliderB", 450, 290, null).gameObject, 60, 60),
			"restartString", MenuAt(staging, "restartString", 0, 250, "SpriteText"));

		GameObject nav = Obj("NavMenu", "NavMenu");
		nav.transform.position = new Vector3(0, 600, 0);
		GameObject bar = MenuAt(nav, "navButtons", 0, 0, null).gameObject;
		string[] navs = { "Home", "Fight", "Equip", "Store", "Raid" };
		string[] goes = { "navToHome", "navToFight", "navToTeam", "navToStore", "navToRaid" };
		Component navMenu = nav.GetComponent("NavMenu");
		for (int i = 0; i < navs.Length; i++) MenuButton(bar, navs[i], -300 + 150 * i, 0, navMenu, goes[i]);
		Set(navMenu, "navButtons", bar, "navArrow", MenuAt(nav, "navArrow", 0, -320, null).gameObject, "switchButton", MenuButton(nav, "switchButton", 0, -320, navMenu, null));

		Obj("TutorPanel", "TutorPanel");
		Obj("socialTest", "socialTest");
		GameObject back = Obj("BackButtonListener", "BackButtonListener");
		Set(back.GetComponent("BackButtonListener"), "virtualBackButton", GameObject.Find("backBtn").GetComponent("UIButton"));
	}

	// An object under parent (or at the top) at (x, y) from it, with the script if it is in the build.
	static Component MenuAt(GameObject parent, string name, float x, float y, string script)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return script == null ? g.transform : Add(g, script);
	}

	static GameObject MenuCollider(GameObject g, float w, float h)
	{
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
		return g;
	}

	// A button 120 x 50 whose tap calls method on target (set later in code when null).
	static UIButton MenuButton(GameObject parent, string name, float x, float y, Component target, string method)
	{
		UIButton b = (UIButton)MenuAt(parent, name, x, y, "UIButton");
		MenuCollider(b.gameObject, 120, 50);
		b.scriptWithMethodToInvoke = target as MonoBehaviour;
		b.methodToInvoke = target == null ? "" : method ?? "";
		return b;
	}
}
