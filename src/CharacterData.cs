/*
 * Holds one fighter's stats, filled from a Hashtable by key. Character.initProperty copies them
 * through the virtual getters, so a subclass that overrides a getter changes what the fighter
 * gets.
 */
using System;
using System.Collections;

/// <summary>
/// Stats of one fighter. Enemies are built from an EnemyDataLib entry; HeroData derives from it.
/// </summary>
[Serializable]
public class CharacterData
{
	public string type;
	public bool isDead;
	public int range;
	public int cstk;
	public int evd;
	public int stk;
	public int dropCoins;
	public int dropExp;
	protected int hp;
	protected int atk;
	protected int def;
	protected int mspd;
	protected float aspd;

	protected CharacterData()
	{
	}

	/// <summary>
	/// A missing numeric key converts to 0 and a missing "type" leaves type null. Range is not read
	/// here, so it stays 0 and Character falls back to MELEE_RANGE.
	/// </summary>
	public CharacterData(Hashtable h)
	{
		type = (string)h["type"];
		hp = Convert.ToInt32(h["hp"]);
		atk = Convert.ToInt32(h["atk"]);
		def = Convert.ToInt32(h["def"]);
		mspd = Convert.ToInt32(h["mspd"]);
		aspd = Convert.ToSingle(h["aspd"]);
		cstk = Convert.ToInt32(h["cstk"]);
		evd = Convert.ToInt32(h["evd"]);
		stk = Convert.ToInt32(h["stk"]);
		dropCoins = Convert.ToInt32(h["dropCoins"]);
		dropExp = Convert.ToInt32(h["dropExp"]);
	}

	public virtual int maxHp { get { return hp; } }

	public virtual int attack { get { return atk; } }

	public virtual int defense { get { return def; } }

	public virtual int moveSpeed { get { return mspd; } }

	public virtual float attackSpeed { get { return aspd; } }
}
