/*
 * Acts as a slot holding one item in equip. It takes any object with an item tag that enters its
 * trigger and keeps that item snapped to its own position unless a merchant drag is active. The
 * snapping also uses the static Merchant_ButtonEven flags nextPage and autoArrange.
 */
using UnityEngine;

[System.Serializable]
public class Bag : MonoBehaviour {
	public GameObject equip ;
	public Item_Properties itemProperties;
	
	public virtual void Update (){
		// A deactivated item gives up the slot.
		if(equip!=null && !equip.active)
		equip =null;
		// When the item is out of place and autoArrange is 0, nextPage is raised. The block below
		// uses that to snap the item back and then resets nextPage to 0.
		if(equip !=null && equip.transform.position != transform.position &&
		   Merchant_ButtonEven.autoArrange ==0)
		Merchant_ButtonEven.nextPage =1;
		if(equip !=null && !Merchant_Select.istouch)
		equip.transform.position =transform.position;
		if(Merchant_ButtonEven.nextPage == 1 && equip !=null){
			equip.transform.position =transform.position;
			Merchant_ButtonEven.nextPage =0;
		}	
		// If the item is linked to an armory through isar, that armory's slot reference is
		// cleared.
		if(itemProperties !=null && equip !=null && itemProperties.isar !=null){
			Armory_PlayerArmory playerArmory = (Armory_PlayerArmory) itemProperties.isar.GetComponent("Armory_PlayerArmory");
			playerArmory.armory = null;	
		}
	}
	
	public virtual void OnTriggerEnter (Collider other){
		if( other.tag =="Weapons" ||
		   other.tag =="Armors" ||
		   other.tag =="Trinkets" ||
		   other.tag =="Potions" ||
		   other.tag =="Pets" ||
		   other.tag =="DropshipFuels" ){
			equip = other.gameObject;
			itemProperties= (Item_Properties)equip.GetComponent("Item_Properties");
			other.enabled=false;
		}
	}
}
