using UnityEngine;
using System.Collections;

/// <summary>
/// Tracking: each event is written as one log line, "track EVENT {json}", with session and platform.
/// </summary>
[System.Serializable]
public class TrackDMgr : MonoBehaviour
{
	[System.NonSerialized]
	public static TrackDMgr instance;
	[System.NonSerialized]
	public static string session = string.Empty;
	[System.NonSerialized]
	public static string plat = string.Empty;
	/// <summary>
	/// The heroes of the current level, filled when the battle starts.
	/// </summary>
	[System.NonSerialized]
	public static ArrayList levelUsedHeroes = new ArrayList();

	public void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// The version of the data files the game asks the server for.
	/// </summary>
	public static string getXMLVersion() {
		return "1.0";
	}

	// Writes the event with its name/value pairs, the session and the platform.
	private void track(string eventName, params object[] pairs) {
		Hashtable param = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			param[pairs[i]] = pairs[i + 1];
		param["session"] = session;
		param["plat"] = plat;
		Debug.Log("track " + eventName + " " + MiniJSON.jsonEncode(param));
	}

	public void install() {
		track("install", "device", SystemInfo.deviceUniqueIdentifier);
	}

	public void guestConvert() {
		track("guestConvert", "id", PlayerPrefs.GetInt("gameID"));
	}

	public void userCapability() {
		track("userCapability", "width", Screen.currentResolution.width, "height", Screen.currentResolution.height);
	}

	public void fueStep(int step, string description, bool isLast = false) {
		track("fueStep", "step", step, "description", description, "isLast", isLast);
	}

	public void itemPurchase(string item, bool isSale, int currency, int listPrice, int price) {
		track("itemPurchase", "item", item, "isSale", isSale, "currency", currency, "price", price, "listPrice", listPrice);
	}

	public void declinePurchase(string item) {
		track("declinePurchase", "item", item);
	}

	public void skillTraining(string heroType, string skill, bool fast) {
		track("skillTraining", "hero", heroType, "skill", skill, "fast", fast);
	}

	public void upgrades(string item, string level) {
		track("upgrades", "item", item, "level", level);
	}

	public void levelComplete(int progress, int level, int heroesLeft, bool win, int coins, int exp, int relives, int clearCDs, int fails, ArrayList skills, int quit) {
		track("levelComplete", "progress", progress, "level", level, "heroesLeft", heroesLeft, "win", win, "coins", coins, "exp", exp, "relives", relives, "clearCDs", clearCDs, "fails", fails, "skills", skills, "heroes", levelUsedHeroes, "quit", quit);
	}

	public void socialRaidInvite(string raidID, string friends, int timeLimit, string path) {
		track("socialRaidInvite", "raid", raidID, "friends", friends, "timeLimit", timeLimit, "path", path);
	}

	public void socialRaidAccepted(string raidID, string fbID) {
		track("socialRaidAccepted", "raid", raidID, "fbID", fbID);
	}
}
