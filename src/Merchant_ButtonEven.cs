/*
 * Drives the merchant screen. Awake builds one off-screen item object per EquipFactory entry and
 * tags it with its type; Start caches the bag slot positions and lays the items onto them. Buttons
 * handle paging, category filters, the credits panel and credit purchases. Items are shown by
 * moving them onto cached slot positions and hidden by parking them at (1000,1000,1000).
 * Merchant_Bag reads the static nextPage and autoArrange flags every frame, and Start depends on
 * the tags set in Awake.
 */
using UnityEngine;
using System.Collections;

public class Merchant_ButtonEven : MonoBehaviour {
	
	public GameObject[] bagPage;			//背包父物体
	public int page;						//背包页码
	[System.NonSerialized]
	public static int nextPage;				//是否跳转到下一页,0不跳，1跳
	public SpriteText pageText;				//页码
	
	public UIStateToggleBtn weaponsToggle;
	public UIStateToggleBtn armorsToggle;
	public UIStateToggleBtn trinketsToggle;
	public UIStateToggleBtn potionsToggle;
	public UIStateToggleBtn petsToggle;
	public UIStateToggleBtn dropshipFuelsToggle;
	
	public GameObject[] weapons_List;
	public GameObject[] armors_List;
	public GameObject[] trinkets_List;
	public GameObject[] potions_List;
	public GameObject[] pets_List;
	public GameObject[] dropshipFuels_List;
	
	[System.NonSerialized]
	public static Hashtable all_List;		//总共道具
	[System.NonSerialized]
	public static int all_Num;				//总共道具个数
	public MeshCollider[] hinges;			//每个道具旁边的光圈
	[System.NonSerialized]
	public static int autoArrange;			//道具自动排列
	
	public GameObject[] bag;				//9个位置供最下面的道具排列
	public Vector3[] bagPos;				//背包位置数组
	public GameObject slObj;
	public GameObject weaponObj;
	
	public Merchant_Select merchantSelect;  //物品选择脚本
	
	public GameObject creditsPlanel;		//credits 购买
	public GameObject creditsFront;			//按钮阻挡
	
	public GameObject weaponIcon;

	
	
	
	
	
	public virtual void Awake () {
		
		EquipFactory.init();

		
		all_List = new Hashtable();
		for(int i=0;i<EquipFactory.list.Count;i++){
			// Spawned off-screen; Start or Auto moves it into view.
			GameObject EQ = (GameObject)Instantiate(weaponObj,new Vector3(1000,1000,1000),Quaternion.identity);
			Item_Properties itemProperties = EQ.GetComponent(typeof(Item_Properties)) as Item_Properties;
			EquipData eq = EquipFactory.list[i] as EquipData;
			itemProperties.equipDs = eq;
			itemProperties.weaponID = eq.id +"";
			itemProperties.price = eq.price;
			itemProperties.credits = eq.credits;
			itemProperties.type = eq.type;
			itemProperties.explain = eq.description();
			itemProperties.QName = eq.QName;
			itemProperties.iconID = eq.iconID;
			itemProperties.type = eq.type;
			// This tag is what Start's FindGameObjectsWithTag calls and Merchant_Bag's trigger
			// check sort items by.
			EQ.tag = eq.type;
			itemProperties.specialType = eq.specialType;
			// Any state other than STORE or INVENTORY leaves isArmory at its default.
			if(eq.state == EquipData.STATE_ENUM.STORE){
				itemProperties.isArmory = false;
			}else if(eq.state == EquipData.STATE_ENUM.INVENTORY){
				itemProperties.isArmory = true;
			}
			
			all_List.Add(i,EQ);
		}
		
		
	}
	
	
	public virtual void Start () {
		
		weapons_List = GameObject.FindGameObjectsWithTag("Weapons");
		armors_List = GameObject.FindGameObjectsWithTag("Armors");
		trinkets_List = GameObject.FindGameObjectsWithTag("Trinkets");
		potions_List = GameObject.FindGameObjectsWithTag("Potions");
		pets_List = GameObject.FindGameObjectsWithTag("Pets");
		dropshipFuels_List = GameObject.FindGameObjectsWithTag("DropshipFuels");
		
		
		bagPos = new Vector3[bag.Length];
		all_Num = all_List.Count;
		
		// Slot positions are cached so items can be placed by index without reading the slot
		// objects again.
		for(int j=0 ; j<bag.Length ; j++){
			bagPos[j] = bag[j].transform.position;					//背包配置权材料
		}

		for(int k=0 ; k<all_List.Count ; k++){
			GameObject EQ = all_List[k] as GameObject;					//拿出道具物体
			// Active item k takes slot k, so every active item's index must be below bag.Length.
			if(EQ.active){
				EQ.collider.enabled = true;
				EQ.transform.position = bagPos[k];						//第K个就是第K个ID
			}
		}
	}
	
	
	public virtual void Update () {
		
	}
	
	/// <summary>
	/// Clears both EnemyMgr and HeroMgr before fading to the main menu scene.
	/// </summary>
	public virtual void Back(){
		EnemyMgr.clear();
		HeroMgr.clear(); 
		GotoProxy.fadeInScene(GotoProxy.MAIN_MENU);	
	}

	public virtual void NextPage(){
		
		// Pages run from 0 to 3, and the label shows them as 1/4 to 4/4.
		if(page == 3) return;									//到最后一页就没反应了
		if(page < 3){
			nextPage = 1;
			
			// The page being left is parked at x = -1000 × (page+1): leaving page 0 puts it at
			// -1000, and leaving page 2 puts it at -3000.
			if(page == 2){
				var pagePos = bagPage[page].transform.position;			//前2页
				pagePos.x = -3000;
				bagPage[page].transform.position = pagePos;
			}else if(page == 1){
				var pagePos = bagPage[page].transform.position;			//前3页
				pagePos.x = -2000;
				bagPage[page].transform.position = pagePos;
			}else if(page == 0){
				var pagePos = bagPage[page].transform.position;			//前4页
				pagePos.x = -1000;
				bagPage[page].transform.position = pagePos;
			}
			
			page++;
			
			// Example: from page 0, page becomes 1, page 1 moves to x -240.2096, and the label
			// reads 2/4.
			var shownX = -240.2096f;											//下一页x坐标
			var shownPos = bagPage[page].transform.position;
			shownPos.x = shownX;
			bagPage[page].transform.position = shownPos;
			
			pageText.Text = (page+1)+"/4";
			slObj.transform.position = new Vector3(1000,1000,1000);			//取消物品选择,把选择框隐藏
			merchantSelect.touchObj = null;								//防止下一秒又重新选择
		}
		


		// Slot positions are re-read after the page change, so later placement uses the slots'
		// current positions.
		for(var m=0 ; m<bag.Length ; m++){
			bagPos[m] = bag[m].transform.position;					//背包配置权材料
		}
	}

	
	public virtual void PreviousPage(){
		
		if(page == 0) return;									//到第一页就没反应了
		
		if(page > 0){
			nextPage = 1;
			// Leaving page 3 parks it at -4000; page 0 is never the page being left here, so it
			// has no parking branch.
			if(page == 3){
				var pagePos = bagPage[page].transform.position;			//前1页
				pagePos.x = -4000;
				bagPage[page].transform.position = pagePos;
			}
			
			if(page == 2){
				var pagePos = bagPage[page].transform.position;			//前2页
				pagePos.x = -3000;
				bagPage[page].transform.position = pagePos;
			}else if(page == 1){
				var pagePos = bagPage[page].transform.position;			//前3页
				pagePos.x = -2000;
				bagPage[page].transform.position = pagePos;
			}
			
			page--;
			
			var shownX = -240.2096f;											//前一页x坐标
			var shownPos = bagPage[page].transform.position;
			shownPos.x = shownX;
			bagPage[page].transform.position = shownPos;
			
			pageText.Text = (page+1)+"/4";
			slObj.transform.position = new Vector3(1000,1000,1000);			//取消物品选择,把选择框隐藏
			merchantSelect.touchObj = null;								//防止下一秒又重新选择
		}
		


		for(var n=0 ; n<bag.Length ; n++){
			bagPos[n] = bag[n].transform.position;					//背包配置权材料
		}
	}

	
	
	///////////////////////////////////////分类//////////////////////
	
	public virtual void Weapons(){
		// StateName is compared against the strings True and False; any other state does nothing.
		if(weaponsToggle.StateName == "True"){
			for(var i=0 ; i<weapons_List.Length ; i++){
				weapons_List[i].active = true;						//全激活
				if(i == weapons_List.Length-1){
					autoArrange = 1;
						if( i == weapons_List.Length-1){
							autoArrange = 1;
							// Auto runs once, on the last item, after the whole category is
							// active; an empty category never calls Auto.
							Auto();
						}
				}
			}
		}else if(weaponsToggle.StateName == "False"){
			for(var j=0 ; j<weapons_List.Length ; j++){
				weapons_List[j].active = false;						//全隐藏
				// Every bag slot releases its item, so Merchant_Bag stops pulling the hidden items
				// back; this is repeated for each item in the list.
				for(var k=0 ; k<bag.Length ; k++){
					var bagSlot = bag[k].transform.GetComponent(typeof(Merchant_Bag)) as Merchant_Bag;
					bagSlot.equip = null;
				}
				print(weapons_List[j].name);
				if(j == weapons_List.Length-1) Auto();
			}
		}
		
		
	}
	
	public virtual void Armors(){
		if(armorsToggle.StateName == "True"){
			for(var i=0 ; i<armors_List.Length ; i++){
				armors_List[i].active = true;						//全激活
				if(i == armors_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}else if(armorsToggle.StateName == "False"){
			for(var j=0 ; j<armors_List.Length ; j++){
				armors_List[j].active = false;						//全隐藏
				for(var k=0 ; k<bag.Length ; k++){
					var bagSlot = bag[k].transform.GetComponent(typeof(Merchant_Bag)) as Merchant_Bag;
					bagSlot.equip = null;
				}
				// autoArrange is raised before Auto so that bag slots do not flag a snap-back
				// while items are being moved.
				if(j == armors_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}
	}
	
	public virtual void Trinkets(){
		if(trinketsToggle.StateName == "True"){
			for(var i=0 ; i<trinkets_List.Length ; i++){
				trinkets_List[i].active = true;						//全激活
				if(i == trinkets_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}else if(trinketsToggle.StateName == "False"){
			for(var j=0 ; j<trinkets_List.Length ; j++){
				trinkets_List[j].active = false;						//全隐藏
				for(var k=0 ; k<bag.Length ; k++){
					var bagSlot = bag[k].transform.GetComponent(typeof(Merchant_Bag)) as Merchant_Bag;
					bagSlot.equip = null;
				}
				if(j == trinkets_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}
	}
	
	public virtual void Potions(){
		if(potionsToggle.StateName == "True"){
			for(var i=0 ; i<potions_List.Length ; i++){
				potions_List[i].active = true;						//全激活
				if(i == potions_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}else if(potionsToggle.StateName == "False"){
			for(var j=0 ; j<potions_List.Length ; j++){
				potions_List[j].active = false;						//全隐藏
				for(var k=0 ; k<bag.Length ; k++){
					var bagSlot = bag[k].transform.GetComponent(typeof(Merchant_Bag)) as Merchant_Bag;
					bagSlot.equip = null;
				}
				if(j == potions_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}
	}
	
	public virtual void Pets(){
		if(petsToggle.StateName == "True"){
			for(var i=0 ; i<pets_List.Length ; i++){
				pets_List[i].active = true;						//全激活
				if(i == pets_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}else if(petsToggle.StateName == "False"){
			for(var j=0 ; j<pets_List.Length ; j++){
				pets_List[j].active = false;						//全隐藏
				for(var k=0 ; k<bag.Length ; k++){
					var bagSlot = bag[k].transform.GetComponent(typeof(Merchant_Bag)) as Merchant_Bag;
					bagSlot.equip = null;
				}
				if(j == pets_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}
	}
	
	public virtual void DropshipFuels(){
		if(dropshipFuelsToggle.StateName == "True"){
			for(var i=0 ; i<dropshipFuels_List.Length ; i++){
				dropshipFuels_List[i].active = true;						//全激活
				if(i == dropshipFuels_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}else if(dropshipFuelsToggle.StateName == "False"){
			for(var j=0 ; j<dropshipFuels_List.Length ; j++){
				dropshipFuels_List[j].active = false;						//全隐藏
				for(var k=0 ; k<bag.Length ; k++){
					var bagSlot = bag[k].transform.GetComponent(typeof(Merchant_Bag)) as Merchant_Bag;
					bagSlot.equip = null;
				}
				if(j == dropshipFuels_List.Length-1){
					autoArrange = 1;
					Auto();
				}
			}
		}
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// Packs active items onto slots in index order and parks inactive ones off-screen. With items
	/// 0 and 2 active and item 1 inactive, item 0 goes to slot 0, item 1 to (1000,1000,1000), and
	/// item 2 to slot 1. The number of active items must not exceed bagPos.Length.
	/// </summary>
	public virtual void Auto(){
		
		var getActive = true;
		// Each of the three passes restarts a at 0 over the same list, so every pass places the
		// items the same way.
		for(var i=0 ; i<3 ; i++){								//前3页的实例自动排序好
			var a=0;
			for(var j=0 ; j<all_List.Count ; j++){				//循环每一个道具物体
				var EQ = all_List[j] as GameObject;
				if(EQ.active == false)	EQ.transform.position = new Vector3(1000,1000,1000);		//这个道具无效，移除
				else if(EQ.active == getActive){				//这个道具有效，开始循环排列
					EQ.collider.enabled = true;
					EQ.transform.position = bagPos[a];				//第K个就是第K个ID
					a += 1;
				}
				// autoArrange drops back to 0 once the last item in the list has been handled.
				if(j == all_List.Count-1) autoArrange = 0;		//查完物体列表
			}
		}
	}
	
	
	/////////////////////////////////////////////////////////
	
	public virtual void InCreditsPlanel(){
		// A y of -30 brings the panel on screen; OutCreditsPlanel parks it at y -1000.
		var panelY = -30;			//Y轴坐标
		var panelPos = creditsPlanel.transform.position;
		panelPos.y = panelY;
		creditsPlanel.transform.position = panelPos;
	}
	
	public virtual void OutCreditsPlanel(){
		var panelY = -1000;			//Y轴坐标
		var panelPos = creditsPlanel.transform.position;
		panelPos.y = panelY;
		creditsPlanel.transform.position = panelPos;
	}
	
	
	
	
	
	
	
	
	
	
	
	//////////////////////////
	
	//////////////////
	public virtual void Buy099(){		//buy credits
		// The Buy methods differ only in the product constant passed to StoreKit.Buy; each clears
		// BackCall and spawns the blocking object at z -700 before sending the request.
		UserInfo.BackCall = 0;		
		Instantiate(creditsFront,new Vector3(0,0,-700),Quaternion.identity);//等待盾
		StoreKit.Buy(GData.IAP_CREDITS_10);
	}
	
	public virtual void Buy199(){		//buy credits
		UserInfo.BackCall = 0;
		Instantiate(creditsFront,new Vector3(0,0,-700),Quaternion.identity);//等待盾
		StoreKit.Buy(GData.IAP_CREDITS_25);
	}
	
	public virtual void Buy499(){		//buy credits
		UserInfo.BackCall = 0;
		Instantiate(creditsFront,new Vector3(0,0,-700),Quaternion.identity);//等待盾
		StoreKit.Buy(GData.IAP_CREDITS_65);
	}
	
	public virtual void Buy999(){		//buy credits
		UserInfo.BackCall = 0;
		Instantiate(creditsFront,new Vector3(0,0,-700),Quaternion.identity);//等待盾
		StoreKit.Buy(GData.IAP_CREDITS_150);
	}
	
}
