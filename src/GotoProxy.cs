using UnityEngine;

/// <summary>
/// Scene changes go through here so the name of the scene being shown is known.
/// </summary>
public class GotoProxy
{
	public static string ARMORY = "armory";
	public static string BATTLESCENE = "battleScene";
	public static string COMBINED_ARMORY = "combinedArmory";
	public static string EDIT_TEAM = "editTeam";
	public static string EQUIP = "equip";
	public static string FRIEND_LIST = "friendList";
	public static string LOADING_ASSETS = "loadingAssets";
	public static string MAIN_MENU = "mainMenu";
	public static string MAP = "map";
	public static string MERCHANT = "merchant";
	public static string TUTORIAL = "tutorial";

	private static string sceneName = string.Empty;

	public static void gotoScene(string name) {
		sceneName = name;
		Application.LoadLevel(name);
	}

	/// <summary>
	/// Same as gotoScene; the fade is art and has no effect on what is loaded.
	/// </summary>
	public static void fadeInScene(string name) {
		gotoScene(name);
	}

	public static string getSceneName() {
		return sceneName;
	}

	public static void setSceneName(string name) {
		sceneName = name;
	}
}
