using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The levels of the planets (planetAInfo: a JSON array of entries with planet, level, energy and
/// waves, each wave a list of enemy types) and the counts a battle reports. On the battle scene it
/// runs the current level: sends in its waves one after another (prefab "enemies/TYPE", stats from
/// EnemyDataLib times the difficulty modifier), sets each idle enemy on a hero (EnemyAI), and ends
/// the battle: all waves beaten is a victory (coins, experience and a drop), all heroes down a defeat.
/// </summary>
[Serializable]
public class LevelMgr : MonoBehaviour
{
	[NonSerialized]
	public static string planetAInfo = string.Empty;
	// Relive and clear-cooldown pills held when the level began.
	[NonSerialized]
	public static int reliveCount;
	[NonSerialized]
	public static int clearCDCount;
	// The wave being fought, from 1.
	[NonSerialized]
	public static int wavesCurrent;
	// Heroes fallen in this level, the last one first back with a relive pill.
	[NonSerialized]
	public static UnityScript.Lang.Array deadHeroes = new UnityScript.Lang.Array();

	private static ArrayList levelList;
	private static string levelListSource;

	// The entry of a level of a planet, or null.
	public static Hashtable getLevelInfo(int level, string planet) {
		if (levelList == null || !ReferenceEquals(levelListSource, planetAInfo)) {
			levelListSource = planetAInfo;
			levelList = planetAInfo.Length > 0 ? MiniJSON.jsonDecode(planetAInfo) as ArrayList : null;
		}
		if (levelList == null)
			return null;
		foreach (object item in levelList) {
			Hashtable entry = item as Hashtable;
			if (entry != null && (string)entry["planet"] == planet && Convert.ToInt32(entry["level"]) == level)
				return entry;
		}
		return null;
	}

	// True when the level is known and every resource that must be on the device is cached.
	public static bool checkLevelResource(int level, string planet) {
		if (getLevelInfo(level, planet) == null)
			return false;
		if (CacheMgr.mustBeData == null)
			return true;
		foreach (DictionaryEntry res in CacheMgr.mustBeData) {
			if (!CacheMgr.isSaveToLocal((string)res.Key, res.Value + string.Empty, false))
				return false;
		}
		return true;
	}

	public AlertBattleEnd alertBattleEnd;
	public ButtonHandler buttonHandler;

	// Where the enemies of a wave come in, in turn.
	private static Vector2[] SPAWN = { new Vector2(420f, 60f), new Vector2(480f, -40f), new Vector2(540f, 120f), new Vector2(600f, -100f) };

	private ArrayList waves;
	private int coins;
	private int exp;
	private EnemyAI ai = new EnemyAI();

	public virtual void Awake() {
		deadHeroes = new UnityScript.Lang.Array();
		wavesCurrent = 0;
		reliveCount = UserInfo.instance.getRelive();
		clearCDCount = UserInfo.instance.getClearCD();
		// Enemies and heroes left over from a scene that ended without clearing them.
		EnemyMgr.clear();
		foreach (object type in new ArrayList(HeroMgr.heroHash.Keys)) {
			if ((Hero)HeroMgr.heroHash[type] == null)
				HeroMgr.heroHash.Remove(type);
		}
		GData.isBattleEnd = false;
		MsgCenter.instance.addListener(MsgCenter.FALL_DOWN, onFallDown);
		MsgCenter.instance.addListener(MsgCenter.COPY_HERO_DEAD, onFallDown);
	}

	public virtual void Start() {
		Hashtable info = getLevelInfo(GData.currentLevel, GData.currentPlanet);
		waves = info == null ? new ArrayList() : (ArrayList)info["waves"];
		nextWave();
	}

	public virtual void OnDestroy() {
		MsgCenter.instance.removeListener(MsgCenter.FALL_DOWN, onFallDown);
		MsgCenter.instance.removeListener(MsgCenter.COPY_HERO_DEAD, onFallDown);
	}

	private void nextWave() {
		if (GData.isBattleEnd || wavesCurrent >= waves.Count)
			return;
		ArrayList wave = (ArrayList)waves[wavesCurrent++];
		// Enemies are as strong as the difficulty (and, in a raid, the planet) makes them.
		float strength = GData.difficultyModifier[GData.difLevel - 1];
		if (GData.isRaidBattle && GData.raidModifier[GData.currentPlanet] != null)
			strength *= (float)GData.raidModifier[GData.currentPlanet];
		for (int i = 0; i < wave.Count; i++) {
			string type = (string)wave[i];
			Hashtable stats = (Hashtable)((Hashtable)EnemyDataLib.lib[type]).Clone();
			foreach (string key in new string[] { "hp", "atk", "def" })
				stats[key] = (int)(Convert.ToInt32(stats[key]) * strength);
			Vector2 p = SPAWN[i % SPAWN.Length];
			GameObject obj = (GameObject)Instantiate(Resources.Load("enemies/" + type), new Vector3(p.x, p.y, GData.objLayer), transform.rotation);
			((Enemy)obj.GetComponent("Enemy")).initData(new CharacterData(stats));
		}
	}

	public virtual void Update() {
		if (GData.isBattleEnd || alive(HeroMgr.heroHash) == 0)
			return;
		foreach (Enemy enemy in new ArrayList(EnemyMgr.enemyHash.Values)) {
			if (!enemy.isDead && enemy.getTarget() == null && enemy.abnormalState == Character.ABNORMAL_NUM.NORMAL) {
				ai.character = enemy;
				ai.run();
			}
		}
	}

	private static int alive(Hashtable fighters) {
		int n = 0;
		foreach (Character c in fighters.Values) {
			if (c != null && !c.isDead)
				n++;
		}
		return n;
	}

	public virtual void onFallDown(Message msg) {
		Character fallen = msg.sender as Character;
		if (GData.isBattleEnd || fallen == null)
			return;
		if (fallen is Enemy) {
			coins += fallen.data.dropCoins;
			exp += fallen.data.dropExp;
			if (alive(EnemyMgr.enemyHash) > 0)
				return;
			if (wavesCurrent < waves.Count)
				Invoke("nextWave", 1f);
			else
				victory();
		}
		else if (alive(HeroMgr.heroHash) == 0) {
			defeat();
		}
		// The first hero to fall while a relive pill is at hand: the resurrection tutorial points at the pill.
		else if (UserInfo.instance.getRelive() > 0 && TutorialUI.instance.isShowTutorial(TutorialUI.USE_RESURRECTION)) {
			TutorialUI.instance.startResurrectionTutorial();
			TutorialUI.instance.resurrectionStep1(new Callback(pointAtRelivePill));
		}
	}

	private void pointAtRelivePill() {
		GameObject pill = GameObject.Find("ItemIconsRL");
		if (pill != null && TutorialUI.instance.isInReserrectionTutorial())
			TutorialUI.instance.resurrectionStep2(new UnityScript.Lang.Array((Vector2)pill.transform.position));
	}

	// The skill tutorial's first step leads to the skill screen.
	private void toSkillScreen() {
		EnemyMgr.clear();
		HeroMgr.clear();
		Time.timeScale = 1;
		GData.paused = false;
		NavMenu.SenceStack(GotoProxy.COMBINED_ARMORY);
		GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
	}

	private void victory() {
		GData.isBattleEnd = true;
		// The last level of the last planet: the map then unlocks the next difficulty.
		GData.isEnding = GData.currentPlanet == GData.ASTEROID && GData.currentLevel == 13;
		MsgCenter.instance.dispatch(new Message(MsgCenter.LEVEL_VICTORY, this));
		// False once the level has been won too often lately: no drop then.
		bool rewarded = MapMgr.checkUnlockLevel();
		UserInfo.instance.addCoins(coins);
		bool level5 = false;
		foreach (HeroData hero in UserInfo.heroDataList) {
			if (!hero.isSelect)
				continue;
			int lv = hero.lv;
			hero.addExp(exp);
			level5 |= lv < 5 && hero.lv >= 5;
		}
		UserInfo.instance.saveAllheroes();
		EquipData drop = null;
		if (rewarded) {
			// An item worth up to 500 coins a level.
			drop = EquipFactory.getRandomItem(0, GData.currentLevel * 500);
			UserInfo.instance.savePackage();
		}
		AchievementManager.incrAchievement("10_WINS_IN_A_ROW");
		track(true);
		alertBattleEnd.gameObject.SetActiveRecursively(true);
		alertBattleEnd.showAlert(coins, drop);
		// A hero of the team at level 5: the skill tutorial, once.
		if (level5 && TutorialUI.instance.isShowTutorial(TutorialUI.SKILL)) {
			TutorialUI.instance.startSkillTutorial();
			TutorialUI.instance.skillStep1(new Callback(toSkillScreen));
		}
	}

	private void defeat() {
		GData.isBattleEnd = true;
		MapMgr.loseUnLevel();
		AchievementManager.resetAchievement("10_WINS_IN_A_ROW");
		track(false);
		buttonHandler.showDefeatWindow(true);
	}

	private void track(bool win) {
		ArrayList curLv = MapMgr.getCurrentLevel();
		int used = TrackDMgr.levelUsedHeroes.Count;
		TrackDMgr.instance.levelComplete(Convert.ToInt32(curLv[0]), Convert.ToInt32(curLv[1]), used == 0 ? 0 : alive(HeroMgr.heroHash) * 100 / used, win, coins, exp,
			reliveCount - UserInfo.instance.getRelive(), clearCDCount - UserInfo.instance.getClearCD(), Convert.ToInt32(curLv[3]), SkillIcon.getSkillUser(), 0);
	}
}
