/*
 * Makes a bag slot hold one item. An object with one of six item tags that enters the slot's
 * trigger is captured, and each frame the slot pulls it back onto its own position unless the
 * player is touching it; an item that becomes inactive is released.
 */
using UnityEngine;

public class Merchant_Bag : MonoBehaviour {
	public GameObject equip;
	
	public virtual void Update () {
		if(equip!= null && equip.active == false){
			print("123");
			equip = null;
		}
		
		// If the item has drifted off the slot while no auto-arrange is running, nextPage is
		// raised; the block below then snaps the item back and clears the flag.
		if(equip != null && equip.transform.position != transform.position && Merchant_ButtonEven.autoArrange == 0)
			Merchant_ButtonEven.nextPage = 1;
		if(equip != null && Merchant_Select.istouch == false) equip.transform.position = transform.position;
		if(Merchant_ButtonEven.nextPage == 1 && equip != null){
			equip.transform.position = this.transform.position;
			Merchant_ButtonEven.nextPage = 0;
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.tag == "Weapons" || other.tag == "Armors" || other.tag == "Trinkets" || other.tag == "Potions" || other.tag == "Pets" || other.tag == "DropshipFuels"){
			equip = other.gameObject;
			// Disabling the captured item's collider stops it from raising further trigger events.
			other.enabled = false;
		}
	}
}
