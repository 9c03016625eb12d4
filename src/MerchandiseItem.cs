/*
 * Shows one shop entry for the EquipData in equipD and runs its purchase flow. The init methods
 * and setAvailabel each read equipD to set sprite visibility, animations, colours, text and
 * positions, so equipD must be assigned before any of them runs. Both buy buttons call buyItem,
 * which opens either a confirmation dialog or a go-to-store dialog. Confirming leads to
 * submitButItem, which charges coins or credits, then adds a clone to the inventory or grants the
 * merchandise effect. While a sale is running, timerHandler is scheduled every minute until the
 * sale ends and the list price is shown again.
 */
using System;

using UnityEngine;

[System.Serializable]
public class MerchandiseItem : MonoBehaviour 
{
	    public BGMeshColor centerBg;
		public drawFrame drawF;
	
		public GameObject itemIcon;
		
		//button to buy
		public UIButton coinsBuyBtn;
		public UIButton creditBuyBtn;
		
		
		public SpriteText title;
		public SpriteText des;
		public SpriteText price;//default
		public SpriteText atkNum;		
					
		public SpriteText useable;
		public PackedSprite creditsIcon;
		public PackedSprite atkIcon;		
		
		public GameObject triangleIcon;
		public SpriteText tagText;
		
		public GameObject off;
		public GameObject offBg;

		public SpriteText timer;
		public SpriteText percentage;
		public SpriteText sale;
		public GameObject saleIcon;
		
		/// <summary>
		/// The item this entry shows. Every init method, the timer and the buy flow read its price,
		/// credits, sale fields, dif, tag and eft.
		/// </summary>
		public EquipData equipD;
		
		public PackedSprite []usableObjs;
		public PackedSprite []arrowObjs;		
		/// <summary>
		/// Compared against equipD.type to pick layout and purchase behaviour. COINS and the potion
		/// types are granted directly, while CREDITS goes through the store.
		/// </summary>
		public static string POTION_A="POTION_A";
		public static string POTION_B="POTION_B";
		public static string COINS="COINS";
		public static string CREDITS="CREDITS";
		
		public string type;

		/// <summary>
		/// These objects are greyed through the "_GrayFactor" material property when the entry is
		/// unavailable.
		/// </summary>
		public GameObject []displayObjs;

		public GameObject lockIcon;
		public SpriteText lockTxt;

		// Use this for initialization
		public virtual void Start () 
		{
			// Both buttons call buyItem on this component, so coin and credit items share one
			// entry point that branches on equipD.
			coinsBuyBtn.scriptWithMethodToInvoke = this;
        	coinsBuyBtn.methodToInvoke = "buyItem";
			
			creditBuyBtn.scriptWithMethodToInvoke = this;
        	creditBuyBtn.methodToInvoke = "buyItem";
		

		}
		
		public virtual void initUsable()
		{
			// Starts by hiding all three slots of each array, so slots beyond specialType's count
			// stay hidden. This assumes specialType has at most three entries.
			usableObjs[0].gameObject.renderer.enabled=false;
			usableObjs[1].gameObject.renderer.enabled=false;
			usableObjs[2].gameObject.renderer.enabled=false;
			
			arrowObjs[0].gameObject.renderer.enabled=false;
			arrowObjs[1].gameObject.renderer.enabled=false;
			arrowObjs[2].gameObject.renderer.enabled=false;
			
			// For each special type, shows its icon and looks up the first hero in
			// UserInfo.heroDataList with a matching type, so its current weapon or armour value
			// can be compared.
			for(var i=0;i<equipD.specialType.length;i++)
			{
				var t=equipD.specialType[i] as String;
				HeroData h=null;
				for(var j=0;j<UserInfo.heroDataList.length;j++)
				{
					HeroData hd=UserInfo.heroDataList[j] as HeroData;
					if(t.Equals(hd.type))
					{
						h=hd;
						break;
					}
				}
				
				usableObjs[i].gameObject.renderer.enabled=true;
				usableObjs[i].DoAnim(t);
				//light show
				if(equipD.type==EquipData.WEAPON)
				{
					// If the hero's value equals the item's, the arrow stays hidden. If the hero's
					// value is greater, the arrow plays "low"; otherwise it plays "high".
					if(h.getWeaponValue()==equipD.eft.num)
					{
						//do nothing
					}
					else
					{
						arrowObjs[i].gameObject.renderer.enabled=true;
						if(h.getWeaponValue()>equipD.eft.num)
							arrowObjs[i].DoAnim("low");
						else
							arrowObjs[i].DoAnim("high");			
					}
				}
				else if(equipD.type==EquipData.ARMOR)
				{
					if(h.getArmorValue()==equipD.eft.num)
					{
						//do nothing
					}
					else
					{
						arrowObjs[i].gameObject.renderer.enabled=true;
						if(h.getArmorValue()>equipD.eft.num)
							arrowObjs[i].DoAnim("low");
						else
							arrowObjs[i].DoAnim("high");			
					}
				}
				
				
			}
			
			// CREDITS items hide the currency icon and move the price text 30 units left of its
			// position for other items.
			if(CREDITS.Equals(equipD.type))
			{
				creditsIcon.gameObject.renderer.enabled=false;
				var newVecx=price.gameObject.transform.localPosition;
					newVecx.x=245.6935f;
					price.gameObject.transform.localPosition=newVecx;
			}
			else
			{
				creditsIcon.gameObject.renderer.enabled=true;
				
				var newVecy=price.gameObject.transform.localPosition;
					newVecy.x=275.6935f;
					price.gameObject.transform.localPosition=newVecy;
				
				if(equipD.price!=0)
				{
					creditsIcon.DoAnim("Coins");
					// Integer division makes this true only for prices of 10000 or more. For
					// example, 12000 gives size 26, while 9999 gives 1 and keeps size 30.
					if(equipD.price/10000>0)
						price.SetCharacterSize(26);
					else
						price.SetCharacterSize(30);
				}
				else
				{
					creditsIcon.DoAnim("Credits");
					price.SetCharacterSize(30);
				}
			}		
			
			// Items without an eft always hide the attack/defence icon. Merchandise effects hide
			// it too, and trinkets clear the number and hide the icon even after it was enabled
			// above.
			if(equipD.eft!=null)//only for some equip.
			{
				if(EquipEft.MERCHANDISE.Equals(equipD.eft.eName))
				{
					atkIcon.gameObject.renderer.enabled=false;
				}
				else
				{
					atkIcon.gameObject.renderer.enabled=true;
					if(equipD.eft.eName==EquipEft.DEF)
						atkIcon.DoAnim("DEF");
					else
						atkIcon.DoAnim("ATK");
					
					if(equipD.type==EquipData.TRINKET)
					{
						atkNum.Text=String.Empty;
						atkIcon.gameObject.renderer.enabled=false;
					}
					else
					{
						atkIcon.gameObject.renderer.enabled=true;					
					}
				}
					
			}
			else
			{
				atkIcon.gameObject.renderer.enabled=false;
			}
		}
		
		
		public virtual void setAvailabel(bool isAvailable)
		{
			// Buttons, lock icon and lock text are set inside the loop, so an empty displayObjs
			// array leaves all of them unchanged.
			for(var i=0;i<displayObjs.Length;i++)
			{
				if(isAvailable)
				{
					displayObjs[i].renderer.material.SetFloat("_GrayFactor",0);
					coinsBuyBtn.controlIsEnabled=true;	
					creditBuyBtn.controlIsEnabled=true;
				
					lockIcon.SetActiveRecursively(false);
					lockTxt.Text=String.Empty;	
				}
				else
				{
					displayObjs[i].renderer.material.SetFloat("_GrayFactor",1);//gray
					drawF.resetSize();
					centerBg.resetColor(new Color32(128,128,128,255),new Color32(128,128,128,255));
					
					// The triangle is only greyed when a tag exists, matching initTag, which only
					// shows it then.
					if(equipD.tag!=String.Empty)
					{
						triangleIcon.renderer.material.SetColor("_Color",new Color(0.5f,0.5f,0.5f,1));
					}
					
					coinsBuyBtn.controlIsEnabled=false;	
					creditBuyBtn.controlIsEnabled=false;
					
					// Items above the unlocked difficulty show a difficulty label instead of the
					// unlock level.
					if(equipD.dif>difficultyManager.maxDifficulty)
						lockTxt.Text="SuperNova";
					else	
						lockTxt.Text="Unlock at level "+equipD.makeAvailableAt;
					lockIcon.SetActiveRecursively(true);
				}
			}
		}

		public virtual void initBg()
		{
			// The background tint is chosen by difficulty tier first (2, or above 2). Otherwise it
			// depends on whether the item is priced in coins (price not 0) or not.
			if(equipD.dif>1)
			{
				if (equipD.dif == 2) {
					drawF.resetSize ();
					centerBg.resetColor (new Color32 (211, 93, 63, 255), new Color32 (211, 93, 63, 255));						
				} else {
					drawF.resetSize ();
					centerBg.resetColor (new Color32 (177, 15, 22, 255), new Color32 (177, 15, 22, 255));						
				}
			}
			else
			{
				if(equipD.price!=0)
				{
					drawF.resetSize ();
					centerBg.resetColor (new Color32 (63, 187, 227, 255), new Color32 (63, 187, 227, 255));												
				}
				else
				{
					drawF.resetSize ();
					centerBg.resetColor (new Color32 (145, 249, 90, 255), new Color32 (145, 249, 90, 255));												
				}
			}
		}
		
		public virtual void initTag()
		{
			// With a tag, the triangle is tinted from equipD.rgb and the timer moves to x=-190.
			// Without one, the timer sits at x=-265.
			if(equipD.tag!=String.Empty)
			{
				triangleIcon.gameObject.renderer.enabled=true;
				tagText.Text=equipD.tag;
				triangleIcon.renderer.material.SetColor("_Color",new Color(equipD.rgb[0],equipD.rgb[1],equipD.rgb[2],1));
				
				var newVec=timer.gameObject.transform.localPosition;
				newVec.x=-190;
				timer.gameObject.transform.localPosition=newVec;
			}
			else
			{
				triangleIcon.gameObject.renderer.enabled=false;
				tagText.Text=String.Empty;
				
				var oldVec=timer.gameObject.transform.localPosition;
				oldVec.x=-265;
				timer.gameObject.transform.localPosition=oldVec;
			}			
		}
		
		public virtual void initSale()
		{
			// A sale counts as active only when salePrice is nonzero and the current tick is
			// before saleEndTime. The same test is repeated in timerHandler, buyItem and
			// submitButItem.
			if(equipD.salePrice!=0 && GData.getSystemCurrentTiker() < equipD.saleEndTime)
			{
				off.gameObject.renderer.enabled=true;
				offBg.gameObject.renderer.enabled=true;
				saleIcon.gameObject.renderer.enabled=true;
				
				price.Text=equipD.salePrice+string.Empty;
					
				if(equipD.price!=0)
				{
					sale.Text=equipD.price+string.Empty;
					// The discount uses integer math. For example, price 200 and salePrice 150
					// give 150*100/200=75, so the label shows "25%".
					percentage.Text=(100-equipD.salePrice*100/equipD.price)+"%";
				}
				else
				{
					sale.Text=equipD.credits+string.Empty;
					percentage.Text=(100-equipD.salePrice*100/equipD.credits)+"%";
				}
				updateTimer();
			}
			else
			{
				off.gameObject.renderer.enabled=false;
				offBg.gameObject.renderer.enabled=false;
				saleIcon.gameObject.renderer.enabled=false;

				sale.Text=String.Empty;
				percentage.Text=String.Empty;
				timer.Text=String.Empty;
			}			
		}
		
		public virtual void updateTimer()
		{
			// The remaining time is treated as seconds, and hours are rounded up. For example,
			// 3700 left gives d=0 and h=1, and the leftover 100 seconds raises h to 2, so the text
			// is "2 hours left!". Exactly 90000 gives "1 days,1 hours left!".
			int t=(int)(equipD.saleEndTime-GData.getSystemCurrentTiker());
			int d=t/(24*3600);
			int h=t%(24*3600)/3600;
			string timeStr=null;
			if(t%(24*3600)%3600>0)
				h++;
			if(d>0)
				timeStr=d+" days,"+h+" hours left!";
			else			
				timeStr=h+" hours left!";
			timer.Text=timeStr;
			
			// The IsInvoking check stops a second repeating schedule from being added when
			// timerHandler calls back into this method. The first refresh comes 60 seconds after
			// the schedule starts.
			if(!IsInvoking("timerHandler"))
				InvokeRepeating("timerHandler",60,60);//update timer!
		}
		
		public virtual void timerHandler()
		{
			// When the sale has ended, this clears the sale visuals, restores the list price
			// (coins price, or credits when price is 0) and stops the repeating call.
			if(equipD.salePrice!=0 && GData.getSystemCurrentTiker() < equipD.saleEndTime)
			{
				updateTimer();
			}
			else
			{
				off.gameObject.renderer.enabled=false;
				offBg.gameObject.renderer.enabled=false;
				saleIcon.gameObject.renderer.enabled=false;

				sale.Text=String.Empty;
				percentage.Text=String.Empty;
				timer.Text=String.Empty;
				
				if(equipD.price!=0)
					price.Text=equipD.price+string.Empty;
				else
					price.Text=equipD.credits+string.Empty;
				CancelInvoke("timerHandler");
			}
		}
		
		public virtual void buyItem()//get item or buy it
		{
			print("buy item: "+equipD.type);
			string title=string.Empty;
			bool isNotEnough=false;
			// Items above the unlocked difficulty only show a message and never reach the payment
			// dialogs.
			if(equipD.dif>difficultyManager.maxDifficulty)
			{
				string message;
				if(equipD.dif==2)
					message="Complete the game in Normal difficulty to access this item.";
				else
					message="Complete the game in Nova to access this item.";
				Alert.show(message);
				return;
			}			
			
			if(CREDITS.Equals(equipD.type))
			{
				// CREDITS items cost real money. The dollar text is credits/100 minus one plus
				// ".99", so 500 credits shows "$4.99".
				title="This will cost  $"+(equipD.credits/100-1)+".99, are you sure ?";
				
				Alert.show(title,submitButItem,cancleBuy);
				
			}
			else
			{
				// Zero credits means a coin-priced item. The balance is checked against salePrice
				// during an active sale and against the list price otherwise.
				if(equipD.credits==0)//coins
				{
					if(equipD.salePrice!=0 && GData.getSystemCurrentTiker() < equipD.saleEndTime)
					{
						if(UserInfo.instance.getCoins()>=equipD.salePrice)
						{
							// The flag ends true when the balance covers the cost. That routes the
							// dialog to submitButItem; otherwise it routes to the store page.
							isNotEnough=true;
							title="This will cost "+equipD.salePrice+" coins, are you sure ?";
						}
						else
						{
							isNotEnough=false;
							title="Not enongh coins ! Do you want to buy some ?";
						}
					}
					else
					{
						if(UserInfo.instance.getCoins()>=equipD.price)
						{
							isNotEnough=true;
							title="This will cost "+equipD.price+" coins, are you sure ?";
						}
						else
						{
							isNotEnough=false;
							title="Not enongh coins ! Do you want to buy some ?";
						}
					}
				}
				else
				{
					if(equipD.salePrice!=0 && GData.getSystemCurrentTiker() < equipD.saleEndTime)
					{
						if(UserInfo.instance.getCredits()>=equipD.salePrice)
						{
							isNotEnough=true;
							title="This will cost "+equipD.salePrice+" credits, are you sure ?";
						}
						else
						{
							isNotEnough=false;
							title="Not enongh credits ! Do you want to buy some ?";
						}
					}
					else
					{
						if(UserInfo.instance.getCredits()>=equipD.credits)
						{
							isNotEnough=true;
							title="This will cost "+equipD.credits+" credits, are you sure ?";
						}
						else
						{
							isNotEnough=false;
							title="Not enongh credits ! Do you want to buy some ?";
						}
					}
				}
				
				if(isNotEnough)
					Alert.show(title,submitButItem,cancleBuy);
				else
					Alert.show(title,gotoBuyCreditsOrCoins,cancleGotoBuy);
			}			
		}
		
		public virtual void cancleBuy()
		{
			
		}
		
		public virtual void cancleGotoBuy()
		{
			// Records the declined store visit under the item id as text.
			TrackDMgr.instance.declinePurchase(equipD.id+string.Empty);	
		}
		public virtual void gotoBuyCreditsOrCoins()
		{
			MerchantsManager merchantsManager=GameObject.Find("Bg_Merchants").GetComponent("MerchantsManager") as MerchantsManager;
			
			// Opens the coins store for coin-priced items, or the credits store otherwise.
			if(equipD.credits==0)
				merchantsManager.gotoBuy(MerchantsManager.BUY_COINS);
			else
				merchantsManager.gotoBuy(MerchantsManager.BUY_CREDITS);
		}
		
		public virtual void submitButItem()
		{
			var isSale=false;
			// Tracking codes are 2 for coins and 1 for credits. realPrice is the list price and
			// productPrice is the amount actually charged.
			var currency=2;
			var productPrice=0;
			var realPrice=0;
			
			bool isBuySucc=false;
			
			// CREDITS items count as successful without charging anything here, because payment
			// happens later through StoreKit. They also skip the itemPurchase tracking call, which
			// only runs in the else branch.
			if(CREDITS.Equals(equipD.type))
			{
				isBuySucc=true;
				productPrice=equipD.credits;
				realPrice=equipD.credits;
				
				// Moves the loading overlay to x=0. disSuppored moves it back to x=1275 when store
				// purchases are unavailable.
				var newVec=GameObject.Find("loadingBg").transform.position;
					newVec.x=0;
					GameObject.Find("loadingBg").transform.position=newVec;
			}
			else
			{							
				if(equipD.credits==0)//coins
				{
					currency=2;
					realPrice=equipD.price;
					
					if(equipD.salePrice!=0 && GData.getSystemCurrentTiker() < equipD.saleEndTime)
					{
						isSale=true;
						productPrice=equipD.salePrice;
						
						isBuySucc=UserInfo.instance.consumeCoins(equipD.salePrice);
					}
					else
					{
						productPrice=equipD.price;
						
						isBuySucc=UserInfo.instance.consumeCoins(equipD.price);
					}
				}
				else
				{
					currency=1;
					realPrice=equipD.credits;
					
					if(equipD.salePrice!=0 && GData.getSystemCurrentTiker() < equipD.saleEndTime)
					{
						isSale=true;
						productPrice=equipD.salePrice;
						
						isBuySucc=UserInfo.instance.consumeCredits(equipD.salePrice);
					}
					else
					{
						productPrice=equipD.credits;
						
						isBuySucc=UserInfo.instance.consumeCredits(equipD.credits);
					}	
				}
				//track item purchase
			TrackDMgr.instance.itemPurchase(equipD.id+":"+equipD.QName,isSale,currency,realPrice,productPrice);
			}
			
			
			// Nothing below runs when consumeCoins or consumeCredits report failure.
			if(isBuySucc)
			{
				MerchantsManager.madePurchase=true;
				
				AchievementManager.incrAchievement("50_PURCHASED");
				AchievementManager.incrAchievement("100_PURCHASED");
				
				if(equipD.iconID=="TARGETWEAPONNAME")
					AchievementManager.updateAchievement("BUY_SPEC_WEAPON",1);
				
				//check wether item or not! ;-)
				if(!equipD.getIsMerchandise())
				{
					// Regular equipment is cloned, so the shop entry keeps its own data. The copy
					// is marked as inventory, added to EquipFactory.list and saved.
					var bought=equipD.clone();
					bought.state=EquipData.STATE_ENUM.INVENTORY;
					EquipFactory.list.Add(bought);
					UserInfo.instance.savePackage();
				
					//for tutorial
					if(TutorialUI.instance.isShowTutorial(TutorialUI.EQUIP))
					{
					}
				}
				else
				{				
					//special merchandise
					int v=equipD.eft.num;
					// Merchandise grants eft.num of the matching resource. A type matching none of
					// these branches grants nothing.
					var type=equipD.type;
					if(type==POTION_A)
					{
							UserInfo.instance.addClearCDCount(v);
					}
					else if(type==POTION_B)
					{
							UserInfo.instance.addReliveCount(v);
					}
					else if(type==COINS)
					{
							UserInfo.instance.addCoins(v);
					}
					else if(type==EquipData.CHESTBOXKEY)
					{
							UserInfo.instance.addBoxKey(v,true);
					}
					else if(type==EquipData.CHESTBOX)
					{
							UserInfo.instance.addBoxCount(v,true);
					}
					else if(type==CREDITS)
					{
							//buy credit use storeKit!
							purchaseCredit.equipD=equipD;
							// equipD is stored on purchaseCredit before the store call, and the
							// product id comes from chooseIAPCredits. Without store support, the
							// alert's callback moves the loading overlay back.
							if(MerchantsManager.iabIsSupported)
							{
								StoreKit.Buy(chooseIAPCredits(equipD.credits));
							}
							else
							{
								var message="Sorry, but we only support purchasing in Google Play now. Please make sure Google Play is installed.";
								Alert.show(message,disSuppored,1);
							}
					}
				}
			}
		}		
		
		public virtual void disSuppored()
		{
			var loadingBg=GameObject.Find("loadingBg");
			// The overlay is only moved if it exists in the scene.
			if(loadingBg!=null)
			{
				var newVec=loadingBg.transform.position;
				newVec.x=1275;
				loadingBg.transform.position=newVec;
			}
		}
		
		public static string chooseIAPCredits(int credits)
		{
			string iapProd=null;
			// Maps a credits amount to a store product id. Any amount not listed returns null.
			switch(credits)
			{
				case 100:
					iapProd=GData.IAP_CREDITS_10;
				break;
				case 200:
					iapProd=GData.IAP_CREDITS_25;
				break;
				case 500:
					iapProd=GData.IAP_CREDITS_65;
				break;
				case 1000:
					iapProd=GData.IAP_CREDITS_150;
				break;
				case 2000:
					iapProd=GData.IAP_COINS_1000;
				break;
				case 1001:
					iapProd=GData.IAP_CREDITS_300;//time limited
				break;
				
				case 3000:
					iapProd=GData.IAP_CREDITS_780;
				break;
				case 4000:
					iapProd=GData.IAP_CREDITS_1350_DISCOUNT;
				break;
				case 5000:
					iapProd=GData.IAP_CREDITS_1350;//normal
				break;
				case 8000:
					iapProd=GData.IAP_CREDITS_2240;
				break;
				case 10000:
					iapProd=GData.IAP_CREDITS_3000;
				break;
			}
			return iapProd;
		}
		
		public static EquipData equipdFromIAPProduct(string iapProduct)
		{
			EquipData eD=null;
			// Lookup from a product id back to a library entry. Only five ids are matched; any
			// other id, including ones chooseIAPCredits can return, falls back to the same entry
			// as IAP_CREDITS_65.
			if(iapProduct==GData.IAP_CREDITS_10)
			{
					eD=EquipFactory.lib[9807] as EquipData;
			}
			else if(iapProduct==GData.IAP_CREDITS_25)
			{
					eD=EquipFactory.lib[9808] as EquipData;
			}
			else if(iapProduct==GData.IAP_CREDITS_65)
			{
					eD=EquipFactory.lib[9809] as EquipData;
			}
			else if(iapProduct==GData.IAP_CREDITS_150)
			{
					eD=EquipFactory.lib[9810] as EquipData;
			}
			else if(iapProduct==GData.IAP_COINS_1000)
			{
					eD=EquipFactory.lib[9813] as EquipData;
			}
			else
			{
					eD=EquipFactory.lib[9809] as EquipData;
			}
			return eD;
		}
		
		// Update is called once per frame
		public virtual void Update () {}
		
}
