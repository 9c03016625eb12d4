using System;

/// <summary>
/// An active skill a hero takes into battle: skillName is the SkillManager function to call,
/// coolDown the seconds between casts and cdTime the seconds left before the next one.
/// </summary>
[Serializable]
public class SkillData
{
	public string skillName;
	public int coolDown;
	public float cdTime;

	public SkillData(string name, int cd)
	{
		skillName = name;
		coolDown = cd;
	}

	/// <summary>
	/// Clears the cooldown, so the skill can be cast at once.
	/// </summary>
	public virtual void reset()
	{
		cdTime = 0;
	}
}
