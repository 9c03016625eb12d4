/// <summary>
/// Holds one shared dispatcher and the names of the messages sent through it; each name is the
/// string key that addListener, removeListener and dispatch use to find a listener list.
/// </summary>
[System.Serializable]
public class MsgCenter : MsgDispatcher
{
	/// <summary>
	/// Static, so every screen that registers or dispatches through MsgCenter.instance shares one
	/// listener table.
	/// </summary>
	[System.NonSerialized]
	public static MsgCenter instance = new MsgCenter();

	[System.NonSerialized]
	public static string ARMORY_UPDATEEQUIP = "ARMORY_UPDATEEQUIP";
	[System.NonSerialized]
	public static string CONSUME_ITEM_CLEARCD = "CONSUME_ITEM_CLEARCD";
	[System.NonSerialized]
	public static string CONSUME_ITEM_RELIVE = "CONSUME_ITEM_RELIVE";
	[System.NonSerialized]
	public static string COPY_HERO_DEAD = "COPY_HERO_DEAD";
	[System.NonSerialized]
	public static string CREATE_HERO_COMPLETE = "CREATE_HERO_COMPLETE";
	[System.NonSerialized]
	public static string FALL_DOWN = "FALL_DOWN";
	[System.NonSerialized]
	public static string LEVEL_VICTORY = "LEVEL_VICTORY";
	[System.NonSerialized]
	public static string PLANE_STATUS_UPDATE = "PLANE_STATUS_UPDATE";
	[System.NonSerialized]
	public static string SKILL_CD_UPDATE = "SKILL_CD_UPDATE";
}
