using System;
using System.Collections;
using System.Xml;
using UnityScript.Lang;

/// <summary>
/// lib holds every item of the game data by id (an int); list is the player's bag, saved as
/// "equipmentIDList": the ids joined by "|". Chests and keys are not saved in it: the bag shows
/// one entry for each while the player has any.
/// </summary>
public class EquipFactory
{
	public static Hashtable lib;
	public static ArrayList list = new ArrayList();

	/// <summary>
	/// Reads the game data's items once; later calls keep lib as it is.
	/// </summary>
	public static void init()
	{
		if (lib != null)
			return;
		lib = new Hashtable();
		XmlNodeList items = GData.getEquipXML();
		for (int i = 0; i < items.Count; i++)
		{
			EquipData e = new EquipData(items[i]);
			lib[e.id] = e;
		}
	}

	private static EquipData own(EquipData e)
	{
		EquipData c = e.clone();
		c.state = EquipData.STATE_ENUM.INVENTORY;
		list.Add(c);
		return c;
	}

	private static void ownFirstOfType(string type)
	{
		EquipData found = null;
		foreach (EquipData e in lib.Values)
			if (e.type == type && (found == null || e.id < found.id))
				found = e;
		if (found != null)
			own(found);
	}

	/// <summary>
	/// Rebuilds the bag from the save.
	/// </summary>
	public static void buildPackage()
	{
		list = new ArrayList();
		string saved = UserInfo.instance.getPackage();
		if (!string.IsNullOrEmpty(saved))
			foreach (string id in saved.Split('|'))
			{
				EquipData e = lib[UnityBuiltins.parseInt(id)] as EquipData;
				if (e != null)
					own(e);
			}
		if (UserInfo.instance.getBoxCount() > 0)
			ownFirstOfType(EquipData.CHESTBOX);
		if (UserInfo.instance.getBoxKeyCount() > 0)
			ownFirstOfType(EquipData.CHESTBOXKEY);
	}

	public static string equipmToStr()
	{
		string s = string.Empty;
		foreach (EquipData e in list)
			if (e.type != EquipData.CHESTBOX && e.type != EquipData.CHESTBOXKEY)
				s += (s == string.Empty ? string.Empty : "|") + e.id;
		return s;
	}

	/// <summary>
	/// Puts a random weapon, armor or trinket on sale in the merchant into the bag and returns it:
	/// one worth (coins, or credits at 100 coins each) between min and max when there is one,
	/// else any of them.
	/// </summary>
	public static EquipData getRandomItem(int min, int max)
	{
		ArrayList inRange = new ArrayList();
		ArrayList all = new ArrayList();
		foreach (EquipData e in lib.Values)
		{
			if (e.display == 0 || (e.type != EquipData.WEAPON && e.type != EquipData.ARMOR && e.type != EquipData.TRINKET))
				continue;
			all.Add(e);
			int worth = e.price + e.credits * 100;
			if (worth >= min && worth <= max)
				inRange.Add(e);
		}
		ArrayList pick = inRange.Count > 0 ? inRange : all;
		return own((EquipData)pick[UnityEngine.Random.Range(0, pick.Count)]);
	}

	/// <summary>
	/// "255,0,51" gives { 1, 0, 0.2 }.
	/// </summary>
	public static float[] rgbToArray(string rgb)
	{
		string[] parts = rgb.Split(',');
		float[] result = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			result[i] = UnityBuiltins.parseFloat(parts[i].Trim()) / 255f;
		return result;
	}
}
