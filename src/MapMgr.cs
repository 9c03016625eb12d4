/*
 * Tracks level progress for four planets, each a list of Checkpoint objects kept in static tables,
 * and drives the level-select icons from that progress. init builds the tables either from saved
 * pipe-separated strings or from fixed lock levels, and formatMapInfo turns them back into the
 * same strings. After a level, checkUnlockLevel records the win and opens the next planet once the
 * current one is fully cleared; loseUnLevel counts losses. loseUnLevel, checkUnlockLevel and
 * clearPlaneMgr then call UserInfo.instance.saveMapInfo. Awake fills the icon list and then
 * chooses, by difficulty, whether every planet is open or planets open in order; init must already
 * have filled mapManager.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MapMgr : MonoBehaviour
{
	/// <summary>
	/// Set to true, together with unlockedPlanet, when checkUnlockLevel opens a planet; nothing
	/// here sets it back to false.
	/// </summary>
	[NonSerialized]
	public static bool planeLock;

	/// <summary>
	/// Planet name to an ArrayList of Checkpoint, one per level slot, where the index is the level
	/// number minus one; built by init.
	/// </summary>
	[NonSerialized]
	public static Hashtable mapManager = new Hashtable();

	/// <summary>
	/// Planet name to a bool, where true marks the planet as open. init opens only the first,
	/// allPlaneLock opens all, and nowPlaneLock and checkUnlockLevel open them one after another.
	/// </summary>
	[NonSerialized]
	public static Hashtable mapLockHash = new Hashtable();

	/// <summary>
	/// Fixed planet order: it sets the unlock chain, the 0-based index used for the progress
	/// percentage, and the order of every loop over all planets.
	/// </summary>
	[NonSerialized]
	public static ArrayList mapArray = new ArrayList(new string[]
	{
		GData.FIRE,
		GData.ICE,
		GData.TECH,
		GData.ASTEROID
	});

	/// <summary>
	/// Name of the planet most recently opened by checkUnlockLevel.
	/// </summary>
	[NonSerialized]
	public static string unlockedPlanet;

	/// <summary>
	/// Planet name to 13 lock-level ints, filled once by setMapLevelLv; fresh checkpoints copy
	/// these values, and checkUnlockLevel treats slots with equal values as one group.
	/// </summary>
	[NonSerialized]
	public static Hashtable mapLevelLv = new Hashtable();

	/// <summary>
	/// Planet name to per-level energy values, filled by setEnergyHash and read by
	/// getLevelLockFuel.
	/// </summary>
	[NonSerialized]
	public static Hashtable energyHash = new Hashtable();

	/// <summary>
	/// Inspector objects for the 13 level icons; initPlanetObj places planet13 at slot 7, so
	/// planet8 to planet12 land on slots 8 to 12.
	/// </summary>
	public GameObject planet1;

	public GameObject planet2;

	public GameObject planet3;

	public GameObject planet4;

	public GameObject planet5;

	public GameObject planet6;

	public GameObject planet7;

	public GameObject planet8;

	public GameObject planet9;

	public GameObject planet10;

	public GameObject planet11;

	public GameObject planet12;

	public GameObject planet13;

	/// <summary>
	/// Icon objects, indexed like the checkpoint lists. The list is static, so OnDestroy empties it
	/// and the next instance refills it.
	/// </summary>
	[NonSerialized]
	public static ArrayList planetObj = new ArrayList();

	/// <summary>
	/// While false, checkUnlockLevel returns at once without recording anything, and initCheckpoint
	/// shows every icon as Clear.
	/// </summary>
	[NonSerialized]
	public static bool isDifficultyReduce = true;

	/// <summary>
	/// Each planet gets 13 slots: value 1 for slot 0, 2 for slots 1 to 6, 4 for slot 7 and 3 after
	/// it, except that TECH's last slot is 4. The energy lists are given room for 20 values but
	/// start with no entries.
	/// </summary>
	private static void setMapLevelLv()
	{
		ArrayList arrayList = new ArrayList(new int[]
		{
			1,
			2,
			2,
			2,
			2,
			2,
			2,
			4,
			3,
			3,
			3,
			3,
			3
		});
		ArrayList arrayList2 = new ArrayList(new int[]
		{
			1,
			2,
			2,
			2,
			2,
			2,
			2,
			4,
			3,
			3,
			3,
			3,
			3
		});
		ArrayList arrayList3 = new ArrayList(new int[]
		{
			1,
			2,
			2,
			2,
			2,
			2,
			2,
			4,
			3,
			3,
			3,
			3,
			3
		});
		ArrayList arrayList4 = new ArrayList(new int[]
		{
			1,
			2,
			2,
			2,
			2,
			2,
			2,
			4,
			3,
			3,
			3,
			3,
			4
		});
		MapMgr.mapLevelLv[GData.FIRE] = arrayList;
		MapMgr.mapLevelLv[GData.ICE] = arrayList2;
		MapMgr.mapLevelLv[GData.ASTEROID] = arrayList3;
		MapMgr.mapLevelLv[GData.TECH] = arrayList4;
		ArrayList arrayList5 = new ArrayList(20);
		ArrayList arrayList6 = new ArrayList(20);
		ArrayList arrayList7 = new ArrayList(20);
		ArrayList arrayList8 = new ArrayList(20);
		MapMgr.energyHash[GData.FIRE] = arrayList5;
		MapMgr.energyHash[GData.ICE] = arrayList6;
		MapMgr.energyHash[GData.ASTEROID] = arrayList7;
		MapMgr.energyHash[GData.TECH] = arrayList8;
	}

	/// <summary>
	/// Returns [planet, index]: the last planet in mapArray order whose mapLockHash entry is true,
	/// and the highest slot of that planet, other than slot 7, whose lock flag is set. Example:
	/// with FIRE and ICE open and ICE slots 0 to 3 flagged, it returns [ICE, 3]; if no slot is
	/// flagged, the index stays 0.
	/// </summary>
	public static ArrayList getMinPlane()
	{
		ArrayList arrayList = new ArrayList();
		string text = null;
		int num = 0;
		for (int i = 0; i < MapMgr.mapArray.Count; i++)
		{
			if (RuntimeServices.EqualityOperator(MapMgr.mapLockHash[MapMgr.mapArray[i]], true))
			{
				object obj = MapMgr.mapArray[i];
				if (!(obj is string))
				{
					obj = RuntimeServices.Coerce(obj, typeof(string));
				}
				text = (string)obj;
			}
		}
		arrayList.Add(text);
		object levelsValue = MapMgr.mapManager[text];
		if (!(levelsValue is ArrayList))
		{
			levelsValue = RuntimeServices.Coerce(levelsValue, typeof(ArrayList));
		}
		ArrayList arrayList2 = (ArrayList)levelsValue;
		object lockLvValue = MapMgr.mapLevelLv[text];
		if (!(lockLvValue is ArrayList))
		{
			lockLvValue = RuntimeServices.Coerce(lockLvValue, typeof(ArrayList));
		}
		ArrayList arrayList3 = (ArrayList)lockLvValue;
		// The loop bound comes from the lock-level list, so the checkpoint list must have at least
		// 13 entries.
		for (int j = 0; j < arrayList3.Count; j++)
		{
			object checkpointValue = arrayList2[j];
			if (!(checkpointValue is Checkpoint))
			{
				checkpointValue = RuntimeServices.Coerce(checkpointValue, typeof(Checkpoint));
			}
			Checkpoint checkpoint = (Checkpoint)checkpointValue;
			// Slot 7 is left out here, as it is in checkUnlockLevel and nowPlaneLock.
			if (j != 7)
			{
				if (checkpoint.getIsLock() == true)
				{
					num = j;
				}
			}
		}
		arrayList.Add(num);
		return arrayList;
	}

	/// <summary>
	/// Returns [percent, code, notCleared, failCount] for GData.currentPlanet and the 1-based
	/// GData.currentLevel.
	/// </summary>
	public static ArrayList getCurrentLevel()
	{
		ArrayList arrayList = new ArrayList();
		int num = 0;
		for (int i = 0; i < MapMgr.mapArray.Count; i++)
		{
			if (RuntimeServices.EqualityOperator(MapMgr.mapArray[i], GData.currentPlanet))
			{
				num = i;
			}
		}
		// num2 is the planet's code, equal to its position in mapArray plus one; an unknown planet
		// leaves it at 0.
		int num2 = 0;
		string currentPlanet = GData.currentPlanet;
		if (currentPlanet == GData.FIRE)
		{
			num2 = 1;
		}
		else if (currentPlanet == GData.ICE)
		{
			num2 = 2;
		}
		else if (currentPlanet == GData.TECH)
		{
			num2 = 3;
		}
		else if (currentPlanet == GData.ASTEROID)
		{
			num2 = 4;
		}
		string s;
		// A one-digit level is padded with 0, so the code is the planet digit followed by two
		// level digits: ICE level 5 gives "205" and TECH level 12 gives "312".
		if ((GData.currentLevel + string.Empty).Length > 1)
		{
			s = RuntimeServices.op_Addition(RuntimeServices.op_Addition(num2, string.Empty), GData.currentLevel);
		}
		else
		{
			s = RuntimeServices.op_Addition(RuntimeServices.op_Addition(num2, "0"), GData.currentLevel);
		}
		int item = UnityBuiltins.parseInt(s);
		// Progress across 4 planets of 12 levels each, using integer division: ICE (index 1) level
		// 6 gives (12 + 6) * 100 / 48 = 37.
		int num3 = num * 12 + GData.currentLevel;
		int item2 = num3 * 100 / 48;
		arrayList.Add(item2);
		arrayList.Add(item);
		object levelsValue = MapMgr.mapManager[GData.currentPlanet];
		if (!(levelsValue is ArrayList))
		{
			levelsValue = RuntimeServices.Coerce(levelsValue, typeof(ArrayList));
		}
		ArrayList arrayList2 = (ArrayList)levelsValue;
		object checkpointValue = arrayList2[GData.currentLevel - 1];
		if (!(checkpointValue is Checkpoint))
		{
			checkpointValue = RuntimeServices.Coerce(checkpointValue, typeof(Checkpoint));
		}
		Checkpoint checkpoint = (Checkpoint)checkpointValue;
		// True while the level has never been cleared.
		arrayList.Add(!checkpoint.getIsClear());
		arrayList.Add(checkpoint.getFailCount());
		return arrayList;
	}

	/// <summary>
	/// The second argument is used as a 1-based slot. ArrayList.Insert shifts later entries and
	/// throws if the slot lies past the end, so values must be added in ascending slot order
	/// starting at 1.
	/// </summary>
	public static void setEnergyHash(string plane, int currentPlanet, int energyNum)
	{
		object energyValue = MapMgr.energyHash[plane];
		if (!(energyValue is ArrayList))
		{
			energyValue = RuntimeServices.Coerce(energyValue, typeof(ArrayList));
		}
		ArrayList arrayList = (ArrayList)energyValue;
		arrayList.Insert(currentPlanet - 1, energyNum);
	}

	/// <summary>
	/// Checkpoint of the current level; GData.currentLevel is 1-based, hence the minus one.
	/// </summary>
	public static Checkpoint getCheckpoint()
	{
		object levelsValue = MapMgr.mapManager[GData.currentPlanet];
		if (!(levelsValue is ArrayList))
		{
			levelsValue = RuntimeServices.Coerce(levelsValue, typeof(ArrayList));
		}
		ArrayList arrayList = (ArrayList)levelsValue;
		object checkpointValue = arrayList[GData.currentLevel - 1];
		if (!(checkpointValue is Checkpoint))
		{
			checkpointValue = RuntimeServices.Coerce(checkpointValue, typeof(Checkpoint));
		}
		return (Checkpoint)checkpointValue;
	}

	/// <summary>
	/// Rebuilds mapManager and resets mapLockHash for every planet, so calling it again discards
	/// unsaved progress and closes every planet but the first.
	/// </summary>
	public static void init()
	{
		if (MapMgr.mapLevelLv.Count < 1)
		{
			MapMgr.setMapLevelLv();
		}
		for (int i = 0; i < MapMgr.mapArray.Count; i++)
		{
			ArrayList arrayList = new ArrayList();
			object lockLvValue = MapMgr.mapLevelLv[MapMgr.mapArray[i]];
			if (!(lockLvValue is ArrayList))
			{
				lockLvValue = RuntimeServices.Coerce(lockLvValue, typeof(ArrayList));
			}
			ArrayList arrayList2 = (ArrayList)lockLvValue;
			Checkpoint checkpoint = null;
			// With a save present, the list length comes from the saved strings rather than from
			// mapLevelLv.
			if (SaveGameManager.instance().HasKey("map"))
			{
				object planeName = MapMgr.mapArray[i];
				if (!(planeName is string))
				{
					planeName = RuntimeServices.Coerce(planeName, typeof(string));
				}
				object mapInfoValue = UserInfo.instance.getMapInfo((string)planeName);
				if (!(mapInfoValue is ArrayList))
				{
					mapInfoValue = RuntimeServices.Coerce(mapInfoValue, typeof(ArrayList));
				}
				ArrayList arrayList3 = (ArrayList)mapInfoValue;
				for (int j = 0; j < arrayList3.Count; j++)
				{
					checkpoint = new Checkpoint();
					object entryValue = arrayList3[j];
					if (!(entryValue is string))
					{
						entryValue = RuntimeServices.Coerce(entryValue, typeof(string));
					}
					// Each saved entry reads
					// clear|lock|failCount|winCount|winTime[|totalWinCount], with 1 meaning true;
					// for example "1|1|3|2|1000|5".
					string text = (string)entryValue;
					UnityScript.Lang.Array array = (UnityScript.Lang.Array)text.Split(new char[]
					{
						"|"[0]
					});
					if (RuntimeServices.EqualityOperator(array[0], "1"))
					{
						checkpoint.setIsClear(true);
					}
					if (RuntimeServices.EqualityOperator(array[1], "1"))
					{
						checkpoint.setIsLock(true);
					}
					checkpoint.initFailCount(UnityBuiltins.parseInt(array[2] as string));
					checkpoint.initWinCount(UnityBuiltins.parseInt(array[3] as string));
					checkpoint.setWinTime(long.Parse(array[4] as string));
					// When the sixth field is absent, the total win count starts from the window
					// win count.
					if (array.length == 5)
					{
						checkpoint.initTotalWinCount(checkpoint.getWinCount());
					}
					else if (array.length == 6)
					{
						checkpoint.initTotalWinCount(UnityBuiltins.parseInt(array[5] as string));
					}
					arrayList.Add(checkpoint);
				}
			}
			else
			{
				// With no save there is one checkpoint per lock level, and only slots whose lock
				// level is 1 get the lock flag, which means only slot 0.
				for (int k = 0; k < arrayList2.Count; k++)
				{
					checkpoint = new Checkpoint();
					int num = RuntimeServices.UnboxInt32(arrayList2[k]);
					if (num == 1)
					{
						checkpoint.setIsLock(true);
					}
					checkpoint.setLockLv(num);
					arrayList.Add(checkpoint);
				}
			}
			MapMgr.mapManager[MapMgr.mapArray[i]] = arrayList;
			// Only the first planet in mapArray starts open; the others are opened by
			// nowPlaneLock, checkUnlockLevel or allPlaneLock.
			if (i == 0)
			{
				MapMgr.mapLockHash[MapMgr.mapArray[i]] = true;
			}
			else
			{
				MapMgr.mapLockHash[MapMgr.mapArray[i]] = false;
			}
		}
	}

	/// <summary>
	/// Reverses init's parsing: each planet's checkpoints become strings in the same field order,
	/// always with all six fields, keyed by planet name.
	/// </summary>
	public static Hashtable formatMapInfo()
	{
		Hashtable hashtable = new Hashtable();
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(MapMgr.mapManager.Keys);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			string text;
			if (!(current is string))
			{
				current = RuntimeServices.Coerce(current, typeof(string));
			}
			text = (string)current;
			object levelsValue = MapMgr.mapManager[text];
			if (!(levelsValue is ArrayList))
			{
				levelsValue = RuntimeServices.Coerce(levelsValue, typeof(ArrayList));
			}
			ArrayList arrayList = (ArrayList)levelsValue;
			UnityRuntimeServices.Update(enumerator, text);
			ArrayList arrayList2 = new ArrayList();
			for (int i = 0; i < arrayList.Count; i++)
			{
				object checkpointValue = arrayList[i];
				if (!(checkpointValue is Checkpoint))
				{
					checkpointValue = RuntimeServices.Coerce(checkpointValue, typeof(Checkpoint));
				}
				Checkpoint checkpoint = (Checkpoint)checkpointValue;
				// Booleans are written as 1 or 0. For example, a cleared, flagged level with 3
				// losses, 2 window wins, a window start of 1000 and 5 total wins becomes
				// "1|1|3|2|1000|5".
				string text2 = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(checkpoint.getIsClear() ? 1 : 0, "|"), checkpoint.getIsLock() ? 1 : 0), "|"), checkpoint.getFailCount()), "|"), checkpoint.getWinCount()), "|"), checkpoint.getWinTime()), "|"), checkpoint.getTotalWinCount());
				arrayList2.Add(text2);
			}
			hashtable[text] = arrayList2;
			UnityRuntimeServices.Update(enumerator, text);
		}
		return hashtable;
	}

	/// <summary>
	/// Returns the current planet's slot at a 0-based index; the overload below maps
	/// GData.currentLevel to this index.
	/// </summary>
	private static Checkpoint getLevelCheckpoint(int num)
	{
		object levelsValue = MapMgr.mapManager[GData.currentPlanet];
		if (!(levelsValue is ArrayList))
		{
			levelsValue = RuntimeServices.Coerce(levelsValue, typeof(ArrayList));
		}
		ArrayList arrayList = (ArrayList)levelsValue;
		object checkpointValue = arrayList[num];
		if (!(checkpointValue is Checkpoint))
		{
			checkpointValue = RuntimeServices.Coerce(checkpointValue, typeof(Checkpoint));
		}
		return (Checkpoint)checkpointValue;
	}

	private static Checkpoint getLevelCheckpoint()
	{
		return MapMgr.getLevelCheckpoint(GData.currentLevel - 1);
	}

	/// <summary>
	/// Marks the current level cleared and adds a total win, then reports whether this win still
	/// counts. It returns false once the total win count exceeds 8, or once the window count passes
	/// 2 within one day's window; otherwise it returns true.
	/// </summary>
	private static bool setClearState()
	{
		Checkpoint checkpoint = MapMgr.getLevelCheckpoint();
		// Only the first clear records firstCompleteLevel and, for levels 1 to 5, sends tracking
		// steps 29 to 33.
		if (!checkpoint.getIsClear())
		{
			GData.firstCompleteLevel = GData.currentLevel;
			if (GData.currentLevel == 1)
			{
				TrackDMgr.instance.fueStep(29, "completed lv1", false);
			}
			else if (GData.currentLevel == 2)
			{
				TrackDMgr.instance.fueStep(30, "completed lv2", false);
			}
			else if (GData.currentLevel == 3)
			{
				TrackDMgr.instance.fueStep(31, "completed lv3", false);
			}
			else if (GData.currentLevel == 4)
			{
				TrackDMgr.instance.fueStep(32, "completed lv4", false);
			}
			else if (GData.currentLevel == 5)
			{
				TrackDMgr.instance.fueStep(33, "completed lv5", false);
			}
		}
		checkpoint.setIsClear(true);
		checkpoint.totalWinPlus();
		// Clearing level 7 sets the lock flag on slot 7, the icon that initCheckpoint shows as
		// Arena.
		if (GData.currentLevel == 7)
		{
			Checkpoint slot7Checkpoint = MapMgr.getLevelCheckpoint(7);
			slot7Checkpoint.setIsLock(true);
		}
		int result;
		if (checkpoint.getTotalWinCount() > 8)
		{
			result = 0;
		}
		else
		{
			long winTime = checkpoint.getWinTime();
			// Ticks are 100 ns units, so dividing by 10,000,000 gives seconds, the unit winTime is
			// stored in. Example: with winTime 1000, a time of 50000 is 49000 s later and falls
			// inside the window; a time of 90000 resets the count and starts a new window at
			// 90000.
			long num = DateTime.Now.Ticks / 10000000L;
			long num2 = num - winTime;
			// winTime is the win that started the window, so the window lasts one day.
			if (num2 < 86400L)
			{
				checkpoint.winCountPlus();
				if (checkpoint.getWinCount() > 2)
				{
					return false;
				}
			}
			else
			{
				checkpoint.initWinCount(0);
				checkpoint.winCountPlus();
				checkpoint.setWinTime(num);
			}
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Losses are counted and saved only until the level is first cleared, so getCurrentLevel's
	/// fail count is the number of losses before that clear.
	/// </summary>
	public static void loseUnLevel()
	{
		Checkpoint checkpoint = MapMgr.getLevelCheckpoint();
		if (!checkpoint.getIsClear())
		{
			checkpoint.failCountPlus();
			UserInfo.instance.saveMapInfo();
		}
	}

	/// <summary>
	/// Records the win through setClearState and saves, then opens the next planet once every slot
	/// of the current planet except slot 7 is cleared. It returns setClearState's result, or false
	/// with no change when isDifficultyReduce is false.
	/// </summary>
	public static bool checkUnlockLevel()
	{
		int num = 0;
		if (!MapMgr.isDifficultyReduce)
		{
			return false;
		}
		bool flag = MapMgr.setClearState();
		UserInfo.instance.saveMapInfo();
		Checkpoint checkpoint = MapMgr.getLevelCheckpoint();
		object lockLvValue = MapMgr.mapLevelLv[GData.currentPlanet];
		if (!(lockLvValue is ArrayList))
		{
			lockLvValue = RuntimeServices.Coerce(lockLvValue, typeof(ArrayList));
		}
		ArrayList arrayList2 = (ArrayList)lockLvValue;
		for (int i = 0; i < arrayList2.Count; i++)
		{
			Checkpoint levelCheckpoint = MapMgr.getLevelCheckpoint(i);
			if (i != 7)
			{
				// While any slot sharing the current slot's lock level is still uncleared, the
				// planet cannot be complete, so the method returns before counting further.
				if (levelCheckpoint.getLockLv() == checkpoint.getLockLv() && !levelCheckpoint.getIsClear())
				{
					return flag;
				}
				if (levelCheckpoint.getIsClear() == true)
				{
					num++;
				}
			}
		}
		// 13 slots minus slot 7 means 12 clears are needed.
		if (num == arrayList2.Count - 1)
		{
			string currentPlanet = GData.currentPlanet;
			if (currentPlanet == GData.FIRE)
			{
				AchievementManager.updateAchievement("FIRE_COMPLETE", 1);
			}
			else if (currentPlanet == GData.ICE)
			{
				AchievementManager.updateAchievement("ICE_COMPLETE", 1);
			}
			else if (currentPlanet == GData.ASTEROID)
			{
				AchievementManager.updateAchievement("ASTE_COMPLETE", 1);
			}
			else if (currentPlanet == GData.TECH)
			{
				AchievementManager.updateAchievement("TECH_COMPLETE", 1);
			}
			for (int j = 0; j < MapMgr.mapArray.Count - 1; j++)
			{
				// Opens only the planet right after the current one, and only if it is still
				// closed. unlockedPlanet and planeLock record which planet was just opened.
				if (RuntimeServices.EqualityOperator(MapMgr.mapArray[j], GData.currentPlanet) && RuntimeServices.EqualityOperator(MapMgr.mapLockHash[MapMgr.mapArray[j + 1]], false))
				{
					MapMgr.mapLockHash[MapMgr.mapArray[j + 1]] = true;
					object nextPlane = MapMgr.mapArray[j + 1];
					if (!(nextPlane is string))
					{
						nextPlane = RuntimeServices.Coerce(nextPlane, typeof(string));
					}
					MapMgr.unlockedPlanet = (string)nextPlane;
					MapMgr.planeLock = true;
				}
			}
		}
		UserInfo.instance.saveMapInfo();
		return flag;
	}

	/// <summary>
	/// Fills the list only while it is empty, so a second instance created before OnDestroy keeps
	/// the first instance's objects.
	/// </summary>
	private void initPlanetObj()
	{
		if (MapMgr.planetObj.Count < 1)
		{
			MapMgr.planetObj.Insert(0, this.planet1);
			MapMgr.planetObj.Insert(1, this.planet2);
			MapMgr.planetObj.Insert(2, this.planet3);
			MapMgr.planetObj.Insert(3, this.planet4);
			MapMgr.planetObj.Insert(4, this.planet5);
			MapMgr.planetObj.Insert(5, this.planet6);
			MapMgr.planetObj.Insert(6, this.planet7);
			MapMgr.planetObj.Insert(7, this.planet13);
			MapMgr.planetObj.Insert(8, this.planet8);
			MapMgr.planetObj.Insert(9, this.planet9);
			MapMgr.planetObj.Insert(10, this.planet10);
			MapMgr.planetObj.Insert(11, this.planet11);
			MapMgr.planetObj.Insert(12, this.planet12);
		}
	}

	/// <summary>
	/// Shows or hides each icon and picks its animation from the current planet's checkpoints;
	/// icons past the end of the list are hidden.
	/// </summary>
	public static void initCheckpoint()
	{
		if (GData.currentPlanet == null)
		{
			GData.currentPlanet = GData.FIRE;
		}
		object levelsValue = MapMgr.mapManager[GData.currentPlanet];
		if (!(levelsValue is ArrayList))
		{
			levelsValue = RuntimeServices.Coerce(levelsValue, typeof(ArrayList));
		}
		ArrayList arrayList = (ArrayList)levelsValue;
		for (int i = 0; i < MapMgr.planetObj.Count; i++)
		{
			Checkpoint checkpoint = null;
			Checkpoint checkpoint2 = null;
			object planetValue = MapMgr.planetObj[i];
			if (!(planetValue is GameObject))
			{
				planetValue = RuntimeServices.Coerce(planetValue, typeof(GameObject));
			}
			GameObject gameObject = (GameObject)planetValue;
			PackedSprite packedSprite = (PackedSprite)gameObject.GetComponent("PackedSprite");
			if (i < arrayList.Count)
			{
				gameObject.renderer.enabled = true;
				if (i != 0)
				{
					// The icon after arena slot 7 is judged by slot 6, so slot 7 is skipped in the
					// chain.
					if (i == 8)
					{
						object previousValue = arrayList[6];
						if (!(previousValue is Checkpoint))
						{
							previousValue = RuntimeServices.Coerce(previousValue, typeof(Checkpoint));
						}
						checkpoint2 = (Checkpoint)previousValue;
					}
					else
					{
						object previousValue = arrayList[i - 1];
						if (!(previousValue is Checkpoint))
						{
							previousValue = RuntimeServices.Coerce(previousValue, typeof(Checkpoint));
						}
						checkpoint2 = (Checkpoint)previousValue;
					}
				}
				object currentValue = arrayList[i];
				if (!(currentValue is Checkpoint))
				{
					currentValue = RuntimeServices.Coerce(currentValue, typeof(Checkpoint));
				}
				checkpoint = (Checkpoint)currentValue;
				// Sprite choice: every icon shows Clear when isDifficultyReduce is false. Without
				// the lock flag, an icon shows NoClear if the previous slot is cleared, or Lock
				// otherwise. With the flag, it shows Clear only when also cleared, otherwise
				// NoClear.
				if (!MapMgr.isDifficultyReduce)
				{
					packedSprite.DoAnim("Clear");
				}
				else if (!checkpoint.getIsLock())
				{
					if (checkpoint2.getIsClear())
					{
						packedSprite.DoAnim("NoClear");
					}
					else
					{
						packedSprite.DoAnim("Lock");
					}
				}
				else
				{
					if (checkpoint.getIsClear() == true && checkpoint.getIsLock() == true)
					{
						packedSprite.DoAnim("Clear");
					}
					else
					{
						packedSprite.DoAnim("NoClear");
					}
					// Slot 7 gets a second DoAnim call, with Arena, after the clear-state call.
					if (i == 7)
					{
						packedSprite.DoAnim("Arena");
					}
				}
			}
			else
			{
				gameObject.renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Opens every planet, turns off progress recording and redraws the icons, which then all show
	/// Clear.
	/// </summary>
	public static void allPlaneLock()
	{
		for (int i = 0; i < MapMgr.mapArray.Count - 1; i++)
		{
			MapMgr.mapLockHash[MapMgr.mapArray[i + 1]] = true;
		}
		MapMgr.isDifficultyReduce = false;
		MapMgr.initCheckpoint();
	}

	/// <summary>
	/// Walks the planets in mapArray order and each planet's slots in order, and returns the energy
	/// value of the first slot without the lock flag. It returns 0 if every slot has the flag or a
	/// planet has no list yet. The energy list must have an entry at that slot.
	/// </summary>
	public static int getLevelLockFuel()
	{
		int num = 0;
		for (int i = 0; i < MapMgr.mapArray.Count; i++)
		{
			object levelsValue = MapMgr.mapManager[MapMgr.mapArray[i]];
			if (!(levelsValue is ArrayList))
			{
				levelsValue = RuntimeServices.Coerce(levelsValue, typeof(ArrayList));
			}
			ArrayList arrayList = (ArrayList)levelsValue;
			if (RuntimeServices.EqualityOperator(arrayList, null))
			{
				return 0;
			}
			int num2 = 0;
			while (num2 < arrayList.Count)
			{
				object checkpointValue = arrayList[num2];
				if (!(checkpointValue is Checkpoint))
				{
					checkpointValue = RuntimeServices.Coerce(checkpointValue, typeof(Checkpoint));
				}
				Checkpoint checkpoint = (Checkpoint)checkpointValue;
				if (!checkpoint.getIsLock())
				{
					object energyValue = MapMgr.energyHash[MapMgr.mapArray[i]];
					if (!(energyValue is ArrayList))
					{
						energyValue = RuntimeServices.Coerce(energyValue, typeof(ArrayList));
					}
					ArrayList arrayList2 = (ArrayList)energyValue;
					num = RuntimeServices.UnboxInt32(arrayList2[num2]);
					return num;
				}
				num2++;
			}
		}
		return num;
	}

	/// <summary>
	/// Clears every level and removes the lock flag from all slots but slot 0 on each planet, then
	/// saves; mapLockHash and the win and fail counters are left as they are.
	/// </summary>
	public static void clearPlaneMgr()
	{
		for (int i = 0; i < MapMgr.mapArray.Count; i++)
		{
			object levelsValue = MapMgr.mapManager[MapMgr.mapArray[i]];
			if (!(levelsValue is ArrayList))
			{
				levelsValue = RuntimeServices.Coerce(levelsValue, typeof(ArrayList));
			}
			ArrayList arrayList = (ArrayList)levelsValue;
			for (int j = 0; j < arrayList.Count; j++)
			{
				object checkpointValue = arrayList[j];
				if (!(checkpointValue is Checkpoint))
				{
					checkpointValue = RuntimeServices.Coerce(checkpointValue, typeof(Checkpoint));
				}
				Checkpoint checkpoint = (Checkpoint)checkpointValue;
				checkpoint.setIsClear(false);
				if (j != 0)
				{
					checkpoint.setIsLock(false);
				}
			}
		}
		UserInfo.instance.saveMapInfo();
	}

	/// <summary>
	/// Turns progress recording back on, redraws the icons and closes every planet but the first,
	/// then reopens planets along the chain. A planet opens only if the one before it has every
	/// slot except slot 7 both flagged and cleared. The first planet that falls short ends the
	/// method, so no later planet opens.
	/// </summary>
	public static void nowPlaneLock()
	{
		MapMgr.isDifficultyReduce = true;
		MapMgr.initCheckpoint();
		for (int i = 0; i < MapMgr.mapArray.Count - 1; i++)
		{
			MapMgr.mapLockHash[MapMgr.mapArray[i + 1]] = false;
		}
		for (int j = 0; j < MapMgr.mapArray.Count - 1; j++)
		{
			object levelsValue = MapMgr.mapManager[MapMgr.mapArray[j]];
			if (!(levelsValue is ArrayList))
			{
				levelsValue = RuntimeServices.Coerce(levelsValue, typeof(ArrayList));
			}
			ArrayList arrayList = (ArrayList)levelsValue;
			int num = 0;
			for (int k = 0; k < arrayList.Count; k++)
			{
				object checkpointValue = arrayList[k];
				if (!(checkpointValue is Checkpoint))
				{
					checkpointValue = RuntimeServices.Coerce(checkpointValue, typeof(Checkpoint));
				}
				Checkpoint checkpoint = (Checkpoint)checkpointValue;
				if (k != 7)
				{
					if (!checkpoint.getIsLock() || !checkpoint.getIsClear())
					{
						return;
					}
					if (checkpoint.getIsClear() == true)
					{
						num++;
					}
				}
			}
			if (num == arrayList.Count - 1)
			{
				MapMgr.mapLockHash[MapMgr.mapArray[j + 1]] = true;
			}
		}
	}

	/// <summary>
	/// Below the top difficulty every planet is open and progress is not tracked; at the top
	/// difficulty, planets open according to progress.
	/// </summary>
	public static void getPlaneIco()
	{
		if (GData.difLevel < difficultyManager.maxDifficulty)
		{
			MapMgr.allPlaneLock();
		}
		else
		{
			MapMgr.nowPlaneLock();
		}
	}

	/// <summary>
	/// planetObj must be filled before getPlaneIco, because its initCheckpoint call walks that
	/// list; mapManager must already hold the current planet's list from init.
	/// </summary>
	public virtual void Awake()
	{
		this.initPlanetObj();
		MapMgr.getPlaneIco();
	}

	public virtual void Start()
	{
		MusicManager.playBgMusic("bg_hero_ui");
	}

	/// <summary>
	/// Empties the shared list so that the next MapMgr fills it with its own scene objects.
	/// </summary>
	public virtual void OnDestroy()
	{
		MapMgr.planetObj.Clear();
	}
}
