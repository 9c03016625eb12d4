/*
 * Drives the armory screen: it builds one item object per equipment entry, lays items out in paged
 * bag cells, switches the selected hero and toggles between the equipment and hero-select panels.
 * Awake creates the item clones and records them in all_List only when EquipData.HERO is empty.
 * Start then reads the bag cell positions and places the items, and Auto repacks them. Hero picks
 * arrive as a message that heroP handles while the component is enabled; heroP sets the static
 * heroData, which Update displays and Armory_PlayerArmory equips onto. Objects are hidden by
 * moving them far away, such as (1000,1000,1000), or far along x or y, not by deactivating them.
 */
using System;
using UnityEngine;
using System.Collections;
/// <summary>
/// Slot anchors for one hero; Awake copies the position of the anchor that matches an item's type
/// onto the item. For trinkets, trinkets1 is used when it is set, and trinkets2 only when trinkets1
/// is null.
/// </summary>
[Serializable]
public class heroPLanel {
	public GameObject weapons;
	public GameObject armors;
	public GameObject trinkets1;
	public GameObject trinkets2;
	public GameObject pet;
}
[Serializable]
public class Armory_ButtonEven : MonoBehaviour {
	
	//矩陣記錄第幾頁
	public GameObject[] bagPage;
	/// <summary>
	/// Index of the visible bag page, from 0 to 3; NextPage and PreviousPage keep it in that range,
	/// and the label shows it plus one, so page 2 reads 3/4.
	/// </summary>
	public int page = 0;
	//決定下一頁
	public static int nextPage = 0;
	//頁碼
	public SpriteText pageText;
	//所有的道具
	public Hashtable all_List;
	public int all_Num;
	//自動化設置
	public static int autoArrange = 0;
	//、放置page1~4上的道具容器
	public GameObject[] bag;
	//、存放道具的初始值位置
	public Vector3[] bagPos;
	public GameObject slObj;
	//、改變裝備欄樣式
	public PackedSprite armoryEquipmentBar;
	public GameObject petObj;
	//、存放道具的Prefab
	public GameObject weaponObj;
	/// <summary>
	/// 0 shows the player and item panels, and 1 shows the hero-select panel; SLplayer flips it.
	/// </summary>
	public int changePlanel = 0;
	public GameObject Armory_PlayerPlanel;
	public GameObject Armory_ItemPlanel;
	public GameObject Armory_SLHeroesPlanel;
	public SpriteText attackText;
	public SpriteText defenseText;
	public string heroType;
	public static HeroData heroData;//主角數值
	/// <summary>
	/// heroIcon, heroBody and heroItem share one index order, as heroP and Awake use them: 0
	/// WIZARD, 1 MARINE, 2 TRAINER, 3 PRIEST, 4 HEALER, 5 COWBOY.
	/// </summary>
	public GameObject[] heroIcon;
	public HeroListPanel heroListPanel;
	public GameObject[] heroBody;
	public Armory_Select armorySL;
	/// <summary>
	/// Name of the hero chosen by the latest heroP call; lastslHero keeps the value slHero had
	/// before that call.
	/// </summary>
	public static string slHero;
	public static string lastslHero;
	public heroPLanel[] heroItem;
	/// <summary>
	/// Ignored while the hero list is in select mode, which SLplayer turns on. Otherwise it clears
	/// the selected item, and for a known hero name it takes that icon's HeroData into the static
	/// heroData. It then parks every body at (1000,1000,1000) and moves only the chosen one to the
	/// display spot. An unknown name changes neither heroData nor slHero, but lastslHero is still
	/// overwritten with the current slHero.
	/// </summary>
	public void heroP(Message msg){
		if(heroListPanel.isSelectMode == true){
			return;
		}
		armorySL.itemProperties = null;
		lastslHero = slHero;
		if(object.Equals(msg.data, "WIZARD")){
			heroData =((HeroIconArmy)heroIcon[0].GetComponent(typeof(HeroIconArmy))).heroData;
			for(var i=0;i<heroBody.Length;i++){
				heroBody[i].transform.position = new Vector3(1000,1000,1000);}
			heroBody[0].transform.position = new Vector3(-215.7806f,-164.0084f,-174.4098f);
			armorySL.slHero = heroBody[0];
			slHero = "WIZARD";
			
		}else if(object.Equals(msg.data, "MARINE")){
			heroData =((HeroIconArmy)heroIcon[1].GetComponent(typeof(HeroIconArmy))).heroData;
			for(var i=0;i<heroBody.Length;i++){
				heroBody[i].transform.position = new Vector3(1000,1000,1000);}
			heroBody[1].transform.position = new Vector3(-215.7806f,-164.0084f,-174.4098f);
			armorySL.slHero = heroBody[1];
			slHero = "MARINE";
		}else if(object.Equals(msg.data, "TRAINER")){
			heroData =((HeroIconArmy)heroIcon[2].GetComponent(typeof(HeroIconArmy))).heroData;
			for(var i=0;i<heroBody.Length;i++){
				heroBody[i].transform.position = new Vector3(1000,1000,1000);}
			heroBody[2].transform.position = new Vector3(-215.7806f,-164.0084f,-174.4098f);
			armorySL.slHero = heroBody[2];
			slHero = "TRAINER";
		}else if(object.Equals(msg.data, "PRIEST")){
			heroData =((HeroIconArmy)heroIcon[3].GetComponent(typeof(HeroIconArmy))).heroData;
			for(var i=0;i<heroBody.Length;i++){
				heroBody[i].transform.position = new Vector3(1000,1000,1000);}
			heroBody[3].transform.position = new Vector3(-215.7806f,-164.0084f,-174.4098f);
			armorySL.slHero = heroBody[3];
			slHero = "PRIEST";
		}else if(object.Equals(msg.data, "HEALER")){
			heroData =((HeroIconArmy)heroIcon[4].GetComponent(typeof(HeroIconArmy))).heroData;
			for(var i=0;i<heroBody.Length;i++){
				heroBody[i].transform.position = new Vector3(1000,1000,1000);}
			heroBody[4].transform.position = new Vector3(-215.7806f,-164.0084f,-174.4098f);
			armorySL.slHero = heroBody[4];
			slHero = "HEALER";
		}else if(object.Equals(msg.data, "COWBOY")){
			heroData =((HeroIconArmy)heroIcon[5].GetComponent(typeof(HeroIconArmy))).heroData;
			for(var i=0;i<heroBody.Length;i++){
				heroBody[i].transform.position = new Vector3(1000,1000,1000);}
			heroBody[5].transform.position = new Vector3(-215.7806f,-164.0084f,-174.4098f);
			armorySL.slHero = heroBody[5];
			slHero = "COWBOY";
		}
		print("I SL THE HERO !!!!!!!!!!!!!"+"-----------------"+slHero);
	}
	public void OnDestroy() { 
	
	}
	
	/// <summary>
	/// heroP is added here and removed in OnDisable, so hero picks reach it only while this
	/// component is enabled.
	/// </summary>
	public void OnEnable( ) {
		MsgCenter.instance.addListener(HeroIconArmy.EVENT_SELECTHERO, heroP);
	}
	
	public void OnDisable() {
		MsgCenter.instance.removeListener(HeroIconArmy.EVENT_SELECTHERO, heroP);
	}
	
	//以下僅限初始化時使用
	public void Awake() {
		// EquipFactory.init must run first because the loop reads EquipFactory.list right after
		// it. Each entry gets its own clone of weaponObj, created off screen, and its
		// Item_Properties receives the entry's data. The clone's tag is set to the entry's type,
		// which is what Armory_PlayerArmory compares against its slot type.
		EquipFactory.init();
		all_List = new Hashtable();
		for (var i = 0; i<EquipFactory.list.Count; i++) {
			GameObject clone = (GameObject)Instantiate(weaponObj, new Vector3(1000, 1000, 1000), Quaternion.identity);
			Item_Properties itemPro = (Item_Properties)clone.GetComponent(typeof(Item_Properties));
			EquipData equipD = (EquipData)EquipFactory.list[i];
			itemPro.equipDs=equipD;
			itemPro.weaponID = equipD.id+"";
			itemPro.price = equipD.price;
			itemPro.credits = equipD.credits;
			itemPro.type = equipD.type;
			itemPro.explain = equipD.description();
			itemPro.QName = equipD.getQName();
			itemPro.iconID = equipD.iconID;
			itemPro.type = equipD.type;
			clone.tag = equipD.type;          
			itemPro.specialType = equipD.specialType;            
			print(EquipData.HERO+"!!!!!!!!!!!!!!!");
			// STORE entries get isArmory false and INVENTORY entries get true; any other state
			// leaves the prefab's value.
			if(equipD.state==EquipData.STATE_ENUM.STORE)itemPro.isArmory=false;
			else if(equipD.state==EquipData.STATE_ENUM.INVENTORY)itemPro.isArmory=true;         
			
				// When EquipData.HERO names one of the six heroes, every clone of a slot type goes
				// to that hero's matching anchor, and other types stay off screen; none of them is
				// added to all_List. Only when HERO is the empty string is each clone stored in
				// all_List under its list index i, so the keys run from 0 to Count-1, as Start and
				// Auto read them.
				if(EquipData.HERO=="WIZARD"){
					if(equipD.type=="WEAPON"){
						clone.transform.position = heroItem[0].weapons.transform.position;
					}
					if(equipD.type=="ARMOR"){
						clone.transform.position =heroItem[0].armors.transform.position;
					}
					if(equipD.type=="TRINKET"){
						if(heroItem[0].trinkets1!=null){
							clone.transform.position =heroItem[0].trinkets1.transform.position;
						}else{
							clone.transform.position =heroItem[0].trinkets2.transform.position;
						}
					}
					if(equipD.type=="PET"){
						clone.transform.position =heroItem[0].pet.transform.position;
					}
				}else if(EquipData.HERO=="MARINE"){
					if(equipD.type=="WEAPON"){
						clone.transform.position =heroItem[1].weapons.transform.position;
					}
					if(equipD.type=="ARMOR"){
						clone.transform.position =heroItem[1].armors.transform.position;
					}
					if(equipD.type=="TRINKET"){
						if(heroItem[1].trinkets1!=null){
							clone.transform.position =heroItem[1].trinkets1.transform.position;
						}else{
							clone.transform.position =heroItem[1].trinkets2.transform.position;
						}
					}
					if(equipD.type=="PET"){
						clone.transform.position =heroItem[1].pet.transform.position;
					}
				}else if(EquipData.HERO=="TRAINER"){
					if(equipD.type=="WEAPON"){
						clone.transform.position =heroItem[2].weapons.transform.position;
					}
					if(equipD.type=="ARMOR"){
						clone.transform.position =heroItem[2].armors.transform.position;
					}
					if(equipD.type=="TRINKET"){
						if(heroItem[2].trinkets1!=null){
							clone.transform.position =heroItem[2].trinkets1.transform.position;
						}else{
							clone.transform.position =heroItem[2].trinkets2.transform.position;
						}
					}
					if(equipD.type=="PET"){
						clone.transform.position =heroItem[2].pet.transform.position;
					}
				}else if(EquipData.HERO=="PRIEST"){
					if(equipD.type=="WEAPON"){
						clone.transform.position =heroItem[3].weapons.transform.position;
					}
					if(equipD.type=="ARMOR"){
						clone.transform.position =heroItem[3].armors.transform.position;
					}
					if(equipD.type=="TRINKET"){
						if(heroItem[3].trinkets1!=null){
							clone.transform.position =heroItem[3].trinkets1.transform.position;
						}else{
							clone.transform.position =heroItem[3].trinkets2.transform.position;
						}
					}
					if(equipD.type=="PET"){
						clone.transform.position =heroItem[3].pet.transform.position;
					}
				}else if(EquipData.HERO=="HEALER"){
					if(equipD.type=="WEAPON"){
						clone.transform.position =heroItem[4].weapons.transform.position;
					}
					if(equipD.type=="ARMOR"){
						clone.transform.position =heroItem[4].armors.transform.position;
					}
					if(equipD.type=="TRINKET"){
						if(heroItem[4].trinkets1!=null){
							clone.transform.position =heroItem[4].trinkets1.transform.position;
						}else{
							clone.transform.position =heroItem[4].trinkets2.transform.position;
						}
					}
					if(equipD.type=="PET"){
						clone.transform.position =heroItem[4].pet.transform.position;
					}
				}else if(EquipData.HERO=="COWBOY"){
					if(equipD.type=="WEAPON"){
						clone.transform.position =heroItem[5].weapons.transform.position;
					}
					if(equipD.type=="ARMOR"){
						clone.transform.position =heroItem[5].armors.transform.position;
					}
					if(equipD.type=="TRINKET"){
						if(heroItem[5].trinkets1!=null){
							clone.transform.position =heroItem[5].trinkets1.transform.position;
						}else{
							clone.transform.position =heroItem[5].trinkets2.transform.position;
						}
					}
					if(equipD.type=="PET"){
						clone.transform.position =heroItem[5].pet.transform.position;
					}
				}else if(EquipData.HERO==""){
						all_List.Add(i, clone);
				}
		}             
	}
	//以下僅限初始化時使用
	//、以下僅限初始化時使用
	public void Start() {
		// Runs after Awake, so all_List is already filled. bagPos is sized to match bag and holds
		// each cell's starting position. An item is placed only if it is active, and its collider
		// is enabled so slot triggers can detect it.
		bagPos = new Vector3[bag.Length];
		//所有道具的總數量
		all_Num = all_List.Count;
		//、取得道具初始位置並存到bagPos陣列內
		for (var i = 0;
		i<bag.Length; i++) {
			bagPos[i] = bag[i].transform.position;
		}
		//、取得道具初始位置並存到bagPos陣列內
		
		for (var i=0;i<all_List.Count;i++) {
			// Items are placed into the bag cell of the same index; those past the last cell stay
			// off screen.
			GameObject go = (GameObject)all_List[i];
			// Cell index equals list index, so an inactive item leaves a gap: if item 1 is
			// inactive, item 2 still goes to cell 2 and cell 1 stays empty.
			if (go.active && i < bagPos.Length){
					go.collider.enabled = true;
					go.transform.position = bagPos[i];
			}
		}   
	}
	/// <summary>
	/// Shows or hides the pet slot each frame by the equipment bar's current animation name; any
	/// other name leaves petObj where it is. The attack and defense labels are refreshed from
	/// heroData every frame once a hero has been picked, so any change to those values appears on
	/// the next frame.
	/// </summary>
	public void Update() {
		//，改變裝備欄樣式
		if(armoryEquipmentBar.GetCurAnim().name=="Armory_EquipmentBar_NoPet"){
			petObj.transform.position =new Vector3(1000,1000,1000);
		}else if(armoryEquipmentBar.GetCurAnim().name=="Armory_EquipmentBar_Pet"){
			petObj.transform.position =new Vector3(-182.1278f,-163.1972f,-200);
		}
		if(heroData!=null){
			attackText.Text = heroData.attack+"";
			defenseText.Text =heroData.defense+"";
		}
	}
	
	/// <summary>
	/// Both managers are cleared before the fade call, so they are already empty when the main menu
	/// scene is requested.
	/// </summary>
	public void Back() {
		EnemyMgr.clear();
		HeroMgr.clear();
		GotoProxy.fadeInScene(GotoProxy.MAIN_MENU);
	}
	
	//每頁最多容納12顆道具(目前尚未限制可購買數量)
	public void NextPage() {
		// Page 3 is the last of four pages, so nothing moves there.
		if (page==3) {
			return;
		}
		if (page<3) {
			nextPage = 1;
			// The current page is pushed left to x = -1000 × (page + 1), so page 1 goes to -2000,
			// and the next page is brought to x 254.085. Moving from page 0 sets the label to 2/4.
			// slObj is parked off screen.
			Vector3 pagePos = bagPage[page].transform.position;
			if (page==2) {
				pagePos.x = -3000;
			} else if (page==1) {
				pagePos.x = -2000;
			} else if (page==0) {
				pagePos.x = -1000;
			}
			bagPage[page].transform.position = pagePos;
			page++;
			pagePos = bagPage[page].transform.position;
			pagePos.x = 254.085f;
			bagPage[page].transform.position = pagePos;
			pageText.Text = (page+1)+"/4";
			slObj.transform.position = new Vector3(1000, 1000, 1000);
		}
		// bagPos is re-read from the cells' current positions after the move, so a later Auto
		// places items where the cells are now.
		for (var i = 0;
		i<bag.Length; i++) {
			bagPos[i] = bag[i].transform.position;
		}
	}
	
	//每頁最多容納12顆道具(目前尚未限制可購買數量)
	public void PreviousPage() {
		// Page 0 is the first page, so nothing moves there.
		if (page==0) {
			return;
		}
		if (page>0) {
			nextPage = 1;
			Vector3 pagePos = bagPage[page].transform.position;
			// Every page leaving backwards goes to -1000, not its own x.
			pagePos.x = -1000;
			bagPage[page].transform.position = pagePos;
			page--;
			pagePos = bagPage[page].transform.position;
			// The page being returned to comes back to x 254.085; going from page 2 to page 1 sets
			// the label to 2/4.
			pagePos.x = 254.085f;
			bagPage[page].transform.position = pagePos;
			pageText.Text = (page+1)+"/4";
		}
		// Re-reads the cell positions for the same reason as NextPage.
		for (var i = 0; i<bag.Length; i++) {
			bagPos[i] = bag[i].transform.position;
		}
	}
	
	//g測試排列(RESET鈕)
	public void Auto() {
		// k counts only active items, so Auto packs them into the first cells with no gaps, unlike
		// Start; those past the last cell stay where they are.
		int k = 0;//重置迴圈
		// autoArrange is reset to 0 only when the last index is reached, so if all_List is empty
		// it keeps its value.
		for (var i=0;i<all_List.Count;i++) {
			GameObject go = (GameObject)all_List[i];
			if (go.active==true && k < bagPos.Length){
					go.collider.enabled = true;
					go.transform.position = bagPos[k];
					k++;
			}
			if(i==all_List.Count-1){
					autoArrange=0;
			}
		}
	}
	
	/// <summary>
	/// Toggles between the equipment view and the hero-select view, and clears the selected item in
	/// both directions. changePlanel and heroListPanel.isSelectMode flip together, and isSelectMode
	/// makes heroP ignore picks while the select panel is open. Only each panel's y changes: -1000
	/// hides it, -96.95119 shows the player and item panels, and -43.52167 shows the select panel.
	/// </summary>
	public void SLplayer() {
		armorySL.itemProperties = null;
		if (changePlanel==0) {
			changePlanel = 1;
			heroListPanel.isSelectMode = true;
		} else {
			changePlanel = 0;
			heroListPanel.isSelectMode = false;
		}
		if(changePlanel==1){
			//關閉PlayerPlanel
			Vector3 playerPos = Armory_PlayerPlanel.transform.position;
			playerPos.y =-1000;
			Armory_PlayerPlanel.transform.position = playerPos;
			//關閉ItemPlanel
			Vector3 itemPos = Armory_ItemPlanel.transform.position;
			itemPos.y =-1000;
			Armory_ItemPlanel.transform.position = itemPos;
			//打開Armory_SLHeroesPlanel
			Vector3 slHeroesPos = Armory_SLHeroesPlanel.transform.position;
			slHeroesPos.y =-43.52167f;
			Armory_SLHeroesPlanel.transform.position = slHeroesPos;
		}else{
			//打開PlayerPlanel
			Vector3 playerPos = Armory_PlayerPlanel.transform.position;
			playerPos.y =-96.95119f;
			Armory_PlayerPlanel.transform.position = playerPos;
			//打開ItemPlanel
			Vector3 itemPos = Armory_ItemPlanel.transform.position;
			itemPos.y =-96.95119f;
			Armory_ItemPlanel.transform.position = itemPos;
			//關閉Armory_SLHeroesPlanel
			Vector3 slHeroesPos = Armory_SLHeroesPlanel.transform.position;
			slHeroesPos.y =-1000;
			Armory_SLHeroesPlanel.transform.position = slHeroesPos;
		}
	}
}
