/*
 * Builds the end-of-battle panel. Start looks up the checkpoint after the one just played to
 * decide whether the next-level button shows a fuel cost. It then wires the home, next and equip
 * buttons to this component's methods by name. showAlert fills in the reward text and icon. Start
 * sets energyNum and fuelLack, and gotaToNextPanel reads them, so Start must run before the next
 * button is pressed. Each exit path clears the enemy and hero managers, restores Time.timeScale
 * and marks the battle as ended before changing scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AlertBattleEnd : MonoBehaviour {	
	
	public SpriteText tipsTxt;
	public SpriteText qName;
	public SimpleSprite equipIcon;
	
	public UIButton homeBtn;
	public UIButton nextBtn;
	public SpriteText nextFuelText;
	public UIButton equioBtn;

	public GameObject nextFuelIco;
	public SpriteText nextDec;
	
	private int energyNum;
	private bool fuelLack;

	
	public virtual void  Start (){
		string planet = GData.currentPlanet;
		int lv = GData.currentLevel;
		// Both lists are keyed by planet name and indexed by level. For example, after finishing
		// level 3 the next level's fuel cost is read from levelEnergyList[3].
		ArrayList levelEnergyList = MapMgr.energyHash[planet] as ArrayList;
		ArrayList levelLvList = MapMgr.mapLevelLv[planet] as ArrayList;
		// When the finished level is the planet's last one, the else branch hides the next button
		// instead.
		if(lv < levelLvList.Count)
		{
			//skip the lv 8
			if(lv == 7)
				lv ++;
			// GData.currentLevel is set to the next level only long enough for getCheckpoint to
			// return that level's checkpoint, then restored. The rest of the battle-end flow still
			// sees the level that was played.
			int finishedLevel = GData.currentLevel;
			
			GData.currentLevel = lv + 1;
			Checkpoint cp = MapMgr.getCheckpoint();
			GData.currentLevel = finishedLevel;
			if ( ! cp.getIsLock()){
				
				energyNum = System.Convert.ToInt32(levelEnergyList[lv]);
				nextFuelText.Text = energyNum + "";
				// fuelLack stays false in the locked branch, where energyNum also stays 0, so
				// gotaToNextPanel would then spend no fuel.
				if(UserInfo.instance.getFuel() < energyNum)
					fuelLack = true;
			}
			else
			{
				nextFuelText.gameObject.SetActiveRecursively(false);
				nextFuelIco.SetActiveRecursively(false);
				nextDec.SetCharacterSize(20);
				nextDec.maxWidth = 200;
				nextDec.gameObject.transform.localPosition = new Vector3(-54.05f,9.03f,-1);
				nextDec.Text = "NEXT LEVEL";
			}
		}
		else
		{
			nextFuelText.gameObject.SetActiveRecursively(false);
			nextBtn.gameObject.SetActiveRecursively(false);
			// With the next button hidden, the home button is moved 102 units to the right.
			float homeBtnPosX = homeBtn.transform.position.x + 102;
			Vector3 homeBtnPos = homeBtn.transform.position;
				homeBtnPos.x = homeBtnPosX;
			homeBtn.transform.position = homeBtnPos;
		}
		 	
		// UIButton calls the method named by the methodToInvoke string on
		// scriptWithMethodToInvoke. Renaming gotoToMainMenu, gotaToNextPanel or gotoToEquip needs
		// these strings changed too.
		homeBtn.scriptWithMethodToInvoke = this;
		
		homeBtn.methodToInvoke = "gotoToMainMenu" ; 
		
		nextBtn.scriptWithMethodToInvoke = this;
		nextBtn.methodToInvoke = "gotaToNextPanel";
		
		equioBtn.scriptWithMethodToInvoke = this;
		equioBtn.methodToInvoke = "gotoToEquip";
		
		// If a BackButtonListener object exists, the device back button is mapped to the next
		// button.
		GameObject back = GameObject.Find("BackButtonListener");
		if ( back){
			BackButtonListener backButtonListener = (BackButtonListener)back.GetComponent("BackButtonListener");
			if(backButtonListener)
				backButtonListener.virtualBackButton = nextBtn;
		}
	}
	
	public virtual void  jumpToRaidList (){
		// The flag is set before the friend list scene loads.
		GData.jumpingToRaidlist = true ;
		CacheMgr.loadScene(GotoProxy.FRIEND_LIST);
		GotoProxy.fadeInScene(GotoProxy.FRIEND_LIST);
	}
	
	public virtual void  gotoToEquip (){
        EnemyMgr.clear();
        HeroMgr.clear();
        Time.timeScale = 1;
		GData.paused = false ;
		GData.isBattleEnd = true;
		CacheMgr.loadScene(GotoProxy.ARMORY);
		// The armory is pushed onto NavMenu's scene stack as well as faded in.
		NavMenu.SenceStack(GotoProxy.ARMORY);
		GotoProxy.fadeInScene(GotoProxy.ARMORY);
	}
	
	public virtual void  gotoToMainMenu (){
        EnemyMgr.clear();
        HeroMgr.clear();
        Time.timeScale = 1;
		GData.paused = false ;
		GData.isBattleEnd = true;
		
		// A raid battle reports success through RaidManager.finishPath(true) and returns to the
		// friend list. Any other battle returns to the map.
		if(GData.isRaidBattle){
			GData.isRaidBattle = false ;
			sendRaidResultMsg(true) ;
			BattleShipBtnScript.isBack = false;
			jumpToRaidList() ;
		}
		else{
		   
			GotoProxy.fadeInScene(GotoProxy.MAP);
			GotoProxy.setSceneName(GotoProxy.MAP);
			BattleShipBtnScript.isBack = true;
		}
	}
	
	
	/// <summary>
	/// Only the coins text is set when equipD is null. When id is 0, the item icon's parent, the
	/// name and the equip button are hidden.
	/// </summary>
	public virtual void  showAlert ( int coins  ,   EquipData equipD  ){
		tipsTxt.Text = ""+coins+" Coins" ;
		if(equipD != null)
			if(equipD.id != 0)
			{
				if(equipD.type == "POTION_A")
					qName.Text = "Recharge";
				else if(equipD.type == "POTION_B")
					qName.Text = "Resurrection Pill";
				else if(equipD.type == "FUEL")
					qName.Text = "25 Dropship fuel rods";
				else if(equipD.type == "ChestBox")
					qName.Text = "Spoils of War Chest";
				else if(equipD.type == "ChestBoxKey")
					qName.Text = "Chest Key";
				else
					qName.Text = equipD.QName;

	
	
				// Chest, key and potion rewards cannot be equipped, so the equip button is hidden
				// and the icon is moved to a fixed spot.
				if(equipD.type == EquipData.CHESTBOX || equipD.type == EquipData.CHESTBOXKEY || equipD.type == MerchandiseItem.POTION_A || equipD.type == MerchandiseItem.POTION_B)
				{
					equipIcon.gameObject.transform.position = new Vector3(5.66f,-24.24f,equipIcon.gameObject.transform.position.z);
					equioBtn.gameObject.SetActiveRecursively(false);
				}
				equipIcon.gameObject.renderer.material.mainTexture = Resources.Load("itemIcons/"+equipD.iconID) as Texture;
			}
			else
			{
				equipIcon.gameObject.transform.parent.gameObject.SetActiveRecursively(false);
				equioBtn.gameObject.SetActiveRecursively(false);
				qName.gameObject.SetActiveRecursively(false);
			}

	}
	
	/// <summary>
	/// Fuel variant, with a fixed name and icon and no equip button.
	/// </summary>
	public virtual void  showAlert ( int coins  ){
		tipsTxt.Text = ""+coins+" Coins" ;
		qName.Text = "Fuel";
		equipIcon.gameObject.transform.position = new Vector3(5.66f,-24.24f,equipIcon.gameObject.transform.position.z);
		equioBtn.gameObject.SetActiveRecursively(false);
		equipIcon.gameObject.renderer.material.mainTexture = Resources.Load("itemIcons/fuel") as Texture;
	}
	
	public virtual void  gotaToNextPanel (){
		// Without the fuel for the next level the player goes back to the map, where landing asks
		// for it.
		if(fuelLack){
			gotoToMainMenu();
			return;
		}
		Time.timeScale = 1;
		GData.paused = false ;
		GData.isBattleEnd = true;
        EnemyMgr.clear();
        HeroMgr.clear();
		// Level 7 jumps straight to 9, matching the skip in Start.
		if(GData.currentLevel == 7)
			GData.currentLevel += 2;
		else
			GData.currentLevel ++;
		// This is now the checkpoint of the level about to be played.
		Checkpoint cp = MapMgr.getCheckpoint();
		cp.setIsLock(true);
		// The fuel cost stored by Start is spent before saving map info.
		UserInfo.instance.consumeFuel(energyNum);
		UserInfo.instance.saveMapInfo();
		
		// If the level's resources are missing, a high-priority download starts and the loading
		// scene is shown instead of the battle.
		if(!LevelMgr.checkLevelResource(GData.currentLevel,GData.currentPlanet))
		{
			GData.isGotoBattleDLC = true;
			CacheMgr.instance.downloadHighPriorityRes();	
			GotoProxy.fadeInScene(GotoProxy.LOADING_ASSETS);
		}
		else
		   GotoProxy.fadeInScene(GotoProxy.BATTLESCENE);
		
    }
	
	 
	
	
	private void sendRaidResultMsg (bool  success  ){
		 
		RaidManager.finishPath(success) ;
	  
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
	}
	
	
}
