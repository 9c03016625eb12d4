/*
 * Drives the battle pause and defeat dialog and the scene-change buttons around it. Start fills
 * defeatHash (hint text by type) and typeHash (level number to hint type), which the two dialog
 * methods use to set the text and choose what the extra button does. Pausing saves the time scale
 * before zeroing it and swaps the button the back-button listener presses. The leave-battle
 * handlers each clear enemies and heroes, reset the time scale to 1, clear the paused flag and
 * mark the battle ended before fading scenes.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

[System.Serializable]
public class ButtonHandler : MonoBehaviour {
	public GameObject pauseDialog;
	public GameObject continueButton;
	public GameObject retryButton;
	public SpriteText infoTxt;
	public SpriteText merchantsTxt;
	public UIButton merchantsBtn;
	public SpriteText merchantsBtnDec;
	
	/// <summary>
	/// Time scale in force before pause() zeroed it, so resuming returns to that speed rather than
	/// to 1.
	/// </summary>
	private double previousTimescale;
	private Hashtable defeatHash;
	private Hashtable typeHash;
	public BackButtonListener backButtonListener;
	
	public UIButton quitButton;
	public UIButton pauseButton;

	public ButtonHandler() {
		this.defeatHash = new Hashtable();
		this.typeHash = new Hashtable();
	}
	
	public void Start () {
		XmlNodeList defeatMsg = GData.getDefeatStr();
		for (int i=0;i<defeatMsg.Count;i++) {
			XmlNode defeatNode = defeatMsg[i];
			string levelRange = defeatNode.Attributes["num"].Value;
			string dec = defeatNode.InnerText;
			string hintType = defeatNode.Attributes["type"].Value;
			Debug.Log("defeatDec <----> " + dec);
			if (hintType == "tryAgain") {
				defeatHash["tryAgain"]=dec;
			}else if(hintType == "back") {
				defeatHash["back"] = dec;
			}else {
				// Other hint types carry a level range in num, split at the underscore. For
				// example, num="3_5" with type "team" maps levels 3, 4 and 5 to "team". A value
				// without an underscore, or with non-numbers, makes number[1] or int.Parse throw.
				string[] number = levelRange.Split("_"[0]);
				string numberA = number[0];
				Debug.Log(number.Length + " <-----> " + numberA);
				string numberB = number[1];
				int numSt = int.Parse(numberA);
				int numEd = int.Parse(numberB);
				defeatHash[hintType] = dec;
				for (int j=numSt;j<=numEd;j++) {
					typeHash[j]=hintType;
				}	
			}		
		}
		// Hides the pause dialog at startup. This must come after the loop because showPauseBtns
		// reads defeatHash["back"].
		showPauseBtns(false);
	}
	public void loadBattleScene() {
		bool noHeroSelected = true;
		for (int i = 0; i < UserInfo.heroDataList.length; ++i) {
			HeroData heroData = UserInfo.heroDataList[i] as HeroData;
			if (heroData.isSelect) {
				noHeroSelected = false;
				break;
			}
		}
		// Leaves the scene only when at least one hero in heroDataList is selected; otherwise the
		// call does nothing.
		if (!noHeroSelected) {
			SaveManage.loadLevel = "Start 1";
			Application.LoadLevel ("Loading");
		}
	}
	public void gotoToEquip () {
		CacheMgr.loadScene(GotoProxy.EQUIP);
		GotoProxy.fadeInScene(GotoProxy.EQUIP);
	}
	
	public void gotoToBattleScene () {
		GotoProxy.fadeInScene(GotoProxy.BATTLESCENE);
	}
	
	public void gotoToSkill () {
		GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
	}
	
	private void sendRaidResultMsg (bool success) {
		Debug.Log("raid result" + success);
		RaidManager.finishPath(success);
	}
	
	public void jumpToRaidList () {
		GData.jumpingToRaidlist = true;
		CacheMgr.loadScene(GotoProxy.FRIEND_LIST);
		GotoProxy.fadeInScene(GotoProxy.FRIEND_LIST);
	}
	
	public void battleGotoToMain () {
		if (HeroMgr.heroHash.Count > 0) {
			ArrayList curLv = MapMgr.getCurrentLevel();
			// Integer percentage of heroes still alive, so 2 of 3 gives 66. levelUsedHeroes must
			// not be empty here, or this divides by zero.
			int aliveHeroPercent = HeroMgr.heroHash.Count*100 / TrackDMgr.levelUsedHeroes.Count;
			int rlvCount = LevelMgr.reliveCount - UserInfo.instance.getRelive();
			int cdCount = LevelMgr.clearCDCount - UserInfo.instance.getClearCD();
			ArrayList skArray = SkillIcon.getSkillUser();
			// Joins curLv[1] with the zero-based wave index as digits, so level 4 on wavesCurrent
			// 13 gives 412.
			int lvParam = int.Parse(curLv[1] + "" + (LevelMgr.wavesCurrent - 1));
			// When the zero-based wave has one digit, a "0" is inserted so the wave always takes two
			// digits; from wave index 10 on no padding is added.
			if (((LevelMgr.wavesCurrent - 1)+"").Length == 1) {
				// For level 4 on wavesCurrent 3 this gives 402 instead of 42.
				lvParam = int.Parse(curLv[1] + "0" + (LevelMgr.wavesCurrent - 1));
			}
			TrackDMgr.instance.levelComplete(System.Convert.ToInt32(curLv[0]), lvParam, aliveHeroPercent, false, 0, 0, rlvCount, cdCount, System.Convert.ToInt32(curLv[3]), skArray, 1);
		}
		AchievementManager.resetAchievement("10_WINS_IN_A_ROW");
		Time.timeScale = 1;
		GData.paused = false;
		
		EnemyMgr.clear();
		HeroMgr.clear();
		
		GData.isBattleEnd = true;
		
		// A raid exit is reported as a failed path before returning to the raid list; otherwise
		// the map opens.
		if (GData.isRaidBattle) {
			GData.isRaidBattle = false;
			sendRaidResultMsg(false);
			jumpToRaidList();
		}else {
			GotoProxy.fadeInScene(GotoProxy.MAP);
			BattleShipBtnScript.isBack = true;
		}
	}
	public void skillSceneGotoMain () {
		Time.timeScale = 1;
		GData.paused = false;
		GotoProxy.fadeInScene(GotoProxy.ARMORY);
	}
	
	public void toggleConsole () {
		ConsoleObj.instance.toggleView();
	}
	
	public void showPauseBtns (bool isPausing) {
		// Nothing is touched unless pauseDialog is assigned. The pause layout places the back text
		// at (0, 4), hides retry and merchant, and shows continue only while pausing.
		if (pauseDialog) {
			pauseDialog.SetActiveRecursively(isPausing);
			infoTxt.Text = (string)this.defeatHash["back"];
			int y = 4 ;
			Vector3 textPositionY = infoTxt.gameObject.transform.localPosition;
			textPositionY.y = y;
			infoTxt.gameObject.transform.localPosition = textPositionY;
			
			int x = 0;
			Vector3 textPositionX = infoTxt.gameObject.transform.localPosition;
			textPositionX.x = x;
			infoTxt.gameObject.transform.localPosition = textPositionX;
			merchantsTxt.Text = "";
			
			this.retryButton.active = false;
			this.merchantsBtn.gameObject.SetActiveRecursively(false);
			this.continueButton.active = isPausing;
		}
	}
	
	public void showDefeatWindow(bool isPausing) {
		if (pauseDialog) {
			// The dialog is shown whatever isPausing is; that argument only decides whether the
			// retry and merchant buttons appear.
			pauseDialog.SetActiveRecursively(true);
			infoTxt.Text = (string)this.defeatHash["tryAgain"];
			string defeatDec;
			
			int y = 96 ;
			Vector3 textPositionY = infoTxt.gameObject.transform.localPosition;
			textPositionY.y = y;
			infoTxt.gameObject.transform.localPosition = textPositionY;
			int x = 17 ;
			Vector3 textPositionX = infoTxt.gameObject.transform.localPosition;
			textPositionX.x = x;
			infoTxt.gameObject.transform.localPosition = textPositionX;
			this.merchantsBtn.gameObject.SetActiveRecursively(isPausing);
			this.retryButton.active = isPausing;
			this.continueButton.active = false;
			
			defeatDec = null;
			// Levels marked "team" get a change-team button only when the current planet is
			// GData.FIRE. Every other case, including levels with no entry, gets the merchant
			// button and the defeatHash["merchant"] text.
			if (typeHash.ContainsKey(GData.currentLevel)) {
				string type = (string)typeHash[GData.currentLevel];
				if (type == "team" && GData.currentPlanet == GData.FIRE) {
					//gotoEditTeam
					merchantsBtnDec.Text = "CHANGE TEAM";
					// The button calls its target by method name, so gotoEditTeam and
					// gotoToMerchant must keep these names.
					merchantsBtn.scriptWithMethodToInvoke = this;
					merchantsBtn.methodToInvoke = "gotoEditTeam";
					defeatDec = (string)defeatHash[type];
				}else {
					defeatDec = (string)defeatHash["merchant"];
					merchantsBtnDec.SetCharacterSize(25);
					merchantsBtnDec.Text = "MERCHANT";
					merchantsBtn.scriptWithMethodToInvoke = this;
					merchantsBtn.methodToInvoke = "gotoToMerchant";
				}
			}else {
				defeatDec = (string)defeatHash["merchant"];
				merchantsBtnDec.SetCharacterSize(25);
				merchantsBtnDec.Text = "MERCHANT";
				merchantsBtn.scriptWithMethodToInvoke = this;
				merchantsBtn.methodToInvoke = "gotoToMerchant";
			}
			merchantsTxt.Text = defeatDec;
			
			if (GData.isRaidBattle) retryButton.active = false;
		}
	}
	public void gotoEditTeam() {
		EnemyMgr.clear();
		HeroMgr.clear();
		
		Time.timeScale = 1;
		GData.paused = false;
		GData.isBattleEnd = true;
		GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
	}
	public void gotoToMerchant() {
		EnemyMgr.clear();
		HeroMgr.clear();
		
		Time.timeScale = 1;
		GData.paused = false;
		GData.isBattleEnd = true;
		CacheMgr.loadScene(GotoProxy.MERCHANT);
		GotoProxy.fadeInScene(GotoProxy.MERCHANT);
	}
	public void tryAgainHandler() {
		EnemyMgr.clear();
		HeroMgr.clear();
		
		Time.timeScale = 1;
		GData.paused = false;
		GData.isBattleEnd = true;
		GotoProxy.fadeInScene(GotoProxy.BATTLESCENE);
	}
	
	public void gotoMain () {
		GotoProxy.fadeInScene(GotoProxy.MAIN_MENU);
	}
	
	/// <summary>
	/// Each call toggles the pause. The first call freezes time and routes the back button to
	/// quitButton; the next restores the saved scale and routes it to pauseButton.
	/// </summary>
	public void pause () {
		if (!GData.paused) {
			previousTimescale = Time.timeScale;
			Time.timeScale = 0;
			showPauseBtns(true);
			GData.paused = true;
			backButtonListener.virtualBackButton = quitButton;
		}else {
			Time.timeScale = (float)previousTimescale;
			showPauseBtns(false);
			GData.paused = false;
			backButtonListener.virtualBackButton = pauseButton;
		}
	}
	
	/// <summary>
	/// Only going to the background is handled, and not once the battle is ending or over. Coming
	/// back leaves the game paused until pause() runs.
	/// </summary>
	public void OnApplicationPause(bool pause) {
		if (pause == true) {
			if (!GData.isEnding && !GData.isBattleEnd) {
				if (!GData.paused) {
					previousTimescale = Time.timeScale;
					Time.timeScale = 0;
					showPauseBtns(true);
					GData.paused = true;
					backButtonListener.virtualBackButton = quitButton;
				}
				showPauseBtns(GData.paused);
			}
		}
	}
	
	public void Update () {
	}
}
