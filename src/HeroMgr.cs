using System.Collections;

/// <summary>
/// The heroes on the field, keyed by hero type. A hero joins on initData and leaves when it dies.
/// </summary>
[System.Serializable]
public class HeroMgr
{
	[System.NonSerialized]
	public static Hashtable heroHash = new Hashtable();

	public static void clear() {
		heroHash.Clear();
	}

	// A random living hero, or null when none is on the field; drawn in type order, so a seed gives one outcome.
	public static Hero getRandomHero() {
		ArrayList types = new ArrayList();
		foreach (DictionaryEntry entry in heroHash) {
			Hero hero = (Hero)entry.Value;
			if (hero != null && !hero.isDead)
				types.Add(entry.Key);
		}
		if (types.Count == 0)
			return null;
		types.Sort();
		return (Hero)heroHash[types[UnityEngine.Random.Range(0, types.Count)]];
	}
}
