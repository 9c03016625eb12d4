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

	// A random living hero, or null when none is on the field.
	public static Hero getRandomHero() {
		if (heroHash.Count == 0)
			return null;
		int index = UnityEngine.Random.Range(0, heroHash.Count);
		foreach (DictionaryEntry entry in heroHash) {
			if (index-- == 0)
				return (Hero)entry.Value;
		}
		return null;
	}
}
