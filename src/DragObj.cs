/*
 * Handles touches on the equipment screen every frame in one of two modes, chosen by
 * Up_Re_ButtonEven.isUp. When isUp is 0, a tap selects an item and fills the name, price and stat
 * labels. A move beyond dragActiveRange turns the touch into a drag that carries the item under
 * the finger. Lifting all fingers opens the upgrade panel or the chest panel after a tap, or
 * closes both panels after a drag. In any other isUp mode, touched items fill a separate
 * inspection panel instead. The selection is kept in static fields such as dragObj_WeaponItem,
 * clickObj and onDrag, so other scripts can read the same state.
 */
using UnityEngine;

[System.Serializable]
public class DragObj : MonoBehaviour {
	public GameObject changeTeamBtn;
	
	public GameObject slFrame;
	public GameObject dragObj;
	/// <summary>
	/// Set when an item is touched down. It is handed to ChestBox_ButtonEven as the chest to open
	/// when a chest tap is released.
	/// </summary>
	public static GameObject clickObj;
	public static GameObject upObj;
	/// <summary>
	/// 0 while the touch counts as a tap; set to 1 once a move passes dragActiveRange. Reset on
	/// release.
	/// </summary>
	public static int onDrag;
	public static int dragObjID;
	public static Weapon_Item dragObj_WeaponItem;
	public static GameObject objWeaponObj;
	public SpriteText nameSpriteText;
	public SpriteText nameSpriteText2;
	public SpriteText nameSpriteText3;
	public SpriteText nameSpriteText4;
	public SpriteText ExplainSpriteText;
	public SpriteText upMoneyLevel;
	public SpriteText upMoney;
	public UIButton upgradeButton;
	public SpriteText atkText;
	public SpriteText defText;
	public GameObject upItem;
	public Weapon_Item upItem_WeaponItem;
	public GameObject upICO;
	public SpriteText name_SpriteText;
	public SpriteText explain_SpriteText;
	public SpriteText need_SpriteText;
	public SpriteText repairCoins_SpriteText;
	public SpriteText repairTime_SpriteText;
	public SpriteText upExplain_SpriteText;
	public SpriteText upCredits_SpriteText;
	public SpriteText sellText;
	public string lableInfo;
	public GameObject upGroundPlanel;
	public GameObject chestBoxPlanel;
	
	/// <summary>
	/// One-shot release latch. Any touch sets it to false, and the first frame with no touches
	/// processes the release and sets it back to true, so the release runs only once.
	/// </summary>
	public bool onout;
	
	public ChestBox_ButtonEven ChestBoxButtonEven;
	
	public GameObject upEeuipLeft;
	public GameObject upEeuipRight;
	
	public SpriteText chanceBoxTip;
	
	
	
    /// <summary>
    /// Minimum distance between the touch-down hit point and the current hit point before a move
    /// counts as a drag. Both points are the x,y of raycast hits in world space.
    /// </summary>
    public int   dragActiveRange;
	
	private Vector2 touchDownPoint;
	[HideInInspector]
    public RaycastHit outhit;
	[HideInInspector]
    public Ray ray;
    [HideInInspector]
    public iPhoneTouch touch;
	
	public DragObj() //构造函数
	{
		// Serialized inspector values replace this default after construction.
		dragActiveRange = 45;
	}
	
	public virtual void Awake() {
		// During the hire tutorial this presses changeTeamBtn and preselects the first equipment
		// slot of HeroEquipLogic as the clicked object.
		onButtonStateComplete();
	}
	
	// Use this for initialization
	public virtual void Start () {
		
		MusicManager.playBgMusic("bg_hero_ui");
		
		nameSpriteText.Text="";
		nameSpriteText2.Text="";
		nameSpriteText3.Text="";
		nameSpriteText4.Text="";
		upMoneyLevel.Text="";
		upMoney.Text="";
		ExplainSpriteText.Text="";
		atkText.Text="";
		defText.Text="";
		sellText.Text="";
	}
	
	public virtual void onButtonStateComplete() {
		if(TutorialUI.instance.isInHireTutorial()) {
			if(changeTeamBtn != null) {
				changeTeamBtn.GetComponent(typeof(ButtonConext)).SendMessage("setReference",gameObject);
				changeTeamBtn.SendMessage("onClick",1);
				
				//left click to see 
				DragObj.clickObj = ((HeroEquipLogic)this.gameObject.GetComponent(typeof(HeroEquipLogic))).equip1;
			}
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Mode 0 is selection and drag; every other isUp value is the inspection branch further
		// down.
		if(Up_Re_ButtonEven.isUp == 0)
		{
			// Weapons show their effect number as attack and Armors show it as defence. Trinkets
			// show zero for both, and any other type leaves the previous text in place.
			if (dragObj_WeaponItem!=null)
			{
				if(dragObj_WeaponItem.equipDs.type=="Weapons")
				{
					atkText.Text=dragObj_WeaponItem.equipDs.eft.num+"";
					defText.Text=0+"";
				}
				else if(dragObj_WeaponItem.equipDs.type=="Armors")
				{
					defText.Text=dragObj_WeaponItem.equipDs.eft.num+"";
					atkText.Text=0+"";
				}
				else if(dragObj_WeaponItem.equipDs.type=="Trinkets")
				{
					defText.Text=0+"";
					atkText.Text=0+"";
				}
			}
		// Drops the item left over from inspection mode once mode 0 is active again.
		if (upItem_WeaponItem!=null)
			{
				upItem=null;
				upItem_WeaponItem=null;
			}
			
			foreach(Touch finger in Input.touches){
				// Clearing the latch while any finger is down allows the release block below to
				// run after the last finger lifts.
				onout=false;
				ray = Camera.main.ScreenPointToRay (finger.position);
				if (Input.touchCount>0)
				{
					if (Physics.Raycast (ray, out outhit ))
						if(finger.phase==TouchPhase.Began)
							if(outhit.transform.tag=="Weapons" || outhit.transform.tag=="Armors" 
								|| outhit.transform.tag=="Trinkets" || outhit.transform.tag=="Potions"
								|| outhit.transform.tag=="Pets" || outhit.transform.tag=="DropshipFuels"
								|| outhit.transform.tag=="Bag" || outhit.transform.tag=="ChestBox") //set SL frame
							{
							// A hit with no parent leaves Update at once, so later touches and the
							// label refresh are skipped for this frame.
							if(outhit.transform.parent==null)
									return;
								// The selection frame does not jump to items whose parent is
								// tagged Armory.
								if(outhit.transform.parent.tag!="Armory")
									slFrame.transform.position=outhit.transform.position;
								
								// Tapping a bag hides the frame and clears objWeaponObj but keeps
								// dragObj_WeaponItem, so the previous item's labels stay filled.
								if(outhit.transform.tag=="Bag") {
									foreach (Transform a in slFrame.transform) {
					          	 		a.renderer.enabled=false;
					          		}
					          		objWeaponObj = null;
								}
								else{
									// The first object touched stays the drag object until the
									// release clears dragObj, even if later hits land on other
									// items.
									if(dragObj==null)
                          			{
                          				dragObj=outhit.transform.gameObject;
                          				upObj = dragObj;
                          			}
                          			clickObj = outhit.transform.gameObject;
                          			// Stored in world x,y and compared against later hit points to
                          			// decide when a move becomes a drag.
                          			touchDownPoint=new Vector2(outhit.point.x,outhit.point.y);
                          			dragObj_WeaponItem = dragObj.GetComponent("Weapon_Item") as Weapon_Item;
                          			
                          			objWeaponObj = dragObj;
                          			// These labels last only until the refresh block after the
                          			// touch loop, which rewrites them in the same frame.
                          			dragObjID= dragObj_WeaponItem.objID;
						         	
						         	nameSpriteText.Text=dragObj_WeaponItem.equipDs.getQName();
						         	nameSpriteText2.Text=dragObj_WeaponItem.equipDs.getQName();
						         	nameSpriteText3.Text=dragObj_WeaponItem.equipDs.getQName();
						         	nameSpriteText4.Text="Sell "+dragObj_WeaponItem.equipDs.getQName() +" for";
						         	ExplainSpriteText.Text=dragObj_WeaponItem.equipDs.description();
						         	
						         	if(dragObj_WeaponItem.equipDs.type!="ChestBox")
						          		upMoneyLevel.Text=dragObj_WeaponItem.equipDs.getLvUpMoney()+"";
						          		
						          	if(dragObj_WeaponItem.equipDs.repairCoins>0)
										upMoney.Text="Coins";
									else
										upMoney.Text="credits";	
					          	
					          		if(!dragObj_WeaponItem.equipDs.canUpgrade()){
										upgradeButton.Hide(true);
									}
									else{
										upgradeButton.Hide(false);
									}
									
									 
									foreach (Transform a in slFrame.transform) {
					          	 		a.renderer.enabled=true;//用renderer.enable属性 控制是否渲染
					          		}
				          		}
	              		}
					
					// A drag starts only once per touch (onDrag==0). For example, a touch-down at
					// (0,0) followed by a hit at (30,40) is 50 units away, which exceeds the
					// default 45 and starts the drag.
					if(Physics.Raycast (ray, out outhit ))
						if(finger.phase==TouchPhase.Moved && onDrag==0)
						{
							Vector2 hitPoint =new Vector2(outhit.point.x,outhit.point.y);
							if(Vector2.Distance(touchDownPoint, hitPoint) > dragActiveRange)
								if(outhit.transform.tag=="Weapons" || outhit.transform.tag=="Armors" 
								|| outhit.transform.tag=="Trinkets" || outhit.transform.tag=="Potions"
								|| outhit.transform.tag=="Pets" || outhit.transform.tag=="DropshipFuels" || outhit.transform.tag=="ChestBox")//set p drag obj
								{
									if(dragObj==null)
									{
										dragObj=outhit.transform.gameObject;
										upObj = dragObj;
								
									}
										
										dragObj_WeaponItem = dragObj.GetComponent("Weapon_Item") as Weapon_Item;
										objWeaponObj = dragObj;
                          				dragObjID= dragObj_WeaponItem.objID;
										onDrag=1;
										
										nameSpriteText.Text=dragObj_WeaponItem.equipDs.getQName();
										nameSpriteText2.Text=dragObj_WeaponItem.equipDs.getQName();
										nameSpriteText3.Text=dragObj_WeaponItem.equipDs.getQName();
										nameSpriteText4.Text="Sell ["+dragObj_WeaponItem.equipDs.getQName()+"] for";
										ExplainSpriteText.Text=dragObj_WeaponItem.equipDs.description();
										
										if(dragObj_WeaponItem.equipDs.type!="ChestBox")
						          			upMoneyLevel.Text=dragObj_WeaponItem.equipDs.getLvUpMoney()+"";
								
										if(dragObj_WeaponItem.equipDs.repairCoins>0)
											upMoney.Text="Coins";
										else
											upMoney.Text="credits";
									
										if(!dragObj_WeaponItem.equipDs.canUpgrade()){
											upgradeButton.Hide(true);
										}
										else{
											upgradeButton.Hide(false);
										}		
								
									}
							}
					//drag the Obj
					if (Input.touchCount>0)
					{
					
							// Chests and chest keys are selected but never follow the finger.
							// Other items move to the finger at 600 units in front of the camera.
							if(dragObj!=null && dragObj.tag!="ChestBox" && dragObj.tag!="ChestBoxKey") {
								
								dragObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(finger.position.x,finger.position.y,600f));
							}
							if (dragObj!=null)
							{
								
							// While an item is carried, the frame moves to its targetBag (unless
							// that bag is the Armory). It is hidden when targetBag differs from
							// lastBag for an item outside the armory, and shown otherwise.
							if(dragObj_WeaponItem.targetBag!=null)
							{
								if(dragObj_WeaponItem.targetBag.tag!="Armory")
									slFrame.transform.position=dragObj_WeaponItem.targetBag.transform.position;
								
								
								
								if(dragObj_WeaponItem.targetBag!=dragObj_WeaponItem.lastBag && dragObj_WeaponItem.inArmory==false)
								{
									foreach (Transform a in slFrame.transform) {
					          	 		a.renderer.enabled=false;//用renderer.enable属性 控制是否渲染
					          		}
								}
								else
								{
									foreach (Transform a in slFrame.transform) {
					          	 		a.renderer.enabled=true;//用renderer.enable属性 控制是否渲染
					          		}
								}
							}
								
							}
					}
				}
			}
			
			// Rewrites every label from the current selection each frame; the second name label
			// shows the upgraded name here.
			if (dragObj_WeaponItem!=null)
			{
						
						nameSpriteText.Text=dragObj_WeaponItem.equipDs.getQName();
						nameSpriteText2.Text=dragObj_WeaponItem.equipDs.getUpgradedQName();
						nameSpriteText3.Text=dragObj_WeaponItem.equipDs.getQName();
						nameSpriteText4.Text="Sell "+dragObj_WeaponItem.equipDs.getQName()+" for";
						ExplainSpriteText.Text=dragObj_WeaponItem.equipDs.description();
						
						if(dragObj_WeaponItem.equipDs.type!="ChestBox")
							upMoneyLevel.Text=dragObj_WeaponItem.equipDs.getLvUpMoney()+"";
								
						if(dragObj_WeaponItem.equipDs.repairCoins>0)
							upMoney.Text="Coins";
						else
							upMoney.Text="credits";	
					
						if(!dragObj_WeaponItem.equipDs.canUpgrade()){
							upgradeButton.Hide(true);
						}
						else{
							upgradeButton.Hide(false);
						}
			}
			
			// Runs once when the last finger lifts, because onout was cleared while touches were
			// present.
			if(Input.touchCount==0 && !(onout))
			{
				// A release without a drag counts as a tap and opens a panel for the selected
				// item.
				if(onDrag==0)
				{
					if (dragObj_WeaponItem!=null)
					{
						if(dragObj_WeaponItem.equipDs.type!="ChestBox" && dragObj_WeaponItem.equipDs.type!="ChestBoxKey" ) {
							
						// Items in the armory open the upgrade panel with upEeuipLeft and
						// upEeuipRight hidden; other items show them.
						if(dragObj_WeaponItem.inArmory) {
							
							upEeuipLeft.SetActiveRecursively(false);
							upEeuipRight.SetActiveRecursively(false);
						} else {
							upEeuipLeft.SetActiveRecursively(true);
							upEeuipRight.SetActiveRecursively(true);
						}
						
						
						upGroundPlanel.transform.position=new Vector3(0,0,-200);
						}else if(dragObj_WeaponItem.equipDs.type=="ChestBox") {
							if(UserInfo.instance.getBoxCount()!=0){
								if(UserInfo.instance.getBoxKeyCount()>0){
									chestBoxPlanel.transform.position=new Vector3(0,0,-200);
									
									chanceBoxTip.Text = "Do you want to open the Spoils of War Chests with 1 Chest key? "
																+"(You have "+UserInfo.instance.getBoxKeyCount()+ " Chest keys now.)"
																;
									// Gives ChestBox_ButtonEven the object to read when
									// OpenChestBox runs.
									ChestBoxButtonEven.chestBoxObj = clickObj;
								}else{
									ChestBoxButtonEven.chestBoxFistPlanel.transform.localPosition=new Vector3(1000,1000,1000);
									ChestBoxButtonEven.openPlanel.transform.localPosition=new Vector3(1000,1000,1000);
									ChestBoxButtonEven.noKeyPlanel.transform.localPosition=new Vector3(0,0,-300);
								}
							}
						}
					
					// The icon is set for any tapped item, including chests and keys.
					upICO.renderer.material.mainTexture= dragObj_WeaponItem.icon;
					
					}
				}
				else if(onDrag!=0)
				{
					// After a drag the selection itself is cleared, so the per-frame refreshes
					// above stop until the next touch.
					onDrag=0;
					dragObj_WeaponItem=null;
					upGroundPlanel.transform.position=new Vector3(1000,1000,1000);
					chestBoxPlanel.transform.position=new Vector3(1000,1000,1000);
				}	
				
				// Both the tap and drag paths end here, so the next touch picks a new drag object.
				dragObj=null;
				upObj = null;
				onout=true;
			}
			
		}
		else
		{
					
			// The null check lets this reset run only once, on the first frame in this mode that
			// still has a selection.
			if (dragObj_WeaponItem!=null)
			{
				
				onDrag=0;
				dragObj=null;
				upObj = null;
			
				dragObj_WeaponItem=null;
				name_SpriteText.Text="";
				explain_SpriteText.Text="";
				need_SpriteText.Text="";
				repairCoins_SpriteText.Text="";
				repairTime_SpriteText.Text="";
				upExplain_SpriteText.Text="";
				upCredits_SpriteText.Text="";	
					
				//运行一次初始化就好，不用总调用，作为一个同步标志即可。
			}
			
		
				// Every touch phase is handled, so the inspection labels follow the finger as it
				// slides across items.
				foreach(Touch finger in Input.touches)
				{
					
					ray = Camera.main.ScreenPointToRay (finger.position);
					if (Physics.Raycast (ray, out outhit ))
						if(outhit.transform.tag=="Weapons" || outhit.transform.tag=="Armors" 
							|| outhit.transform.tag=="Trinkets" || outhit.transform.tag=="Potions"
							|| outhit.transform.tag=="Pets" || outhit.transform.tag=="DropshipFuels" 
							|| outhit.transform.tag=="Bag" || outhit.transform.tag=="ChestBox") //set SL frame
						{
							// A bag hides the inspection icon by moving it to (1000,1000,1000);
							// any other item shows it at a fixed local position.
							if(outhit.transform.tag!="Bag")
								upICO.transform.localPosition=new Vector3(-299,-1.8f,-10);
							else
								upICO.transform.localPosition=new Vector3(1000,1000,1000);
							
							upItem = outhit.transform.gameObject;
							
							if(upItem!=null && outhit.transform.tag!="Bag")
							{
								upItem_WeaponItem = upItem.GetComponent("Weapon_Item") as Weapon_Item;
								upICO.renderer.material.mainTexture= upItem_WeaponItem.icon;
								// Turns the effect name into a display label. PLANT_F_ATK shares
								// "Attack" with ATK, and an unmatched effect keeps the label from
								// the last inspected item.
								string eft=upItem_WeaponItem.equipDs.eft.eName;
								if(eft == EquipEft.ATK){
									lableInfo = "Attack";
								}else if(eft == EquipEft.DEF){
									lableInfo = "DEF";
								}else if(eft == EquipEft.ASPD){
									lableInfo = "ASPD";
								}else if(eft == EquipEft.MSPD){
									lableInfo = "MSPD";
								}else if(eft == EquipEft.RCD){
									lableInfo = "RCD";
								}else if(eft == EquipEft.EXP){
									lableInfo = "EXP";
								}else if(eft == EquipEft.GOLD){
									lableInfo = "GOLD";
								}else if(eft == EquipEft.CRIT){
									lableInfo = "CRIT";
								}else if(eft == EquipEft.EVADE){
									lableInfo = "EVADE";
								}else if(eft == EquipEft.HEAL_P){
									lableInfo = "HEAL_P";
								}else if(eft == EquipEft.HEAL_S){
									lableInfo = "HEAL_S";
								}else if(eft == EquipEft.LUCK){
									lableInfo = "LUCK";
								}else if(eft == EquipEft.DE_DEF){
									lableInfo = "DE_DEF";
								}else if(eft == EquipEft.PLANT_F_ATK){
									lableInfo = "Attack";
								}else if(eft == EquipEft.PLANT_F_DEF){
									lableInfo = "F_DEF";
								}else if(eft == EquipEft.PLANT_A_ATK){
									lableInfo = "A_ATK";
								}else if(eft == EquipEft.PLANT_A_DEF){
									lableInfo = "A_DEF";
								}else if(eft == EquipEft.PLANT_T_ATK){
									lableInfo = "T_ATK";
								}else if(eft == EquipEft.PLANT_T_DEF){
									lableInfo = "T_DEF";
								}else if(eft == EquipEft.PLANT_I_ATK){
									lableInfo = "I_ATK";
								}else if(eft == EquipEft.PLANT_I_DEF){
									lableInfo = "I_DEF";
								}
								
								name_SpriteText.Text=upItem_WeaponItem.equipDs.getQName();
								explain_SpriteText.Text=lableInfo+" Power "+upItem_WeaponItem.equipDs.eft.num;
								// Integer percentage of durability left; for example, 37 of 50
								// gives 3700/50 = 74, shown as "74%". Zero or below shows "Need
								// Repair" instead.
								int dur=upItem_WeaponItem.equipDs.currentDurability*100/upItem_WeaponItem.equipDs.maxDurability;
								need_SpriteText.Text=(dur<=0)?"Need Repair":dur+"%";
								repairCoins_SpriteText.Text=upItem_WeaponItem.equipDs.repairCoins+" Coins";
								repairTime_SpriteText.Text=upItem_WeaponItem.equipDs.repairTotalTime+" Hours";
								
								upExplain_SpriteText.Text=lableInfo+" : "+upItem_WeaponItem.equipDs.getNextLvData();
								
								upCredits_SpriteText.Text=upItem_WeaponItem.equipDs.moneyLevel+" Coins";
							}
							// The frame moves to the touched object, but its children stay hidden
							// in this mode.
							slFrame.transform.position=outhit.transform.position;
							
							foreach (Transform a in slFrame.transform) {
			          	 		a.renderer.enabled=false;//用renderer.enable属性 控制是否渲染
			          		}
              		}
				}
		} 
	}
		public virtual void Main () {}
}
