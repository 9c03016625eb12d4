using UnityEngine;

public static partial class Scenes
{
	// MAIN_MENU.
	static void MenuObjects()
	{
		Obj("mainScreenButton", "mainScreenButton");
		Obj("MainBtnHandler", "MainBtnHandler");
		Obj("InitHomeScreen", "InitHomeScreen");
		YourTeam();
		Obj("difficultyBG", "difficultyBG");
		Obj("OptionsMethods", "OptionsMethods");
		Obj("MusicBtnHandler", "MusicBtnHandler");
		Obj("MusicHandler", "MusicHandler");
		Obj("StagingSwitch", "StagingSwitch");
		Obj("NavMenu", "NavMenu");
		Obj("TutorPanel", "TutorPanel");
		Obj("BackButtonListener", "BackButtonListener");
	}
}
