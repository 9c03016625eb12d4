using System;
using System.Xml;
using Array = UnityScript.Lang.Array;

/// <summary>
/// One item: an entry of EquipFactory.lib (read from an "item" element of the game data) or an
/// owned copy of one. The next level of an item is the lib entry with id + 1, the same type and
/// lv + 1.
/// </summary>
[Serializable]
public class EquipData
{
	public enum STATE_ENUM { STORE, INVENTORY, EQUIPPED }

	public static string WEAPON = "Weapons";
	public static string ARMOR = "Armors";
	public static string TRINKET = "Trinkets";
	public static string TRINKET1 = "Trinkets1";
	public static string TRINKET2 = "Trinkets2";
	public static string CHESTBOX = "ChestBox";
	public static string CHESTBOXKEY = "ChestBoxKey";
	// Hero whose slots the old armory screen fills; empty puts every item in the bag.
	public static string HERO = string.Empty;

	public int id;
	public int lv;
	public string type;
	public string QName;
	public string iconID;
	public string graphicsID;
	public EquipEft eft;
	// Hero types that can use the item; empty for trinkets and supplies.
	public Array specialType = new Array();
	public int price;
	public int credits;
	public int moneyLevel;
	public int maxDurability;
	public int currentDurability;
	public int repairCoins;
	public int repairTotalTime;
	public int repairStartTime;
	public int display;
	public int order;
	public int showAt;
	public int makeAvailableAt;
	public int dif;
	public int salePrice;
	public long saleEndTime;
	public float[] rgb = new float[] { 1, 1, 1 };
	public string tag = string.Empty;
	public STATE_ENUM state = STATE_ENUM.STORE;
	public int bagid;
	private string desc;

	public EquipData(XmlNode n)
	{
		id = num(n, "id", 0);
		lv = num(n, "lv", 1);
		type = n.Attributes["type"].Value;
		QName = text(n, "QName", string.Empty);
		iconID = text(n, "iconID", id + string.Empty);
		graphicsID = text(n, "graphicsID", iconID);
		if (n.Attributes["eft"] != null)
			eft = new EquipEft(n.Attributes["eft"].Value, num(n, "num", 0));
		foreach (string t in text(n, "specialType", string.Empty).Split(','))
			if (t != string.Empty)
				specialType.Push(t);
		price = num(n, "price", 0);
		credits = num(n, "credits", 0);
		moneyLevel = num(n, "moneyLevel", 0);
		maxDurability = num(n, "maxDurability", 100);
		currentDurability = maxDurability;
		repairCoins = num(n, "repairCoins", 0);
		repairTotalTime = num(n, "repairTotalTime", 0);
		display = num(n, "display", 1);
		order = num(n, "order", id);
		showAt = num(n, "showAt", 1);
		makeAvailableAt = num(n, "makeAvailableAt", 1);
		dif = num(n, "dif", 1);
		desc = text(n, "description", string.Empty);
	}

	private static int num(XmlNode n, string name, int def)
	{
		return n.Attributes[name] == null ? def : UnityScript.Lang.UnityBuiltins.parseInt(n.Attributes[name].Value);
	}

	private static string text(XmlNode n, string name, string def)
	{
		return n.Attributes[name] == null ? def : n.Attributes[name].Value;
	}

	private EquipData nextLv()
	{
		EquipData next = EquipFactory.lib[id + 1] as EquipData;
		return next != null && next.type == type && next.lv == lv + 1 ? next : null;
	}

	public virtual bool hasNextLv()
	{
		return nextLv() != null;
	}

	public virtual bool canUpgrade()
	{
		return hasNextLv();
	}

	public virtual int getLvUpMoney()
	{
		return moneyLevel;
	}

	/// <summary>
	/// The effect amount after an upgrade; the current one when there is no next level.
	/// </summary>
	public virtual int getNextLvData()
	{
		EquipData next = nextLv();
		EquipEft e = next != null ? next.eft : eft;
		return e != null ? e.num : 0;
	}

	/// <summary>
	/// Pays getLvUpMoney in coins and takes on the next level's data, repaired, and saves the bag and
	/// the heroes' equipment. Does nothing without a next level or enough coins.
	/// </summary>
	public virtual void levelUp()
	{
		EquipData next = nextLv();
		if (next == null || !UserInfo.instance.consumeCoins(getLvUpMoney()))
			return;
		id = next.id;
		lv = next.lv;
		QName = next.QName;
		iconID = next.iconID;
		graphicsID = next.graphicsID;
		eft = next.eft;
		specialType = next.specialType;
		price = next.price;
		credits = next.credits;
		moneyLevel = next.moneyLevel;
		maxDurability = next.maxDurability;
		currentDurability = maxDurability;
		repairCoins = next.repairCoins;
		repairTotalTime = next.repairTotalTime;
		repairStartTime = 0;
		desc = next.desc;
		UserInfo.instance.savePackage();
		UserInfo.instance.saveAllheroes();
	}

	public virtual string getQName()
	{
		return lv > 1 ? QName + " Lv" + lv : QName;
	}

	public virtual string getUpgradedQName()
	{
		EquipData next = nextLv();
		return next != null ? next.getQName() : getQName();
	}

	public virtual string description()
	{
		return desc;
	}

	public virtual bool getIsMerchandise()
	{
		return eft != null && eft.eName == EquipEft.MERCHANDISE;
	}

	public virtual EquipData clone()
	{
		return (EquipData)MemberwiseClone();
	}
}
