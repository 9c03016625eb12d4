using System;

/// <summary>
/// What an item does: the effect name (one of the constants) and its amount. Merchandise items
/// carry MERCHANDISE with the amount they give.
/// </summary>
[Serializable]
public class EquipEft
{
	public static string ATK = "ATK";
	public static string DEF = "DEF";
	public static string ASPD = "ASPD";
	public static string MSPD = "MSPD";
	public static string RCD = "RCD";
	public static string EXP = "EXP";
	public static string GOLD = "GOLD";
	public static string CRIT = "CRIT";
	public static string EVADE = "EVADE";
	public static string HEAL_P = "HEAL_P";
	public static string HEAL_S = "HEAL_S";
	public static string LUCK = "LUCK";
	public static string DE_DEF = "DE_DEF";
	public static string PLANT_F_ATK = "PLANT_F_ATK";
	public static string PLANT_F_DEF = "PLANT_F_DEF";
	public static string PLANT_A_ATK = "PLANT_A_ATK";
	public static string PLANT_A_DEF = "PLANT_A_DEF";
	public static string PLANT_T_ATK = "PLANT_T_ATK";
	public static string PLANT_T_DEF = "PLANT_T_DEF";
	public static string PLANT_I_ATK = "PLANT_I_ATK";
	public static string PLANT_I_DEF = "PLANT_I_DEF";
	public static string MERCHANDISE = "MERCHANDISE";

	public string eName;
	public int num;

	public EquipEft(string name, int n)
	{
		eName = name;
		num = n;
	}
}
