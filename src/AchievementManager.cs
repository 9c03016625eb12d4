using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

/// <summary>
/// Achievement counts, kept in the save under "achievements"; progress goes to Social in percent.
/// A counted achievement's goal is the number in its id ("OPEN_20_BOXES": 20).
/// </summary>
public class AchievementManager
{
	private static Hashtable counts;

	public static void initLocalAchievements() {
		counts = MiniJSON.jsonDecode(SaveGameManager.instance().GetString("achievements")) as Hashtable;
		if (counts == null) counts = new Hashtable();
	}

	private static int getCount(string id) {
		if (counts == null) initLocalAchievements();
		return counts[id] is int ? (int)counts[id] : 0;
	}

	private static void setCount(string id, int count) {
		if (counts == null) initLocalAchievements();
		counts[id] = count;
		SaveGameManager.instance().SetString("achievements", MiniJSON.jsonEncode(counts));
	}

	private static void report(string id, double progress) {
		Social.ReportProgress(id, progress > 100 ? 100 : progress, delegate(bool success) {
			Debug.Log("achievement " + id + " " + progress + "%: " + (success ? "reported" : "not reported"));
		});
	}

	public static void incrAchievement(string id) {
		incrAchievementAmount(id, 1);
	}

	public static void incrAchievementAmount(string id, int amount) {
		int count = getCount(id) + amount;
		setCount(id, count);
		Match goal = Regex.Match(id, "[0-9]+");
		report(id, count * 100.0 / (goal.Success ? int.Parse(goal.Value) : 1));
	}

	/// <summary>
	/// Sets a one-time achievement: 1 is done.
	/// </summary>
	public static void updateAchievement(string id, int value) {
		setCount(id, value);
		report(id, value * 100.0);
	}

	public static void resetAchievement(string id) {
		setCount(id, 0);
	}
}
