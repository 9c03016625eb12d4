/*
 * Builds the armory repair screen and acts on its buttons. Awake binds four UIButtons to this
 * object's methods by name, fills tempList through test, spawns one icon panel per item at fixed
 * positions and selects the first one. armoryIconDown stores the selected panel and fills in the
 * large icon, name and description. repairAllBtnDown restores every listed item for credits.
 * repairBtnDown starts a timed repair on the selected item for coins, and the panel finishes that
 * repair later by comparing times.
 */
using UnityEngine;

[System.Serializable]
public class ArmoryRepairManager : MonoBehaviour {
	public GameObject repairAllBtn;
	public GameObject repairBtn;
	public GameObject getCreditsBtn;
	public GameObject backBtn;
	public GameObject armoryIcon;
	public GameObject armoryNameLable;
	public GameObject armoryDescriptionLable;
	public GameObject moneyLable;
	public GameObject repairArmoryPrefab;

	[HideInInspector]
	public ArmoryIconPanel armoryIconPanel ;
	[HideInInspector]
	public SpriteText armoryNameLableInfo;
	[HideInInspector]
	public SpriteText armoryDescriptionLableInfo;
	[HideInInspector]
	public SpriteText moneyLableInfo;
	/// <summary>
	/// Starts out empty and is filled by test. Entry i is shown at tempPosition[i].
	/// </summary>
	public UnityScript.Lang.Array tempList = new EquipData[0];
	/// <summary>
	/// Six slots in two columns (x 110 and 350) and three rows (y 70, -50, -170). The spawn loop
	/// reads one slot per tempList entry, so it depends on tempList having no more than six
	/// entries.
	/// </summary>
	public UnityScript.Lang.Array tempPosition = new Vector3 [] {new Vector3(110, 70, -100),new Vector3(350, 70, -100),
													   new Vector3(110, -50, -100),new Vector3(350, -50, -100),
													   new Vector3(110, -170, -100),new Vector3(350, -170, -100)
													   };
	
	public virtual void Awake (){
		armoryNameLableInfo = (SpriteText)armoryNameLable.GetComponent("SpriteText");
		armoryDescriptionLableInfo = (SpriteText)armoryDescriptionLable.GetComponent("SpriteText");
		moneyLableInfo = (SpriteText)moneyLable.GetComponent("SpriteText");
		UIButton ub = null;
		ub = (UIButton)repairAllBtn.GetComponent("UIButton");
		// The methodToInvoke strings must match the method names in this class exactly, because
		// the button is bound by name and not by a compiled reference.
		ub.scriptWithMethodToInvoke = this;
		ub.methodToInvoke="repairAllBtnDown";
		
		ub = (UIButton)repairBtn.GetComponent("UIButton");
		ub.scriptWithMethodToInvoke = this;
		ub.methodToInvoke="repairBtnDown";
		
		ub = (UIButton)getCreditsBtn.GetComponent("UIButton");
		ub.scriptWithMethodToInvoke = this;
		ub.methodToInvoke="getCreditsBtnDown";
		
		ub = (UIButton)backBtn.GetComponent("UIButton");
		ub.scriptWithMethodToInvoke = this;
		ub.methodToInvoke="backBtnDown";
		// Must run before the loop, because the loop spawns one panel for each entry that test
		// pushes.
		test();
		for(int i=0; i<tempList.length; ++i){
		   EquipData eqd = (EquipData)tempList[i];
		   GameObject iconPanel = (GameObject)Instantiate(repairArmoryPrefab, (Vector3)tempPosition[i], transform.rotation);
		   ArmoryIconPanel aip = (ArmoryIconPanel)iconPanel.GetComponent("ArmoryIconPanel"); 
		   // Instantiate runs the new panel's Awake at once, but its Start runs later, so
		   // equipData is set in time for Start to read it.
		   aip.equipData = eqd;
		   if(i==0){
			  // Selects the first item so the detail labels are filled as soon as the screen
			  // opens.
			  aip.fingerDownHandler();	
		   }		
		}	
		
	}
	
	public virtual void test (){
		EquipFactory.init();
		for(int i=0; i<6; i++){
		  EquipData eqd = (EquipData)EquipFactory.lib[i];
		  // Gives each test item a different durability. With maxDurability 100, i = 0 gives 0
		  // ("Need Repair"), i = 1 gives 30, and i = 5 gives 150 % 100 = 50.
		  eqd.currentDurability = i*30 % eqd.maxDurability;
		  eqd.repairStartTime = 0;
		  tempList.Push(EquipFactory.lib[i]);
		}
	} 

	public virtual void Start (){
	  moneyLableInfo.Text = UserInfo.instance.getCoins()+"Coins  "+UserInfo.instance.getCredits()+"Credits"; 
	}

	public virtual void repairAllBtnDown (){
	  // The charge is a flat 10 credits however many items there are. Nothing changes unless
	  // consumeCredits reports success.
	  if(UserInfo.instance.consumeCredits(10)){
	     foreach(EquipData eqd in tempList){
		    eqd.currentDurability = eqd.maxDurability;
		    // Clearing repairStartTime also cancels any timed repair in progress, so the panels go
		    // back to showing a percentage.
		    eqd.repairStartTime = 0;
	     }
	     // Refreshes the balance label, which is otherwise set only in Start and after a paid
	     // repair.
	     moneyLableInfo.Text = UserInfo.instance.getCoins()+"Coins  "+UserInfo.instance.getCredits()+"Credits"; 
	  }
    }
    
    public virtual void repairBtnDown (){
	   // The && chain short-circuits and consumeCoins comes last, so coins are spent only when an
	   // item is selected, is damaged and is not already being repaired.
	   if(armoryIconPanel != null 
	      && armoryIconPanel.equipData.currentDurability != armoryIconPanel.equipData.maxDurability
	      && armoryIconPanel.equipData.repairStartTime == 0
	      && UserInfo.instance.consumeCoins(armoryIconPanel.equipData.repairCoins))
	   {
		  // Records when the repair began. The panel's Update marks the repair finished once
		  // repairTotalTime has passed since this time.
		  armoryIconPanel.equipData.repairStartTime = GData.getSystemCurrentTime();
	      moneyLableInfo.Text = UserInfo.instance.getCoins()+"Coins  "+UserInfo.instance.getCredits()+"Credits"; 
	   }  
	}
	
	public virtual void getCreditsBtnDown (){
		print ("--->getCredits");
	}

	/// <summary>
	/// Called by an ArmoryIconPanel when it is tapped or clicked. It remembers that panel as the
	/// target for repairBtnDown.
	/// </summary>
	public virtual void armoryIconDown (ArmoryIconPanel aip){
		print ("------>armoryIconDown");
	    armoryIconPanel = aip;
	    armoryIcon.renderer.material.mainTexture = (Texture)Resources.Load("itemIcons/" +armoryIconPanel.equipData.iconID);
	    armoryNameLableInfo.Text = armoryIconPanel.equipData.QName;
	    string des = string.Empty;
	    // Maps the effect name to a short label. If no constant matches, des stays empty and the
	    // text starts with " Power".
	    string effectName = armoryIconPanel.equipData.eft.eName;
	    if(effectName == EquipEft.ATK){
			des += "Attack";
		}else if(effectName == EquipEft.DEF){
			des += "DEF";
		}else if(effectName == EquipEft.ASPD){
			des += "ASPD";
		}else if(effectName == EquipEft.MSPD){
			des += "MSPD";
		}else if(effectName == EquipEft.RCD){
			des += "RCD";
		}else if(effectName == EquipEft.EXP){
			des += "EXP";
		}else if(effectName == EquipEft.GOLD){
			des += "GOLD";
		}else if(effectName == EquipEft.CRIT){
			des += "CRIT";
		}else if(effectName == EquipEft.EVADE){
			des += "EVADE";
		}else if(effectName == EquipEft.HEAL_P){
			des += "HEAL_P";
		}else if(effectName == EquipEft.HEAL_S){
			des += "HEAL_S";
		}else if(effectName == EquipEft.LUCK){
			des += "LUCK";
		}else if(effectName == EquipEft.DE_DEF){
			des += "DE_DEF";
		}else if(effectName == EquipEft.PLANT_F_ATK){
			des += "F_ATK";	
		}else if(effectName == EquipEft.PLANT_F_DEF){
			des += "F_DEF";	
		}else if(effectName == EquipEft.PLANT_A_ATK){
			des += "A_ATK";	
		}else if(effectName == EquipEft.PLANT_A_DEF){
			des += "A_DEF";	
		}else if(effectName == EquipEft.PLANT_T_ATK){
			des += "T_ATK";	
		}else if(effectName == EquipEft.PLANT_T_DEF){
			des += "T_DEF";	
		}else if(effectName == EquipEft.PLANT_I_ATK){
			des += "I_ATK";	
		}else if(effectName == EquipEft.PLANT_I_DEF){
			des += "I_DEF";	
		}
		// An ATK effect with num 5 on an item at 40% durability gives "Attack Power 5" on the
		// first line and "40%" on the second.
		des +=  " Power "+armoryIconPanel.equipData.eft.num+"\n";
		int durabilityPercent = armoryIconPanel.equipData.currentDurability * 100 / armoryIconPanel.equipData.maxDurability;
		des += durabilityPercent <= 0 ? "Need Repair":durabilityPercent+"%"; 
		armoryDescriptionLableInfo.Text = des;
	}

	public virtual void backBtnDown (){
		print ("--->back");
	}

	public virtual void Update (){
	}	
}
