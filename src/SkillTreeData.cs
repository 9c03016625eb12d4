/*
 * Holds one skill's learn state, unlock level, price and learn duration, and turns the duration in
 * seconds into readable text when it is built. The static constants are the values learnState
 * takes, which SkillLib sets when it resets the list.
 */
using System;

[Serializable]
public class SkillTreeData
{
	public int unlockLv;
	public bool isSelected;
	public string id;
	public string name;
	public String description;
	public bool isPassive;
	
	[NonSerialized]
	public static int NO_LEARN_STATE = 0;
	
	[NonSerialized]
	public static int JSON_LEARNED = -1;
	
	[NonSerialized]
	public static int LEARNING_STATE = 1;
	
	[NonSerialized]
	public static int LEARNED_STATE = 2;
	
	public int learnState;
	public long learnTime;
	public long startLearnTime;
	public int coins;
	public int credits;
	private int hour;
	private int Minutes;
	private int Seconds;
	public string detailedTime;
	
	public SkillTreeData (int p_UnlockLv, string p_Name, string p_ID ,string des, int coin, int credit, long l_Time, bool p_isPassive)
	{
		description = "aabb";
		unlockLv = p_UnlockLv;
		name = p_Name;
		id = p_ID;
		description = des;
		learnTime = l_Time;
		isPassive = p_isPassive;
		coins = coin;
		credits = credit;
		getDetailedTime();
	}
	
	public virtual void getDetailedTime ()
	{
		// With learnTime 5400, hour is 1, Minutes is 30 and Seconds is 0, so detailedTime becomes
		// "1 hour30 Minutes".
		hour = ((int)(learnTime / 3600L));
		Minutes = ((int)((learnTime - hour * 3600) / 60L));
		Seconds = ((int)(learnTime % 60L));
		detailedTime = returnDetailedTime(hour, Minutes, Seconds);
	}
	
	private string returnDetailedTime (int hour, int Minutes, int Seconds)
	{
		string timeText = null;
		string unit = null;
		// Each nonzero part is appended in order; when all three are zero the result stays null.
		if(hour != 0) {
			if(hour == 1) { unit = " hour"; } else { unit = " hours"; }
			timeText = hour + unit;
		}
		if(Minutes != 0) {
			if(Minutes == 1) { unit = " Minute"; } else { unit = " Minutes"; }
			timeText = timeText+ Minutes + unit;
		}
		if(Seconds != 0) {
			if(Seconds == 1) { unit = " Second"; } else { unit = " Seconds"; }
			timeText = timeText+ Seconds + unit;
		}
		return timeText;
	}
	
	private TimeSpan getHourTime ()
	{
		return new TimeSpan(0, 0, ((int)(learnTime)));
	}
	
	public virtual bool isUnlock (HeroData heroData)
	{
		// A skill is unlocked once the hero's level reaches unlockLv, so level 5 against unlockLv
		// 5 returns true.
		return heroData.lv >= unlockLv;
	}
}
