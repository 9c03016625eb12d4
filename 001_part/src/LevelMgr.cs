using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The levels of the planets (planetAInfo: a JSON array of entries with planet, level, energy and
/// waves, each wave a list of enemy types) and the counts a battle reports.
/// </summary>
[Serializable]
public class LevelMgr
{
	[NonSerialized]
	public static string planetAInfo = string.Empty;
	// Relive and clear-cooldown pills held when the level began.
	[NonSerialized]
	public static int reliveCount;
	[NonSerialized]
	public static int clearCDCount;
	// The wave being fought, from 1.
	[NonSerialized]
	public static int wavesCurrent;
	// Heroes fallen in this level, the last one first back with a relive pill.
	[NonSerialized]
	public static UnityScript.Lang.Array deadHeroes = new UnityScript.Lang.Array();

	private static ArrayList levelList;
	private static string levelListSource;

	// The entry of a level of a planet, or null.
	public static Hashtable getLevelInfo(int level, string planet) {
		if (levelList == null || !ReferenceEquals(levelListSource, planetAInfo)) {
			levelListSource = planetAInfo;
			levelList = planetAInfo.Length > 0 ? MiniJSON.jsonDecode(planetAInfo) as ArrayList : null;
		}
		if (levelList == null)
			return null;
		foreach (object item in levelList) {
			Hashtable entry = item as Hashtable;
			if (entry != null && (string)entry["planet"] == planet && Convert.ToInt32(entry["level"]) == level)
				return entry;
		}
		return null;
	}

	// True when the level is known and every resource that must be on the device is cached.
	public static bool checkLevelResource(int level, string planet) {
		if (getLevelInfo(level, planet) == null)
			return false;
		if (CacheMgr.mustBeData == null)
			return true;
		foreach (DictionaryEntry res in CacheMgr.mustBeData) {
			if (!CacheMgr.isSaveToLocal((string)res.Key, res.Value + string.Empty, false))
				return false;
		}
		return true;
	}
}
