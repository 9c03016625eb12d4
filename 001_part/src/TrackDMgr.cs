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

	private void track(string eventName, Hashtable param) {
		param["session"] = session;
		param["plat"] = plat;
		Debug.Log("track " + eventName + " " + MiniJSON.jsonEncode(param));
	}

	public void install() {
		Hashtable p = new Hashtable();
		p["device"] = SystemInfo.deviceUniqueIdentifier;
		track("install", p);
	}

	public void guestConvert() {
		Hashtable p = new Hashtable();
		p["id"] = PlayerPrefs.GetInt("gameID");
		track("guestConvert", p);
	}

	public void userCapability() {
		Hashtable p = new Hashtable();
		p["width"] = Screen.currentResolution.width;
		p["height"] = Screen.currentResolution.height;
		track("userCapability", p);
	}

	public void fueStep(int step, string description, bool isLast = false) {
		Hashtable p = new Hashtable();
		p["step"] = step;
		p["description"] = description;
		p["isLast"] = isLast;
		track("fueStep", p);
	}

	public void itemPurchase(string item, bool isSale, int currency, int price, int listPrice) {
		Hashtable p = new Hashtable();
		p["item"] = item;
		p["isSale"] = isSale;
		p["currency"] = currency;
		p["price"] = price;
		p["listPrice"] = listPrice;
		track("itemPurchase", p);
	}

	public void declinePurchase(string item) {
		Hashtable p = new Hashtable();
		p["item"] = item;
		track("declinePurchase", p);
	}

	public void skillTraining(string heroType, string skill, bool fast) {
		Hashtable p = new Hashtable();
		p["hero"] = heroType;
		p["skill"] = skill;
		p["fast"] = fast;
		track("skillTraining", p);
	}

	public void upgrades(string item, string level) {
		Hashtable p = new Hashtable();
		p["item"] = item;
		p["level"] = level;
		track("upgrades", p);
	}

	public void levelComplete(int progress, int level, int heroesLeft, bool win, int coins, int exp, int relives, int clearCDs, int fails, ArrayList skills, int quit) {
		Hashtable p = new Hashtable();
		p["progress"] = progress;
		p["level"] = level;
		p["heroesLeft"] = heroesLeft;
		p["win"] = win;
		p["coins"] = coins;
		p["exp"] = exp;
		p["relives"] = relives;
		p["clearCDs"] = clearCDs;
		p["fails"] = fails;
		p["skills"] = skills;
		p["heroes"] = levelUsedHeroes;
		p["quit"] = quit;
		track("levelComplete", p);
	}

	public void socialRaidInvite(string raidID, string friends, int timeLimit, string path) {
		Hashtable p = new Hashtable();
		p["raid"] = raidID;
		p["friends"] = friends;
		p["timeLimit"] = timeLimit;
		p["path"] = path;
		track("socialRaidInvite", p);
	}

	public void socialRaidAccepted(string raidID, string fbID) {
		Hashtable p = new Hashtable();
		p["raid"] = raidID;
		p["fbID"] = fbID;
		track("socialRaidAccepted", p);
	}
}
