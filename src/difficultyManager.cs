/// <summary>
/// The highest difficulty unlocked: 1 normal, 2 nightmare, 3 hell. Kept in the save.
/// </summary>
public class difficultyManager
{
	public static int maxDifficulty = 1;

	public static void loadDifficultySettings() {
		maxDifficulty = SaveGameManager.instance().HasKey("maxDifficulty") ? SaveGameManager.instance().GetInt("maxDifficulty") : 1;
	}

	public static void unlockNextDifficulty() {
		if (maxDifficulty >= 3) return;
		maxDifficulty++;
		SaveGameManager.instance().SetInt("maxDifficulty", maxDifficulty);
		MapMgr.clearPlaneMgr();
	}
}
