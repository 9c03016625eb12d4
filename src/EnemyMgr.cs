using System.Collections;

/// <summary>
/// The enemies on the field, each under its own key. An enemy joins on initData and relive and
/// leaves when it dies.
/// </summary>
[System.Serializable]
public class EnemyMgr
{
	[System.NonSerialized]
	public static Hashtable enemyHash = new Hashtable();

	public static void clear() {
		enemyHash.Clear();
	}
}
