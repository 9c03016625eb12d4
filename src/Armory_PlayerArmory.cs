/*
 * Equipment slot. An item tagged with the slot's type that enters its trigger is held, marked
 * EQUIPPED and equipped on the current hero's data, and each frame it is snapped back to the
 * slot's position.
 */
using UnityEngine;
using System;
[Serializable]
public class Armory_PlayerArmory : MonoBehaviour {
	public bool isWeapon;
	public GameObject armory;
	public Item_Properties itemProperties;
	public HeroData heroData;
	public ArmoryTypes armoryType = ArmoryTypes.None;
	//、裝備類型
	public string type;
	public void Start() {
			// The enum's name becomes the tag an item must carry to be accepted.
			type = armoryType+"";
	}
	public void Update() {
		if (armory != null && armory.active==false  ) {
			armory = null;
		}
		// A held item that has moved sets the shared static flag unless autoArrange is on. The
		// check below then snaps the item back and clears the flag in the same frame.
		if (armory != null && armory.transform.position != this.transform.position && Merchant_ButtonEven.autoArrange == 0) {
			Merchant_ButtonEven.nextPage = 1;
		}
		if (Merchant_ButtonEven.nextPage == 1 && armory!=null) {
			armory.transform.position = this.transform.position;
			Merchant_ButtonEven.nextPage = 0;	
		}
	}
	public void OnTriggerEnter(Collider other) {
		if (other.tag==type) {
			other.enabled = false;
			// Armory_ButtonEven.heroData must already be set by a hero pick, since equipObj is
			// called on it.
			armory = other.gameObject;
			itemProperties = (Item_Properties)armory.GetComponent("Item_Properties");
			itemProperties.equipDs.state=EquipData.STATE_ENUM.EQUIPPED;
			
			itemProperties.isweapon=true;
			
			//itemProperties.isar等於自己
      itemProperties.isar=this.gameObject;
      
      //先傳物品回到自己這方等裝備物件.(呼叫HeroData.cs裡的方法)
      Armory_ButtonEven.heroData.equipObj(type,itemProperties.equipDs);
      
			print(itemProperties.equipDs);
		}
	}
	//武器屬性
	public void fingerDownHandler() {
	}
}
