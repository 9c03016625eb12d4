using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

/// <summary>
/// A hero type's stats, level, hire state, skills and equipment. Base stats grow by their
/// proportion each level (hp 100 at proportion 0.1 is 120 at level 3); weapon and armor add
/// their effect amount to attack and defense, trinkets their ATK, DEF or MSPD effect, and the
/// chosen passive skills theirs (in percent of the stat where isPer).
/// </summary>
[Serializable]
public class HeroData : CharacterData
{
	public static string MARINE = "MARINE";
	public static string HEALER = "HEALER";
	public static string TANK = "TANK";
	public static string WIZARD = "WIZARD";
	public static string COWBOY = "COWBOY";
	public static string TRAINER = "TRAINER";
	public static string PRIEST = "PRIEST";
	public static string DRUID = "DRUID";

	public int lv;
	public int exp;
	public bool isHired;
	public bool isSelect;
	public bool hasTeacher;
	public int hireCoins;
	public int hireCredits;
	public string nickName;
	public string description;
	// Names of the chosen active and passive skills, as SkillTreeData.name.
	public ArrayList skillList = new ArrayList();
	public ArrayList passiveList = new ArrayList();
	// expList[i] is the experience that takes level i + 1 to level i + 2.
	private Array expList;
	private float hpProportion;
	private float atkProportion;
	private float defProportion;
	// Slot (EquipData.WEAPON, ARMOR, TRINKET1, TRINKET2) -> EquipData.
	private Hashtable equips = new Hashtable();
	private ArrayList battleSkills = new ArrayList();

	public static HeroData create(string type, int hp, int mspd, float aspd, int range, int atk, int def, int cstk, int lv, int exp, bool isHired, int hireCoins, Array expList, float hpProportion, float atkProportion, float defProportion, string description)
	{
		HeroData h = new HeroData();
		h.type = type;
		h.hp = hp;
		h.mspd = mspd;
		h.aspd = aspd;
		h.range = range;
		h.atk = atk;
		h.def = def;
		h.cstk = cstk;
		h.lv = lv;
		h.exp = exp;
		h.isHired = isHired;
		h.hireCoins = hireCoins;
		h.expList = expList;
		h.hpProportion = hpProportion;
		h.atkProportion = atkProportion;
		h.defProportion = defProportion;
		h.description = description;
		return h;
	}

	private int byLevel(int v, float proportion)
	{
		return (int)(v * (1 + proportion * (lv - 1)));
	}

	public override int maxHp { get { return byLevel(hp, hpProportion); } }

	public override int attack { get { return withPassives(EquipEft.ATK, byLevel(atk, atkProportion) + getWeaponValue() + trinketValue(EquipEft.ATK)); } }

	public override int defense { get { return withPassives(EquipEft.DEF, byLevel(def, defProportion) + getArmorValue() + trinketValue(EquipEft.DEF)); } }

	public override int moveSpeed { get { return withPassives(EquipEft.MSPD, mspd + trinketValue(EquipEft.MSPD)); } }

	private int withPassives(string eName, int v)
	{
		int sum = v;
		foreach (string name in passiveList)
		{
			Hashtable sk = SkillLib.instance.lib[name] as Hashtable;
			if (sk != null && (string)sk["eft"] == eName)
				sum += (bool)sk["isPer"] ? v * Convert.ToInt32(sk["num"]) / 100 : Convert.ToInt32(sk["num"]);
		}
		return sum;
	}

	private int slotValue(string slot)
	{
		EquipData e = equips[slot] as EquipData;
		return e != null && e.eft != null ? e.eft.num : 0;
	}

	private int trinketValue(string eName)
	{
		int sum = 0;
		foreach (string slot in new string[] { EquipData.TRINKET1, EquipData.TRINKET2 })
		{
			EquipData e = equips[slot] as EquipData;
			if (e != null && e.eft != null && e.eft.eName == eName)
				sum += e.eft.num;
		}
		return sum;
	}

	public virtual int getWeaponValue()
	{
		return slotValue(EquipData.WEAPON);
	}

	public virtual int getArmorValue()
	{
		return slotValue(EquipData.ARMOR);
	}

	/// <summary>
	/// Levels up while the experience covers the next step; past the last step it only adds up.
	/// </summary>
	public virtual void addExp(int n)
	{
		exp += n;
		while (lv - 1 < expList.length && exp >= Convert.ToInt32(expList[lv - 1]))
		{
			exp -= Convert.ToInt32(expList[lv - 1]);
			lv++;
		}
	}

	public virtual void hireTeacher()
	{
		hasTeacher = true;
	}

	public virtual void getLocalSk(ArrayList skList, ArrayList passives)
	{
		skillList = skList != null ? skList : new ArrayList();
		passiveList = passives != null ? passives : new ArrayList();
	}

	/// <summary>
	/// The chosen active skills as SkillData, in skillList order. The same objects come back as
	/// long as the choice is unchanged, so their cooldowns carry over.
	/// </summary>
	public ArrayList skillListBattle
	{
		get
		{
			ArrayList skills = new ArrayList();
			foreach (string name in skillList)
			{
				Hashtable sk = SkillLib.instance.lib[name] as Hashtable;
				if (sk != null && !(bool)sk["passive"])
					skills.Add(sk);
			}
			bool same = skills.Count == battleSkills.Count;
			for (int i = 0; same && i < skills.Count; i++)
				same = ((SkillData)battleSkills[i]).skillName == (string)((Hashtable)skills[i])["name"];
			if (!same)
			{
				battleSkills = new ArrayList();
				foreach (Hashtable sk in skills)
					battleSkills.Add(new SkillData((string)sk["name"], Convert.ToInt32(sk["cooldown"])));
			}
			return battleSkills;
		}
	}

	/// <summary>
	/// Puts the item in the slot and returns the one it replaces (null when the slot was empty or
	/// already held it). A trinket goes to the first free trinket slot, else replaces TRINKET1.
	/// </summary>
	public virtual EquipData equipObj(string slot, EquipData e)
	{
		if (slot == EquipData.TRINKET)
		{
			if (equips[EquipData.TRINKET1] == e || equips[EquipData.TRINKET2] == e)
				return null;
			slot = equips[EquipData.TRINKET1] == null || equips[EquipData.TRINKET2] != null ? EquipData.TRINKET1 : EquipData.TRINKET2;
		}
		EquipData old = equips[slot] as EquipData;
		equips[slot] = e;
		return old == e ? null : old;
	}

	public virtual void unEquipObj(string slot)
	{
		equips.Remove(slot);
	}

	public virtual void equipTrinket1(EquipData e)
	{
		if (equips[EquipData.TRINKET2] == e)
			equips.Remove(EquipData.TRINKET2);
		equips[EquipData.TRINKET1] = e;
	}

	public virtual void equipTrinket2(EquipData e)
	{
		if (equips[EquipData.TRINKET1] == e)
			equips.Remove(EquipData.TRINKET1);
		equips[EquipData.TRINKET2] = e;
	}

	/// <summary>
	/// Reads the saved form, e.g. "Weapons_1015|Armors_2000"; ids missing from EquipFactory.lib are
	/// skipped.
	/// </summary>
	public virtual void initEquipment(string saved)
	{
		equips = new Hashtable();
		if (string.IsNullOrEmpty(saved))
			return;
		foreach (string part in saved.Split('|'))
		{
			int cut = part.LastIndexOf('_');
			EquipData e = cut < 0 ? null : EquipFactory.lib[UnityScript.Lang.UnityBuiltins.parseInt(part.Substring(cut + 1))] as EquipData;
			if (e == null)
				continue;
			e = e.clone();
			e.state = EquipData.STATE_ENUM.EQUIPPED;
			equips[part.Substring(0, cut)] = e;
		}
	}

	public virtual string equipmToString()
	{
		string s = string.Empty;
		foreach (string slot in new string[] { EquipData.WEAPON, EquipData.ARMOR, EquipData.TRINKET1, EquipData.TRINKET2 })
		{
			EquipData e = equips[slot] as EquipData;
			if (e != null)
				s += (s == string.Empty ? string.Empty : "|") + slot + "_" + e.id;
		}
		return s;
	}
}
