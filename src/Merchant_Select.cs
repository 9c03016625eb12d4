/*
 * Runs a shop screen where touching a bag slot selects its item and shows the item's icon, name,
 * explanation, hero icons and price. Buy deducts coins and credits through UserInfo and adds the
 * item's data to EquipFactory.list. Sell refunds coins and removes that data. Both save the
 * package. Each frame, Update reloads the balances, handles a newly begun touch and then shows
 * either the buy or the sell button. Which one depends on whether the selected item is owned.
 * Objects are hidden by moving them to (1000,1000,1000).
 */
using UnityEngine;
using System;

[Serializable]
public class Merchant_Select : MonoBehaviour {
	public GameObject slObj;
	public Merchant_Bag bag;
	public GameObject touchObj;
	/// <summary>
	/// Static, so it is shared by every instance; Update only reads it and clears it once no finger
	/// is down.
	/// </summary>
	public static bool istouch = false;
	
	public GameObject[] heroIcon;
	public GameObject[] usedHeroIcon;
	public Item_Properties itemProperties;
	public int coins;
	public SpriteText coinsText;
	public int credits;
	public SpriteText creditsText;
	public int buyCoins;
	public int sellCoins;
	public GameObject buyButton;
	public GameObject sellButton;
	public SpriteText nameText;
	public SpriteText priceText;
	public SpriteText explainText;
	public GameObject weaponIcon;
	
	[HideInInspector]
	public RaycastHit outhit;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public iPhoneTouch touch;
	
	public void Awake(){
		coins = UserInfo.instance.getCoins();
		coinsText.Text = coins+string.Empty;
		credits = UserInfo.instance.getCredits();
		creditsText.Text = credits+string.Empty;
		
		// Replaces any array assigned in the inspector with two empty slots, one per hero icon
		// shown for an item.
		usedHeroIcon = new GameObject[2];
	}
	
	public void Start () {
		weaponIcon.transform.position = new Vector3(1000,1000,1000);
		slObj.transform.position = new Vector3(1000,1000,1000);
		nameText.Text = string.Empty;
		explainText.Text = string.Empty;
		priceText.Text = string.Empty;
	}
	
	/// <summary>
	/// Does nothing unless both balances cover the item's coin price and credit price. On success
	/// the item's data is appended to EquipFactory.list, and equipDiD records the index of that
	/// entry.
	/// </summary>
	public void Buy(){
		if(coins >= itemProperties.price && credits >= itemProperties.credits){
			coins -= itemProperties.price;
			credits -= itemProperties.credits;
			
			UserInfo.instance.consumeCoins(itemProperties.price);
			UserInfo.instance.consumeCredits(itemProperties.credits);
			
			coinsText.Text = coins+string.Empty;
			creditsText.Text = credits+string.Empty;
			itemProperties.isArmory = true;
			itemProperties.equipDs.state = 	EquipData.STATE_ENUM.INVENTORY;	
			EquipFactory.list.Add(itemProperties.equipDs);
			itemProperties.equipDiD = EquipFactory.list.Count-1;
			UserInfo.instance.savePackage();
			
			// After buying, the label shows what selling would return. A credit-only item is worth
			// credits*100 coins, and a coin-only item is worth half its price, so 150 gives 75. If
			// both costs are nonzero, the label is not changed.
			if(itemProperties.price == 0) priceText.Text = "Sale Price: "+itemProperties.credits*100+" Coins";
			else if(itemProperties.credits == 0) priceText.Text = "Sale Price: "+itemProperties.price/2+" Coins";
			
		}
			return;
	}
	
	/// <summary>
	/// Adds both refunds, half the coin price and credits*100, whichever is nonzero. Example: price
	/// 300 with 0 credits returns 150 coins. Credits are never refunded as credits; the credits
	/// label is only redrawn.
	/// </summary>
	public void Sell(){
		coins += itemProperties.price/2;
		coins +=itemProperties.credits*100;
		
		UserInfo.instance.addCoins(itemProperties.price/2);
		UserInfo.instance.addCoins(itemProperties.credits*100);
		
		coinsText.Text = coins+string.Empty;
		creditsText.Text = credits+string.Empty;
		itemProperties.isArmory = false;
		
		itemProperties.equipDs.state = EquipData.STATE_ENUM.STORE;
		// Removes the same data object that Buy appended, matched by the list's equality check.
		EquipFactory.list.Remove(itemProperties.equipDs);
		UserInfo.instance.savePackage();
		
		// After selling, the label goes back to the item's buy price.
		if(itemProperties.price == 0) priceText.Text = "Credits: "+itemProperties.credits;
		else if(itemProperties.credits == 0) priceText.Text = "Coins: "+itemProperties.price;
	}
	
	public void Update () {
		// Balances are reloaded from UserInfo every frame, so the local values changed in Buy and
		// Sell last only until the next frame.
		coins = UserInfo.instance.getCoins();
		coinsText.Text = coins+string.Empty;
		credits = UserInfo.instance.getCredits();
		creditsText.Text = credits+string.Empty;
		
		
		foreach(Touch touch in Input.touches){
			ray = Camera.main.ScreenPointToRay(touch.position);
			
			if(Input.touchCount > 0){
				// The phase tested is that of the first touch, while the ray comes from the touch
				// in the current loop pass.
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					if(Physics.Raycast(ray, out outhit)){
						if(outhit.transform.tag == "Bag"){
							slObj.transform.position = outhit.transform.position;
							bag = outhit.transform.GetComponent("Merchant_Bag") as Merchant_Bag;
							
							// An empty bag slot takes the else branch below, which clears the
							// selection and the item details.
							if(bag.equip != null){
								touchObj = bag.equip;
			
								weaponIcon.transform.position = new Vector3(91,100,-200);
								weaponIcon.renderer.material.mainTexture = touchObj.renderer.material.mainTexture;
								itemProperties = touchObj.GetComponent("Item_Properties") as Item_Properties;
								nameText.Text = itemProperties.QName;
								
								// Each type name maps to a heroIcon index; MARINE and TANK both
								// use index 2. A name that is not listed leaves that usedHeroIcon
								// slot as it was. heroIcon needs at least seven entries.
								if(itemProperties.specialType.length == 2){
									if(object.Equals(itemProperties.specialType[0], "HEALER")) usedHeroIcon[0] = heroIcon[0];
									else if(object.Equals(itemProperties.specialType[0], "MARINE")) usedHeroIcon[0] = heroIcon[2];
									else if(object.Equals(itemProperties.specialType[0], "TANK")) usedHeroIcon[0] = heroIcon[2];
									else if(object.Equals(itemProperties.specialType[0], "TRAINER")) usedHeroIcon[0] = heroIcon[1];
									else if(object.Equals(itemProperties.specialType[0], "PRIEST")) usedHeroIcon[0] = heroIcon[3];
									else if(object.Equals(itemProperties.specialType[0], "WIZARD")) usedHeroIcon[0] = heroIcon[4];
									else if(object.Equals(itemProperties.specialType[0], "COWBOY")) usedHeroIcon[0] = heroIcon[5];
									else if(object.Equals(itemProperties.specialType[0], "DRUID")) usedHeroIcon[0] = heroIcon[6];
									if(object.Equals(itemProperties.specialType[1], "HEALER")) usedHeroIcon[1] = heroIcon[0];
									else if(object.Equals(itemProperties.specialType[1], "MARINE")) usedHeroIcon[1] = heroIcon[2];
									else if(object.Equals(itemProperties.specialType[1], "TANK")) usedHeroIcon[1] = heroIcon[2];
									else if(object.Equals(itemProperties.specialType[1], "TRAINER")) usedHeroIcon[1] = heroIcon[1];
									else if(object.Equals(itemProperties.specialType[1], "PRIEST")) usedHeroIcon[1] = heroIcon[3];
									else if(object.Equals(itemProperties.specialType[1], "WIZARD")) usedHeroIcon[1] = heroIcon[4];
									else if(object.Equals(itemProperties.specialType[1], "COWBOY")) usedHeroIcon[1] = heroIcon[5];
									else if(object.Equals(itemProperties.specialType[1], "DRUID")) usedHeroIcon[1] = heroIcon[6];
								}
								else if(itemProperties.specialType.length == 1){
									if(object.Equals(itemProperties.specialType[0], "HEALER")) usedHeroIcon[0] = heroIcon[0];
									else if(object.Equals(itemProperties.specialType[0], "MARINE")) usedHeroIcon[0] = heroIcon[2];
									else if(object.Equals(itemProperties.specialType[0], "TANK")) usedHeroIcon[0] = heroIcon[2];
									else if(object.Equals(itemProperties.specialType[0], "TRAINER")) usedHeroIcon[0] = heroIcon[1];
									else if(object.Equals(itemProperties.specialType[0], "PRIEST")) usedHeroIcon[0] = heroIcon[3];
									else if(object.Equals(itemProperties.specialType[0], "WIZARD")) usedHeroIcon[0] = heroIcon[4];
									else if(object.Equals(itemProperties.specialType[0], "COWBOY")) usedHeroIcon[0] = heroIcon[5];
									else if(object.Equals(itemProperties.specialType[0], "DRUID")) usedHeroIcon[0] = heroIcon[6];
								}
								
								explainText.Text = itemProperties.explain;
								
								// All hero icons are hidden first. Two types are placed at x 285
								// and 377, and one type at x 335. No type shows heroIcon[6] at its
								// own position.
								if(itemProperties.specialType.length == 2){
									for(int i2 = 0; i2 < heroIcon.Length; i2++) heroIcon[i2].transform.position = new Vector3(1000,1000,1000);
									
									usedHeroIcon[0].transform.position = new Vector3(285, -59,-100);
									usedHeroIcon[1].transform.position = new Vector3(377, -59,-100);
								}else if(itemProperties.specialType.length == 1){
									for(int i2 = 0; i2 < heroIcon.Length; i2++)heroIcon[i2].transform.position = new Vector3(1000,1000,1000);
									usedHeroIcon[0].transform.position = new Vector3(335, -59,-100);
								}else if(itemProperties.specialType.length == 0){
									for(int i2 = 0; i2 < heroIcon.Length; i2++)heroIcon[i2].transform.position = new Vector3(1000,1000,1000);									
									heroIcon[6].transform.position = new Vector3(337.9352f, -90,-100);
								}
								
								// An item not yet owned shows its buy price in credits or coins;
								// an owned item shows its sale value worked out as in Buy.
								if(itemProperties.isArmory == false){
									if(itemProperties.price == 0) priceText.Text = "Credits: "+itemProperties.credits;
									else if(itemProperties.credits == 0) priceText.Text = "Coins: "+itemProperties.price;
								}else{
									if(itemProperties.price == 0) priceText.Text = "Sale Price: "+itemProperties.credits*100+" Coins";
									else if(itemProperties.credits == 0) priceText.Text = "Sale Price: "+itemProperties.price/2+" Coins";
								}
							}else{
								touchObj = null;
								weaponIcon.renderer.material.mainTexture = null;
								weaponIcon.transform.position = new Vector3(1000,1000,1000);
								nameText.Text = string.Empty;
								explainText.Text = string.Empty;
								priceText.Text = string.Empty;
							}
						}
						
						// Touching an armory slot moves the highlight only when no item is
						// selected.
						if(outhit.transform.tag == "Armory"){
							if(touchObj == null)slObj.transform.position = outhit.transform.position;
						}
					}
				}
			}
		}
		
		// Once every finger is lifted after istouch was set, colliders are re-enabled and the held
		// item is put back at the highlight's position. The selection is then cleared.
		if(Input.touchCount == 0 && istouch == true){		
			if(bag.equip != null) bag.equip.collider.enabled = true;
			if(touchObj != null){
				touchObj.transform.position = slObj.transform.position;
				touchObj.collider.enabled = true;
			}
			touchObj = null;
			istouch = false;
		}
		
		// With nothing selected, the buttons, icon, texts and hero icons are hidden and both used
		// icon slots are emptied.
		if(touchObj == null){
			buyButton.transform.position = new Vector3(1000,1000,1000);
			sellButton.transform.position = new Vector3(1000,1000,1000);
			
			weaponIcon.transform.position = new Vector3(1000,1000,1000);
			
			nameText.Text = string.Empty;
			explainText.Text = string.Empty;
			priceText.Text = string.Empty;
			
			for(var i = 0; i < heroIcon.Length; i++) heroIcon[i].transform.position = new Vector3(1000,1000,1000);
			usedHeroIcon[0] = null;
			usedHeroIcon[1] = null;
		}else{
			// The buy button shows for items not owned and the sell button for owned ones, both at
			// the same spot.
			if(itemProperties.isArmory == false){
				buyButton.transform.position = new Vector3(240,-170,-200);
				sellButton.transform.position = new Vector3(1000,1000,1000);
			}else {
				buyButton.transform.position = new Vector3(1000,1000,1000);
				sellButton.transform.position = new Vector3(240,-170,-200);
			}
		}
		
		if(touchObj != null){
			// A selected item whose collider is off is moved out of view to (2000,2000,2000).
			if(touchObj.collider.enabled == false){
				touchObj.transform.position = new Vector3(2000, 2000, 2000);
			}
		}else slObj.transform.position = new Vector3(1000,1000,1000);
	}
}
