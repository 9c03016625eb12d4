/*
 * Builds MAIN_MENU around mainScreenButton, which both handles the screen's buttons and is given
 * the panels and video buttons. It covers the team stand, the options panel at x 3000, the video
 * panel at x 4000 and the Facebook login panel at x 1300. It also adds the feed prompt, the music
 * and sound toggles, StagingSwitch and the tutor panel. NavBar comes last; it builds the shared
 * nav menu and a BackButtonListener for whichever back button it is given.
 */
using UnityEngine;

public static partial class Scenes
{
	// MAIN_MENU: the team on its stands and its buttons, the options, music and sound, videos, the nav bar.
	static void MenuObjects()
	{
		GameObject msb = Obj("mainScreenButton", "mainScreenButton");
		Component screen = msb.GetComponent("mainScreenButton");
		GameObject mbh = Obj("MainBtnHandler", "MainBtnHandler");
		Set(mbh.GetComponent("MainBtnHandler"), "feedHintSpriteText", Label(mbh, "feedHintSpriteText"), "feedBG", Child(mbh, "feedBG", "SimpleSprite").GetComponent("SimpleSprite"),
			"feedCancelBtn", Button(mbh, "feedCancelBtn", null, null, -100, -100, box: 1), "feedConfirmBtn", Button(mbh, "feedConfirmBtn", null, null, 100, -100, box: 1),
			"feedCancelText", Label(mbh, "feedCancelText", -100, -100), "feedConfirmText", Label(mbh, "feedConfirmText", 100, -100));
		GameObject home = Obj("InitHomeScreen", "InitHomeScreen");

		GameObject team = Obj("yourTeam", "yourTeam");
		string[] places = { "first", "second", "third", "fourth" };
		// The stands step 160 from x -330. Names sit at y -200 and levels at y -240.
		for (int i = 0; i < 4; i++)
			Set(team.GetComponent("yourTeam"), "heroName_" + places[i], Label(team, "heroName_" + places[i], -330 + 160 * i, -200).gameObject,
				"heroLv_" + places[i], Label(team, "heroLv_" + places[i], -330 + 160 * i, -240).gameObject);
		// The team buttons stack at x 380, 70 apart from y 150 down to -60.
		Set(team.GetComponent("yourTeam"), "changeTeamBtn", Button(team, "changeTeamBtn", screen, "gotoEditTeam", 380, 150, box: 1).gameObject,
			"trainSkillsBtn", Button(team, "trainSkillsBtn", screen, "gotoToSkillTreePanel", 380, 80, box: 1).gameObject,
			"gearBtn", Button(team, "gearBtn", screen, "gotoToArmory", 380, 10, box: 1).gameObject,
			"merchantBtn", Button(team, "merchantBtn", screen, "gotoToMerchant", 380, -60, box: 1).gameObject,
			"backBtn", Button(team, "backBtn", screen, "BackToMainBg", -420, 280, box: 1).gameObject);

		Obj("difficultyBG", "difficultyBG");

		GameObject options = Child(null, "optionsPanel", null, 3000);
		Component methods = Obj("OptionsMethods", "OptionsMethods").GetComponent("OptionsMethods");
		Button(options, "feedbackButton", methods, "mail_feedback", 0, 100, box: 1);
		Button(options, "bugReportButton", methods, "mail_reportBug", 0, 30, box: 1);
		Button(options, "surveyButton", methods, "safari_survey", 0, -40, box: 1);
		Button(options, "rateButton", methods, "safari_rate", 0, -110, box: 1);
		Button(options, "achievementsButton", screen, "loadDefaultAchievementView", 0, -180, box: 1);
		Button(options, "closeOptionsButton", screen, "hideOptionsMenu", 200, 200, box: 1);
		Button(null, "optionsButton", screen, "showOptionsMenu", -420, -280, box: 1);
		foreach (string toggle in new[] { "musicButton", "soundButton" }) {
			// Music sits at x -340 and sound at x -260. isBg is true only for music.
			GameObject g = Box(Child(null, toggle, "PackedSprite", toggle == "musicButton" ? -340 : -260, -280), 60, 60);
			Set(Add(g, "MusicBtnHandler"), "isBg", toggle == "musicButton");
		}
		Obj("MusicHandler", "MusicHandler");

		GameObject video = Child(null, "videoPlane", null, 4000);
		string[] heroes = { "healer", "druid", "tank", "trainer", "cowboy", "marine", "wizard", "priest", "introVid" };
		for (int i = 0; i < heroes.Length; i++) {
			// The method name is built from the hero name: "healer" gives getHealerVideo, and
			// introVid gives getIntroVideo.
			string get = heroes[i] == "introVid" ? "getIntroVideo" : "get" + char.ToUpper(heroes[i][0]) + heroes[i].Substring(1) + "Video";
			// Five to a row: i % 5 picks the column and i / 5 the row. For example, introVid (i =
			// 8) lands at x 160, y -60. The field is the name plus "Button".
			Set(screen, heroes[i] + "Button", Button(video, heroes[i] + "Button", screen, get, -320 + 160 * (i % 5), 100 - 160 * (i / 5), box: 1).gameObject);
		}
		Button(video, "closeVideoButton", screen, "closeVideo", 420, 280, box: 1);
		Button(null, "videoButton", screen, "goToVideo", -180, -280, box: 1);
		GameObject main = new GameObject("mainBg");
		Button(main, "teamButton", screen, "goToTeam", -40, -280, box: 1);
		Button(main, "mapButton", screen, "gotoToMap", 80, -280, box: 1);
		Button(main, "friendsButton", screen, "gotoToFriendList", 200, -280, box: 1);
		Button(main, "raidsButton", screen, "gotoRaids", 320, -280, box: 1);

		GameObject fbLogin = Child(null, "fbLoginPanel", null, 1300);
		// mainScreenButton receives the panels only after all of them exist.
		Set(screen, "mainBg", main, "teamBg", team, "homeScreen", home.GetComponent("InitHomeScreen"), "optionsPanel", options, "videoPlane", video, "fbLoginPanel", fbLogin,
			"refuseFBButton", Button(fbLogin, "refuseFBButton", null, null, 0, -100, box: 1));

		GameObject staging = Obj("StagingSwitch", "StagingSwitch");
		// StagingSwitch's two colliders sit at the right edge, at y -290 and y 290.
		Set(staging.GetComponent("StagingSwitch"), "colliderA", Box(Child(staging, "colliderA", null, 450, -290), 60, 60),
			"colliderB", Box(Child(staging, "colliderB", null, 450, 290), 60, 60),
			"restartString", Label(staging, "restartString", 0, 250));

		GameObject tutor = Obj("TutorPanel", "TutorPanel");
		Component tutorPanel = tutor.GetComponent("TutorPanel");
		Set(tutorPanel, "singleTutorText", Label(tutor, "singleTutorText"), "multiTutorText", Label(tutor, "multiTutorText"), "multiTutorName", Label(tutor, "multiTutorName"),
			"accept", Button(tutor, "accept", tutorPanel, "acceptRequest").gameObject, "decline", Button(tutor, "decline", tutorPanel, "declineRequest").gameObject,
			"ok", Button(tutor, "ok", tutorPanel, "ackTutorGet").gameObject);
		Obj("socialTest", "socialTest");
		// This looks up the backBtn made under yourTeam above.
		NavBar(GameObject.Find("backBtn").GetComponent("UIButton"));
	}

	// The nav bar (MAIN_MENU, COMBINED_ARMORY, MERCHANT, FRIEND_LIST) and the back key's listener, which presses back.
	static void NavBar(Component back)
	{
		// The nav menu sits at y 600.
		GameObject nav = Child(null, "NavMenu", "NavMenu", 0, 600);
		GameObject bar = Child(nav, "navButtons", null);
		string[] navs = { "Home", "Fight", "Equip", "Store", "Raid" };
		// Equip's entry calls navToTeam.
		string[] goes = { "navToHome", "navToFight", "navToTeam", "navToStore", "navToRaid" };
		Component navMenu = nav.GetComponent("NavMenu");
		for (int i = 0; i < navs.Length; i++) Button(bar, navs[i], navMenu, goes[i], -300 + 150 * i, 0, box: 1);
		// The switch button is given no method. It and navArrow sit at y -320.
		Set(navMenu, "navButtons", bar, "navArrow", Child(nav, "navArrow", null, 0, -320), "switchButton", Button(nav, "switchButton", navMenu, null, 0, -320, box: 1));
		// Each call adds its own BackButtonListener, tied to the back button passed in.
		Set(Obj("BackButtonListener", "BackButtonListener").GetComponent("BackButtonListener"), "virtualBackButton", back);
	}
}
