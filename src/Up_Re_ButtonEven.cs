/*
 * Drives an equipment upgrade and repair panel. Each frame, Update follows the item held in
 * DragObj.dragObj_WeaponItem and calls showEquipmentInfo, which fills the next-level stat texts,
 * the sell price and up to three suited-hero slots with comparison arrows. NextWeapon and
 * UndoWeapon step through EquipFactory.list, skipping chest entries, and point the shared dragged
 * item at the chosen entry so the next Update shows it. The static equipNum, with 10000 meaning
 * unset, is captured in Update and consumed by OutUpFrame when the panel closes. Repair,
 * repairAllBtnDown and Upgrade act on the field ed, which showEquipmentInfo keeps in step with the
 * dragged item.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Up_Re_ButtonEven : MonoBehaviour {
	public GameObject upButton;
	public GameObject upFrame;	
	public GameObject itemFrame;
	public DragObj dragObj;
	public EquipData ed;
	public Weapon_Item wi;
	public int wNum;
	public UIButton allRepairButton;
	public string lableInfo;
	public ItemList itemList;
	/// <summary>
	/// Static flag that OutUpFrame clears to 0; nothing in this class sets it to anything else.
	/// </summary>
	public static int isUp = 0;
	public GameObject percent;
	public UnityScript.Lang.Array allPercent = new UnityScript.Lang.Array();
	public Texture2D in_repair;
	public Texture2D need_repair;
	public GameObject UpButton;
	public GameObject Armory_PlayerPlanel;
	public GameObject needrepairICON;
	public GameObject needrepairClone;
	public GameObject playerPlanel;
	public SpriteText nextAtkText;
	public SpriteText nextDefText;
	
	public GameObject upground1;
	public GameObject upground2;
	
	public GameObject backObj;
	public GameObject[] heroIco;
	
	public PackedSprite[] s;
	public GameObject[] sObj;
	public GameObject[] sArrow;
	public SpriteText[] lvText;
	public GameObject[] hideIcon;
	
	public Weapon_Item equipListObj;
	public EquipData currentEquipD;
	public ButtonEven buttonEven;
	public GameObject hideObj;
	
	/// <summary>
	/// Shared across instances, and 10000 means no equipment number has been captured yet. Update
	/// sets it and OutUpFrame consumes it, then restores 10000.
	/// </summary>
	public static int equipNum = 10000;
	
	public virtual void Start ()
	{
	}
	
	public virtual void showEquipmentInfo ()
	{
		// Everything below reads the dragged item directly, while ed is set to its equipDs for the
		// repair and upgrade handlers.
		if (DragObj.dragObj_WeaponItem != null) {
			bool hasCompareValue = true;
			int itemValue = 0;
			ed = DragObj.dragObj_WeaponItem.equipDs;
			// When an upgrade weapon is already set and the dragged item is outside the armory,
			// the dragged item becomes ItemList.upWeapon. Its sell price is half the price plus
			// 100 per credit, so price 300 with 2 credits gives 150 + 200 = 350.
			if (ItemList.upWeapon != null && DragObj.dragObj_WeaponItem != null && DragObj.dragObj_WeaponItem.inArmory == false) {
				ItemList.upWeapon = DragObj.dragObj_WeaponItem;
				dragObj.sellText.Text = ItemList.upWeapon.equipDs.price / 2 + ItemList.upWeapon.equipDs.credits * 100 + string.Empty;
			}
			if (DragObj.dragObj_WeaponItem.equipDs.type == "Weapons") {
				nextAtkText.Text = DragObj.dragObj_WeaponItem.equipDs.getNextLvData () + string.Empty;
				nextDefText.Text = "0";
				itemValue = DragObj.dragObj_WeaponItem.equipDs.eft.num;
			} else if (DragObj.dragObj_WeaponItem.equipDs.type == "Armors") {
				nextAtkText.Text = "0";
				nextDefText.Text = DragObj.dragObj_WeaponItem.equipDs.getNextLvData () + string.Empty;
				itemValue = DragObj.dragObj_WeaponItem.equipDs.eft.num;
			} else if (DragObj.dragObj_WeaponItem.equipDs.type == "Trinkets") {
				nextAtkText.Text = "0";
				nextDefText.Text = "0";
				// Trinkets keep hasCompareValue false, so the comparison arrows below are left as they were.
				hasCompareValue = false;
			}
			int heroValue = 0;
			int j = 0;
			
			// Each suited hero type fills one of three slots with its icon animation and hero
			// level, and slots past the type count are hidden. If the item page is not built yet,
			// the method returns before touching any slot.
			if (DragObj.dragObj_WeaponItem.equipDs.specialType.length >= 1) {
				int i = 0;
				if (!ItemList.isPageBuilt)
					return;
				while (i < 3) {
					if (i < DragObj.dragObj_WeaponItem.equipDs.specialType.length) {
						sObj [i].SetActiveRecursively (true);
						// Each type maps to a fixed animation frame and heroData index. j keeps
						// that index for the value lookup below and starts at 0.
						if (RuntimeServices.EqualityOperator (DragObj.dragObj_WeaponItem.equipDs.specialType [i], "HEALER")) {
							s [i].PlayAnim (4);
							lvText [i].Text = "Lv" + itemList.heroData [5].lv + string.Empty;
							j = 5;
						}
						else if (RuntimeServices.EqualityOperator (DragObj.dragObj_WeaponItem.equipDs.specialType [i], "MARINE")) {
							s [i].PlayAnim (1);
							lvText [i].Text = "Lv" + itemList.heroData [4].lv + string.Empty;
							j = 4;
						}
						else if (RuntimeServices.EqualityOperator (DragObj.dragObj_WeaponItem.equipDs.specialType [i], "TANK")) {
							s [i].PlayAnim (7);
							lvText [i].Text = "Lv" + itemList.heroData [6].lv + string.Empty;
							j = 6;
						}
						else if (RuntimeServices.EqualityOperator (DragObj.dragObj_WeaponItem.equipDs.specialType [i], "TRAINER")) {
							s [i].PlayAnim (2);
							lvText [i].Text = "Lv" + itemList.heroData [3].lv + string.Empty;
							j = 3;
						}
						else if (RuntimeServices.EqualityOperator (DragObj.dragObj_WeaponItem.equipDs.specialType [i], "PRIEST")) {
							s [i].PlayAnim (3);
							lvText [i].Text = "Lv" + itemList.heroData [2].lv + string.Empty;
							j = 2;
						}
						else if (RuntimeServices.EqualityOperator (DragObj.dragObj_WeaponItem.equipDs.specialType [i], "WIZARD")) {
							s [i].PlayAnim (0);
							lvText [i].Text = "Lv" + itemList.heroData [1].lv + string.Empty;
							j = 1;
						}
						else if (RuntimeServices.EqualityOperator (DragObj.dragObj_WeaponItem.equipDs.specialType [i], "COWBOY")) {
							s [i].PlayAnim (5);
							lvText [i].Text = "Lv" + itemList.heroData [0].lv + string.Empty;
							j = 0;
						}
						else if (RuntimeServices.EqualityOperator (DragObj.dragObj_WeaponItem.equipDs.specialType [i], "DRUID")) {
							s [i].PlayAnim (6);
							lvText [i].Text = "Lv" + itemList.heroData [7].lv + string.Empty;
							j = 7;
						}
						// heroValue is the suited hero's current gear value of the same kind. An arrow
						// points up when this item's value (itemValue) is higher, down when lower, and is
						// hidden when they are equal.
						if (DragObj.dragObj_WeaponItem.equipDs.type == "Weapons")
							heroValue = itemList.heroData [j].getWeaponValue ();
						else if (DragObj.dragObj_WeaponItem.equipDs.type == "Armors")
							heroValue = itemList.heroData [j].getArmorValue ();
						if (hasCompareValue) {						
							PackedSprite ps = (PackedSprite)sArrow [i].gameObject.GetComponent ("PackedSprite");
							if (itemValue > heroValue) {
								sArrow [i].active = true;
								ps.DoAnim ("HighArrow");
							} else if (itemValue < heroValue) {
								sArrow [i].active = true;
								ps.DoAnim ("LowArrow");
							} else
								sArrow [i].active = false;
						}
					} else {
						sObj [i].SetActiveRecursively (false);
					}
					++i;
				}
				// With suited heroes shown, heroIco[8] is parked off-screen.
				heroIco [8].transform.localPosition = new Vector3 (-1000, 1000, 1000);
			} else if (DragObj.dragObj_WeaponItem.equipDs.specialType.length == 0) {
				int i = 0;
				while (i < 3) {
					sObj [i].SetActiveRecursively (false);				
					++i;
				}
				// With no suited heroes, heroIco[8] is put back at its visible spot.
				heroIco [8].transform.localPosition = new Vector3 (-250, -120, -10);
			}
		} else {
			ed = null;
		}
	}
	
	public virtual void Update ()
	{
		if (DragObj.dragObj_WeaponItem != null) {
			wi = DragObj.dragObj_WeaponItem;
			// Only a store item captures equipNum, and only while it is unset. The children of the
			// first bag object are walked, and the last one not named bagItem supplies the number.
			if (equipNum == 10000) {
				if (wi.isStore) {
					GameObject gameObject = (GameObject)ItemList.allBagObj [0];
					IEnumerator e = gameObject.transform.GetEnumerator ();
					while (e.MoveNext()) {
						Transform transform = (Transform)e.Current;
						Weapon_Item weapon_Item;
						if (transform.name != "bagItem") {
							weapon_Item = (Weapon_Item)transform.GetComponent (typeof(Weapon_Item));
							equipNum = weapon_Item.equipNum;
						}
					}
				}
			}
		} else if (wi != null) {
			// When the dragged item is gone, the cached item and equipNum are reset so the next
			// store item captures a fresh number.
			wi = null;
			equipNum = 10000;
		}
		if (wi != null) {
			if (wi.isStore) {
				// Store items show backObj in place, and other items park it far off-screen.
				backObj.transform.localPosition = new Vector3 (-227.7592f, 21.09637f, -10);
			} else {
				backObj.transform.localPosition = new Vector3 (1000, 1000f, 1000);
			}
			int i;
			// Trinkets hide the hideIcon objects, in line with showEquipmentInfo zeroing both stat
			// texts for them.
			if (wi.equipDs.type == "Trinkets") {
				i = 0;
				while (i < hideIcon.Length) {
					hideIcon [i].active = false;
					++i;		
				}
			} else {
				i = 0;
				while (i < hideIcon.Length) {
					hideIcon [i].active = true;
					++i;		
				}
			}
		}
		// Runs every frame whatever the branches above did, and it sets ed to null when nothing is
		// dragged.
		showEquipmentInfo ();
	}
	
	
	public virtual void OutUpFrame ()
	{
		upFrame.transform.localPosition = new Vector3 (1000, 1000, 1000);
		DragObj.dragObj_WeaponItem = null;
		wi = null;
		isUp = 0;
		Debug.Log ("equipNum != 10000    " + equipNum);
		// equipNum is rounded down to a multiple of 6 before the rebuild, so 14 - 14 % 6 = 12. The
		// sentinel is restored afterwards.
		if (equipNum != 10000) {
			itemList.creteEquipObj (equipNum - equipNum % 6);		
			equipNum = 10000;
		}		
	}
	
	public virtual void repairAllBtnDown ()
	{
		// A flat 250 credits is charged only when the list has entries, however many of them need
		// repair. Every entry gets full durability and its repair timer cleared.
		if (itemList.allList.Count != 0) {
			EquipData equipData;
			IEnumerator e = itemList.allList.GetEnumerator ();
			while (e.MoveNext()) {
				equipData = (EquipData)e.Current;
				equipData.currentDurability = equipData.maxDurability;
				equipData.repairStartTime = 0;
			}
			UserInfo.instance.consumeCredits (250);
		}
		if (!RuntimeServices.EqualityOperator (ed, null)) {
			// Integer percentage, so 37 of 50 gives 74. Zero or less shows Need Repair instead.
			int repairPercentage = ed.currentDurability * 100 / ed.maxDurability;
			dragObj.need_SpriteText.Text = repairPercentage <= 0 ? "Need Repair" : repairPercentage + "%";
			dragObj.repairCoins_SpriteText.Text = ed.repairCoins + " Coins";
			dragObj.repairTime_SpriteText.Text = ed.repairTotalTime + " Hours";
			
			dragObj.explain_SpriteText.Text = lableInfo + " Power " + ed.eft.num;
			dragObj.upExplain_SpriteText.Text = lableInfo + " : " + ed.getNextLvData ();
			dragObj.upCredits_SpriteText.Text = ed.moneyLevel + " Coins";
			
		}
	}
	
	public virtual void Repair ()
	{
		if (!RuntimeServices.EqualityOperator (ed, null)) {
			// needrepair is set to 1 after charging, so a second press during a repair neither
			// restarts the timer nor charges coins again. An item already at full durability is
			// skipped.
			if (ed.currentDurability != ed.maxDurability && dragObj.upItem_WeaponItem.needrepair != 1) {
				ed.repairStartTime = GData.getSystemCurrentTime ();
				UserInfo.instance.consumeCoins (ed.repairCoins);	
				dragObj.upItem_WeaponItem.needrepair = 1;
			}
		}
	}
	
	public virtual void Upgrade ()
	{
		Debug.Log (ed + "<-------synora>");
		if (!RuntimeServices.EqualityOperator (ed, null)) {
			// ShowUpOver and the tracking call run only when a level was gained.
			if (ed.hasNextLv () == true) {
				ed.levelUp ();
				buttonEven.ShowUpOver ();
				Debug.Log (ed.id + " <----equipD.ID   " + ed.lv + "<----equipD.lv");
				TrackDMgr.instance.upgrades (ed.id + string.Empty, ed.lv + string.Empty);
			}
		}
	}
	
	public virtual void NextWeapon ()
	{
		// Counts entries other than chests and keys. With none, the recursive chest skip below
		// would never find an entry, so the method returns.
		int nonChestCount = 0;
		for (int di = 0; di < EquipFactory.list.Count; di++) {
			EquipData entry = (EquipData)EquipFactory.list [di];
			if (entry.type != "ChestBox" && entry.type != "ChestBoxKey") {
				nonChestCount++;
			}
		}
		Debug.Log ("------> " + nonChestCount);
		if (nonChestCount == 0)
			return;
		// When ItemList asks for it, the position is reseeded from the dragged item. Armory items
		// start at the list count and others at their objList_ID, and the current upWeapon becomes
		// the reusable preview item.
		if (itemList.upWiUpdate) {
			wi = DragObj.dragObj_WeaponItem;
			if (wi.inArmory) {
				wNum = EquipFactory.list.Count;
			} else {
				wNum = wi.objList_ID;
			}
			
			itemList.upWiUpdate = false;
			if (ItemList.upWeapon != null)
				equipListObj = ItemList.upWeapon;
		}
		wNum++;
		int n = EquipFactory.list.Count;
		// This local hides the field ed, so the field is only refreshed from the dragged item by
		// the next showEquipmentInfo.
		EquipData ed = null;
		
		// Wraps past the end to the first entry, so with 5 entries wNum 5 becomes 0.
		if (wNum > n - 1)
			wNum = 0;
		if (wNum < EquipFactory.list.Count) {
			ed = (EquipData)EquipFactory.list [wNum];
			// Chest entries are skipped by stepping again. wNum has already moved, so each
			// recursive call advances one more place.
			if (ed.type == "ChestBox" || ed.type == "ChestBoxKey") {
				NextWeapon ();
				return;
				
				
			}
			
			// The single equipListObj is rewritten in place as a store item for this entry rather
			// than a new object being made. It then becomes the dragged item that Update and
			// showEquipmentInfo read.
			wi = equipListObj;
			wi.equipDs = ed;
			wi.isStore = true;
			wi.objList_ID = wNum;
			wi.equipNum = wNum;
			wi.id = ed.id;
			wi.spData = new string[wi.equipDs.specialType.length];
			dragObj.upICO.renderer.material.mainTexture = (Texture)Resources.Load ("itemIcons/" + ed.iconID);
			wi.icon = (Texture2D)dragObj.upICO.renderer.material.mainTexture;
			wi.transform.tag = ed.type;
			DragObj.dragObj_WeaponItem = wi;
			dragObj.sellText.Text = ItemList.upWeapon.equipDs.price / 2 + ItemList.upWeapon.equipDs.credits * 100 + string.Empty;
			Debug.Log (EquipFactory.list.Count + " wNum = itemList.allObjList.length "   + wNum + "  dragObj.dragObj_WeaponItem:" + itemList.allObjList.length);
			backObj.transform.localPosition = new Vector3 (-227.7592f, 21.09637f, -10);
		} else {
			// Positions at or past the factory list count address itemList.allObjList, offset by
			// that count.
			GameObject weaponsOBJ = (GameObject)itemList.allObjList [wNum - EquipFactory.list.Count];
			Debug.Log (weaponsOBJ + " wNum < itemList.allObjList.length " + wNum + "--------->" + itemList.allObjList.length);	
			wi = (Weapon_Item)weaponsOBJ.GetComponent ("Weapon_Item");
			dragObj.upICO.renderer.material.mainTexture = weaponsOBJ.renderer.material.mainTexture;
			DragObj.dragObj_WeaponItem = wi;
			backObj.transform.localPosition = new Vector3 (1000, 1000f, 1000);
			
		}
	}
	
	public virtual void UndoWeapon ()
	{
		int nonChestCount = 0;
		for (int di = 0; di < EquipFactory.list.Count; di++) {
			EquipData entry = (EquipData)EquipFactory.list [di];
			if (entry.type != "ChestBox" && entry.type != "ChestBoxKey") {
				nonChestCount++;
			}
		}
		Debug.Log ("------> " + nonChestCount);
		if (nonChestCount == 0)
			return;
		
		if (itemList.upWiUpdate) {
			wi = DragObj.dragObj_WeaponItem;
			if (wi.inArmory) {
				// Seeding armory items at the list count makes the first decrement land on the
				// last entry, so 5 entries give index 4.
				wNum = EquipFactory.list.Count;
			} else {
				wNum = wi.objList_ID;
			}
			itemList.upWiUpdate = false;
			if (ItemList.upWeapon != null)
				equipListObj = ItemList.upWeapon;
		}
		wNum-- ;
		int n = EquipFactory.list.Count;
		EquipData ed = null;
		Debug.Log(wNum+"wNum");
		// Wraps below zero to the last entry.
		if (wNum < 0)
			wNum = n - 1;
		
		if (wNum < EquipFactory.list.Count) {
			ed = (EquipData)EquipFactory.list [wNum];
			// Chests are skipped backwards the same way NextWeapon skips them forwards.
			if (ed.type == "ChestBox" || ed.type == "ChestBoxKey") {				
				UndoWeapon ();
				return;
			}
			
			dragObj.upICO.renderer.material.mainTexture = (Texture)Resources.Load ("itemIcons/" + ed.iconID);
			wi = equipListObj;
			wi.equipDs = ed;
			wi.isStore = true;
			wi.objList_ID = wNum;
			wi.equipNum = wNum;
			wi.id = ed.id;
			wi.spData = new string[wi.equipDs.specialType.length];
			wi.icon = (Texture2D)dragObj.upICO.renderer.material.mainTexture;
			wi.transform.tag = ed.type;
			DragObj.dragObj_WeaponItem = wi;
			backObj.transform.localPosition = new Vector3 (-227.7592f, 21.09637f, -10);
			dragObj.sellText.Text = ItemList.upWeapon.equipDs.price / 2 + ItemList.upWeapon.equipDs.credits * 100 + string.Empty;
			Debug.Log (EquipFactory.list.Count + " wNum = itemList.allObjList.length "   + wNum + "  dragObj.dragObj_WeaponItem:" + DragObj.dragObj_WeaponItem.isStore);
			
		} else {
			GameObject weaponsOBJ = (GameObject)itemList.allObjList [wNum - EquipFactory.list.Count];
			Debug.Log (weaponsOBJ + " wNum < itemList.allObjList.length " + wNum + "--------->" + itemList.allObjList.length);	
			wi = (Weapon_Item)weaponsOBJ.GetComponent ("Weapon_Item");
			dragObj.upICO.renderer.material.mainTexture = weaponsOBJ.renderer.material.mainTexture;
			DragObj.dragObj_WeaponItem = wi;
			backObj.transform.localPosition = new Vector3 (1000, 1000f, 1000);
			
		}
		
	}
	
	public virtual void inUp ()
	{
		// Opening the upgrade view parks upground1 far away, hides hideObj and moves upground2 to
		// world z -300. backUp reverses this, placing upground1 at z -200.
		upground1.transform.localPosition = new Vector3 (10000, 10000, 10000);
		hideObj.active = false;
		upground2.transform.position = new Vector3 (0, 0, -300);
	}
	
	public virtual void backUp ()
	{
		hideObj.active = true;
		upground2.transform.localPosition = new Vector3 (10000, 10000, 10000);
		upground1.transform.position = new Vector3 (0, 0, -200);
	}
	
	public virtual void Main ()
	{
	}
}
