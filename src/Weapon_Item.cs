/*
 * Drives one draggable equipment icon on an inventory screen that has bag slots and hero armory
 * slots. Start loads the icon from the item's data, finds the two tagged reference objects, and
 * greys or lights the slot depending on whether any of the item's special types equals the
 * selected hero (trinkets are always lit). In normal mode Update re-checks that each frame and
 * works out which area the icon is nearer. While this icon is dragged, Update picks a nearby "Bag"
 * or "Armory" slot; on release it calls equipUpdate, which branches to bagEquipDataUpdate,
 * heroEquipUpUpdate, changeArmory or direct moves. These share static state in ButtonEven,
 * DragObj, ItemList and EquipFactory.list (indexed by equipNum), and they broadcast
 * ARMORY_UPDATEEQUIP messages; in repair mode Update only tracks repair progress.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class Weapon_Item : MonoBehaviour
{
	/// <summary>
	/// Result of the last OverlapSphere taken while this icon was dragged; it is overwritten every
	/// frame of a drag.
	/// </summary>
	public Collider[] colliders;
	/// <summary>
	/// Search radius for candidate slots; a slot must also be within 70 units to be chosen.
	/// </summary>
	public float radius;
	/// <summary>
	/// Slot picked during a drag; it is non-null only while a drop is pending, and each move path
	/// clears it after parenting the icon.
	/// </summary>
	public GameObject targetBag;
	/// <summary>
	/// Slot the icon currently sits in, read from the parent in Start; rejected drops send the icon
	/// back here.
	/// </summary>
	public GameObject lastBag;
	/// <summary>
	/// Compared with DragObj.dragObjID to tell whether this icon is the one being dragged; set from
	/// GetInstanceID in Start but swapped between two items in one equipUpdate path.
	/// </summary>
	public int objID;
	public EquipData equipDs;
	/// <summary>
	/// True when the icon is closer to the "inArmory" marker than to the "inItemFrame" marker; it
	/// is recomputed every frame in normal mode.
	/// </summary>
	public bool inArmory;
	/// <summary>
	/// Whether the item currently counts as placed on the hero; together with inArmory and clone it
	/// selects the equipUpdate branch.
	/// </summary>
	public bool isArmory;
	/// <summary>
	/// When zero, an armory-area drag starts with lastBag as its target before searching.
	/// </summary>
	public int inArmorys;
	public GameObject inArmoryObj;
	public GameObject inItemFrameObj;
	public int thisHero;
	public GameObject back;
	/// <summary>
	/// Overlay instantiated from back when the selected hero cannot use the item; while it exists
	/// the item is greyed and drops onto the hero are refused.
	/// </summary>
	public GameObject clone;
	/// <summary>
	/// String copies of equipDs.specialType, refreshed in Start and Update.
	/// </summary>
	public string[] spData;
	

	public int id;
	public Texture2D icon;
	public Texture2D in_repair;
	/// <summary>
	/// In repair mode, 1 marks a repair in progress; Update resets it to 0 once the repair time has
	/// passed.
	/// </summary>
	public int needrepair;
	public GameObject needrepairICON;
	public GameObject needrepairClone;
	public int objList_ID;
	public bool isStore;
	public bool isChestBox;

	/// <summary>
	/// Index of this item's data in EquipFactory.list; equipNum % 6 also selects its entry in
	/// ItemList.allBagObj.
	/// </summary>
	public int equipNum;

	public string trinketsNum;
	/// <summary>
	/// Besides Unity's call, Update and bagEquipDataUpdate call this again to re-initialise after a
	/// move, so the icon must already have a parent; objID is reset to the instance ID each time.
	/// </summary>
	public virtual void  Start ()
	{
		this.id = equipDs.id;
		this.lastBag = this.transform.parent.gameObject;
		this.objID = GetInstanceID();
		// The texture is loaded from Resources under "itemIcons/" followed by the item's iconID,
		// and is cached in icon for restoring after repair.
		this.renderer.material.mainTexture = (Texture)Resources.Load("itemIcons/" + equipDs.iconID);
		this.icon = (Texture2D)this.renderer.material.mainTexture;
		this.inArmoryObj = GameObject.FindWithTag("inArmory");
		this.inItemFrameObj = GameObject.FindWithTag("inItemFrame");
		// The special types are compared one by one against the selected hero, ButtonEven.slHero.
		this.spData = new string[equipDs.specialType.length];
		for (int i = 0; i < equipDs.specialType.length; i++)
		{
			this.spData[i] = (string)equipDs.specialType[i];
			Transform bagItem = this.lastBag.transform.Find("bagItem");
			PackedSprite bagSprite = null;
			// The loop does not stop at a match. Example with types ["A","B"] and slHero "B": at
			// i=0 the else-if greys the item and makes a clone; at i=1 the match lights the slot
			// and destroys that clone.
			if (RuntimeServices.EqualityOperator(equipDs.specialType[i], ButtonEven.slHero) || equipDs.type == "Trinkets")
			{
				if (bagItem)
				{
					bagSprite = (PackedSprite)bagItem.gameObject.GetComponent("PackedSprite");
					bagSprite.DoAnim("enabled");
					this.gameObject.renderer.material.SetFloat("_GrayFactor", 0);
				}
				if (this.clone != null)
				{
					UnityEngine.Object.Destroy(this.clone);
				}
				ButtonEven.changeHero = 0;
			}
			else if (!RuntimeServices.EqualityOperator(equipDs.specialType[i], ButtonEven.slHero) && this.transform.parent.tag != "Armory" && this.clone == null)
			{
				bagSprite = (PackedSprite)bagItem.gameObject.GetComponent("PackedSprite");
				bagSprite.DoAnim("disabled");
				this.gameObject.renderer.material.SetFloat("_GrayFactor", 1);
				this.clone = (GameObject)UnityEngine.Object.Instantiate(this.back, this.transform.position, Quaternion.identity);
				this.clone.transform.parent = this.transform;
				ButtonEven.changeHero = 0;
			}
		}
		// Trinkets are lit once more after the loop. This also covers an empty specialType list,
		// where the loop never runs.
		if (equipDs.type == "Trinkets")
		{
			Transform bagItem = this.lastBag.transform.Find("bagItem");
			PackedSprite bagSprite = null;
			if (bagItem)
			{
				bagSprite = (PackedSprite)bagItem.gameObject.GetComponent("PackedSprite");
				this.gameObject.renderer.material.SetFloat("_GrayFactor", 0);
				bagSprite.DoAnim("enabled");
			}
		}
	}

	public virtual void  Update ()
	{
		// Fixed value that the armory-area drag check compares inArmory against.
		bool expectedInArmory = true;
		// An isUp value of 0 is normal mode; any other value runs only the repair branch below.
		if (Up_Re_ButtonEven.isUp == 0)
		{
			// In normal mode the repair overlay is removed every frame.
			if (this.needrepairClone != null)
			{
				UnityEngine.Object.Destroy(this.needrepairClone);
			}
			for (int i = 0; i < equipDs.specialType.length; i++)
			{
				this.spData[i] = (string)equipDs.specialType[i];
				Transform bagItem = this.lastBag.transform.Find("bagItem");
				PackedSprite bagSprite = null;
				if (RuntimeServices.EqualityOperator(equipDs.specialType[i], ButtonEven.slHero))
				{
					if (this.clone != null)
					{
						bagSprite = (PackedSprite)bagItem.gameObject.GetComponent("PackedSprite");
						bagSprite.DoAnim("enabled");
						this.gameObject.renderer.material.SetFloat("_GrayFactor", 0);
						UnityEngine.Object.Destroy(this.clone);
					}
					// One match with the selected hero is enough, so the loop stops at the first
					// matching special type; the item greys only after its last type, with no match,
					// and never when it is a trinket.
					break;
				}
				// The item is greyed only at the last index, after every type has failed to match.
				// Example with types ["A","B"] and slHero "C": i=0 is skipped because it is not
				// last, and i=1 greys the item.
				if (!RuntimeServices.EqualityOperator(equipDs.specialType[i], ButtonEven.slHero) && i == equipDs.specialType.length - 1 && equipDs.type != "Trinkets" && this.clone == null && this.transform.parent != null && this.transform.parent.tag != "Armory")
				{
					bagSprite = (PackedSprite)bagItem.gameObject.GetComponent("PackedSprite");
					bagSprite.DoAnim("disabled");
					this.gameObject.renderer.material.SetFloat("_GrayFactor", 1);
					this.clone = (GameObject)UnityEngine.Object.Instantiate(this.back, this.transform.position, Quaternion.identity);
					this.clone.transform.parent = this.transform;
				}
			}
			// If either marker was not found, Start runs again to look it up, and drag handling
			// waits for a later frame.
			if (this.inArmoryObj == null || this.inItemFrameObj == null)
			{
				this.Start();
			}
			else
			{
				float armoryDistance = Vector3.Distance(this.inArmoryObj.transform.position, this.transform.position);
				float itemFrameDistance = Vector3.Distance(this.inItemFrameObj.transform.position, this.transform.position);
				// On equal distances the icon counts as being in the item frame.
				if (armoryDistance < itemFrameDistance)
				{
					this.inArmory = true;
				}
				else
				{
					this.inArmory = false;
				}
				// Drag outside the armory area: the icon is detached so it can move freely, and
				// the nearest "Bag" slot is searched for.
				if (DragObj.onDrag == 1 && this.objID == DragObj.dragObjID && !this.inArmory)
				{
					this.transform.parent = null;
					this.colliders = UnityEngine.Physics.OverlapSphere(this.transform.position, this.radius);
					// The loop stops at the first collider that is a "Bag" within 70 units. Each
					// non-qualifying collider before it resets the target to lastBag, so if none
					// qualifies the target ends as lastBag; an empty result leaves it unchanged. A
					// bag found at 30 replaces a held target at 50, but one found at 60 does not.
					for (int i = 0; i < this.colliders.Length; i++)
					{
						float distance = Vector3.Distance(this.colliders[i].gameObject.transform.position, this.transform.position);
						if (distance <= 70 && this.colliders[i].gameObject.tag == "Bag")
						{
							if (this.targetBag == null)
							{
								this.targetBag = this.colliders[i].gameObject;
							}
							float closestDistance = Vector3.Distance(this.targetBag.transform.position, this.transform.position);
							if (distance < closestDistance)
							{
								this.targetBag = this.colliders[i].gameObject;
							}
							break;
						}
						else
						{
							this.targetBag = this.lastBag;
						}
					}
				}
				///////////在白框中
				if (DragObj.onDrag == 1 && this.objID == DragObj.dragObjID && this.inArmory == expectedInArmory)
				{
					if (this.inArmorys == 0)
					{
						this.targetBag = this.lastBag;
					}
					this.transform.parent = null;
					this.colliders = UnityEngine.Physics.OverlapSphere(this.transform.position, this.radius);
					for (int i = 0; i < this.colliders.Length; i++)
					{
						float distance = Vector3.Distance(this.colliders[i].gameObject.transform.position, this.transform.position);
						if (distance <= 70 && this.colliders[i].gameObject.tag == "Armory")
						{
							if (this.targetBag == null)
							{
								this.targetBag = this.colliders[i].gameObject;
							}
							float closestDistance = Vector3.Distance(this.targetBag.transform.position, this.transform.position);
							if (distance < closestDistance)
							{
								this.targetBag = this.colliders[i].gameObject;
							}
							break;
						}
						else
						{
							this.targetBag = this.lastBag;
						}
					}
				}
				// Release with a pending target resolves the drop.
				if (DragObj.onDrag == 0 && this.targetBag != null)
				{
					// A target holding any child tagged ChestBox or ChestBoxKey refuses the drop,
					// and the icon snaps back to lastBag.
					if (this.targetBag.transform.childCount > 0)
					{
						foreach (Transform childItem in this.targetBag.transform)
						{
							if (childItem.tag == "ChestBox" || childItem.tag == "ChestBoxKey")
							{
								this.isChestBox = true;
								print("yeyeye");
							}
							
						}
					}
					// isChestBox is reset before returning, so the next drop is checked afresh.
					if(this.isChestBox == true)
					{
						this.transform.parent = this.lastBag.transform;
						this.transform.position = this.lastBag.transform.position;
						this.targetBag = null;
						this.isChestBox = false;
						return;
					}
					else
					{
						this.equipUpdate();
					}
				}
				else if (UnityEngine.Input.touchCount == 0 && this.targetBag == null)
				{
					this.transform.parent = this.lastBag.transform;
					this.transform.position = this.lastBag.transform.position;
				}
			}
		}
		else
		{
			if (this.needrepair == 1)
			{
				// A repair is finished once the elapsed time reaches repairTotalTime; durability
				// is then restored to its maximum.
				if (equipDs.repairStartTime != 0 && GData.getSystemCurrentTime() - equipDs.repairStartTime >= equipDs.repairTotalTime) //修理完成
				{
					equipDs.repairStartTime = 0;
					equipDs.currentDurability = equipDs.maxDurability;
					this.needrepair = 0;
				}
				else
				{
					// While a repair is running, frame 0 of the repair overlay is shown;
					// needrepairClone has to exist on this path.
					PackedSprite packedsprite = (PackedSprite) needrepairClone.GetComponent("PackedSprite");
					packedsprite.DoAnim(0);
				}
			}
			// At full durability the cached icon replaces the repair texture and the overlay is
			// removed.
			if (equipDs.currentDurability == equipDs.maxDurability)
			{
				this.transform.renderer.material.mainTexture = this.icon;
				if (needrepairClone != null)
				{
					UnityEngine.Object.Destroy(this.needrepairClone);
				}
			}
		}
	}

	/// <summary>
	/// Resolves a drop from inArmory (where it landed), isArmory (whether it was on the hero) and
	/// clone (whether the hero can use it). Bag to hero goes to heroEquipUpUpdate if usable,
	/// otherwise back; hero to hero moves between armory slots; bag to bag uses bagEquipDataUpdate;
	/// hero to bag unequips or swaps.
	/// </summary>
	public virtual void  equipUpdate ()
	{
		Weapon_Item targetEquipData = null;
		Message msg = null;
		if (this.inArmory && !this.isArmory && this.clone == null)
		{
			this.heroEquipUpUpdate();
		}
		else if (this.inArmory && !this.isArmory && this.clone != null)
		{
			this.targetBag = this.lastBag;
			this.transform.parent = this.targetBag.transform;
			this.transform.position = this.targetBag.transform.position;
			this.lastBag = this.targetBag;
			this.targetBag = null;
		}
		else if (this.inArmory && this.isArmory)
		{
			print("THIS IS ONE");
			// Anything already in the target slot is moved to the slot this item came from.
			if (this.targetBag.transform.childCount > 0)
			{
				foreach (Transform item in this.targetBag.transform)
				{
					item.parent = this.lastBag.transform;
					item.position = this.lastBag.transform.position;
					targetEquipData = (Weapon_Item) item.GetComponent(typeof(Weapon_Item));
					targetEquipData.lastBag = item.parent.gameObject;
				}
			}
			else
			{
				// An empty target means the trinket slot being left is cleared on the hero; the
				// ArmoryFrame of that slot says which one it is.
				ArmoryFrame armoryFrame = (ArmoryFrame) this.lastBag.gameObject.GetComponent("ArmoryFrame");
				
				if (armoryFrame.isTrinkets1 == true)
				{
					ButtonEven.heroData.unEquipObj(EquipData.TRINKET1);
				}
				else
				{
					ButtonEven.heroData.unEquipObj(EquipData.TRINKET2);
				}
				
			}
			this.transform.parent = this.targetBag.transform;
			this.transform.position = this.targetBag.transform.position;
			this.lastBag = this.targetBag;
			this.targetBag = null;
			this.isArmory = true;
		}
		else if (!this.inArmory && !this.isArmory)
		{
			this.bagEquipDataUpdate();
		}
		else if (!this.inArmory && this.isArmory)
		{
			print("THIS IS THREE");
	
			// More than one child means the bag slot holds at least one item besides its bagItem
			// background.
			if (this.targetBag.transform.childCount > 1)
			{
				foreach (Transform item in this.targetBag.transform)
				{
					if (item.name != "bagItem")
					{
						// A bag item with the same tag is swapped onto the hero, but only when
						// that item is usable (it has no clone).
						if (item.tag == this.transform.tag)
						{
							targetEquipData = (Weapon_Item) item.GetComponent(typeof(Weapon_Item));
							UnityEngine.Debug.Log("Same Typoe:  " + targetEquipData.equipNum);
							if (targetEquipData.clone == null)
							{
								targetEquipData.targetBag = null;
								targetEquipData.isArmory = true;
								item.parent = this.lastBag.transform;
								item.position = this.lastBag.transform.position;
								UnityEngine.Debug.Log("down--down-down---down");
								targetEquipData.lastBag = item.parent.gameObject;
								this.transform.parent = this.targetBag.transform;
								this.transform.position = this.targetBag.transform.position;
								this.lastBag = this.targetBag;
								this.targetBag = null;
								this.isArmory = false;
								this.clone = null;
								// The two items swap objIDs, so each keeps one of its own
								// for the drag-identity check.
								int oldObjID = this.objID;
								this.objID = targetEquipData.objID;
								targetEquipData.objID = oldObjID;
								this.inArmory = false;
								// The bag item is equipped, and this item's data takes its place
								// in EquipFactory.list.
								this.changeArmory(targetEquipData, this, false);
								// Message data: [bag item's equipNum, false, this equipNum, bag
								// item's object].
								msg = new Message(MsgCenter.ARMORY_UPDATEEQUIP, this);
								ArrayList data = new ArrayList();
								data.Add(targetEquipData.equipNum);
								data.Add(false);
								data.Add(equipNum);
								data.Add(targetEquipData.gameObject);
								msg.data = data;
								// dispatch msg 
								MsgCenter.instance.dispatch(msg);
							}
							else
							{
								print("..........");
								// When ItemList.listObjNum is 6, a trinket or armor is appended to
								// EquipFactory.list, unequipped and destroyed instead of being
								// placed.
								if (ItemList.listObjNum == 6)
								{
									if (this.transform.tag == "Trinkets")
									{
										UnityEngine.Debug.Log(" EquipFactory.list.Add(this.equipDs);");
										EquipFactory.list.Add(equipDs);
										ArmoryFrame armoryFrame = (ArmoryFrame) this.lastBag.gameObject.GetComponent("ArmoryFrame");
										if (armoryFrame.isTrinkets1 == true)
										{
											ButtonEven.heroData.unEquipObj(EquipData.TRINKET1);
										}
										else
										{
											ButtonEven.heroData.unEquipObj(EquipData.TRINKET2);
										}
										UnityEngine.Object.Destroy(this.gameObject);
										return;
									}
									else if (this.transform.tag == "Armors")
									{
	
										UnityEngine.Debug.Log("targetBag.transform.childCount == 1");
										EquipFactory.list.Add(equipDs);
										ButtonEven.heroData.unEquipObj("Armors");
										UnityEngine.Object.Destroy(this.gameObject);
										return;
									}
								}
								// Otherwise the item returns to its armory slot and stays
								// equipped.
								this.targetBag = this.lastBag;
								this.transform.parent = this.targetBag.transform;
								this.transform.position = this.targetBag.transform.position;
								this.lastBag = this.targetBag;
								this.targetBag = null;
								this.isArmory = true;
							}
							// Only the first same-tag item is handled; the method returns after
							// it.
							return;
						}
						// The first child with a different tag ends up here, and the return below
						// ends the loop after this one item.
						UnityEngine.Debug.Log("Na ni");
						if (ItemList.listObjNum == 6)
						{
							if (this.transform.tag == "Trinkets")
							{
								UnityEngine.Debug.Log(" EquipFactory.list.Add(this.equipDs);");
								EquipFactory.list.Add(equipDs);
								ArmoryFrame armoryFrame = (ArmoryFrame) this.lastBag.gameObject.GetComponent("ArmoryFrame");
								if (armoryFrame.isTrinkets1 == true)
								{
									ButtonEven.heroData.unEquipObj(EquipData.TRINKET1);
								}
								else
								{
									ButtonEven.heroData.unEquipObj(EquipData.TRINKET2);
								}
								UnityEngine.Object.Destroy(this.gameObject);
								return;
							}
							else if (this.transform.tag == "Armors")
							{
								
								UnityEngine.Debug.Log("targetBag.transform.childCount == 1");
								EquipFactory.list.Add(equipDs);
								ButtonEven.heroData.unEquipObj("Armors");
								UnityEngine.Object.Destroy(this.gameObject);
								return;
							}
						}
						this.targetBag = this.lastBag;
						this.transform.parent = this.targetBag.transform;
						this.transform.position = this.targetBag.transform.position;
						this.lastBag = this.targetBag;
						this.targetBag = null;
						this.isArmory = true;
			

						// dispatch msg
						msg = new Message(MsgCenter.ARMORY_UPDATEEQUIP, this);
						ArrayList data2 = new ArrayList();
						// Message data: the equipNum of each item in the first bag, then false,
						// this equipNum, and this object.
						object bagObj = ItemList.allBagObj[0];
						GameObject singleBag = (GameObject) (bagObj is GameObject ? bagObj : RuntimeServices.Coerce(bagObj, typeof(GameObject)));
						foreach (Transform singleItem in singleBag.transform)
						{
							if (singleItem.name != "bagItem")
							{
								targetEquipData = (Weapon_Item) singleItem.GetComponent(typeof(Weapon_Item));
								data2.Add(targetEquipData.equipNum);
							}
						}
						data2.Add(false);
						data2.Add(equipNum);
						data2.Add(this.gameObject);
						
						msg.data = data2;
						// dispatch msg 
						MsgCenter.instance.dispatch(msg);
						return;
					}
				}
			}
			else
			{
				// Target holds at most its bagItem. Anything other than trinkets and armors goes
				// back to its armory slot.
				if (this.targetBag.transform.childCount <= 1 && this.transform.tag != "Trinkets" && this.transform.tag != "Armors")
				{
					
					this.transform.parent = this.lastBag.transform;
					this.transform.position = this.lastBag.transform.position;
					this.targetBag = null;
					this.isArmory = true;
					
					return;
				}else if(this.transform.tag == "Trinkets")
				{
					
					
					msg = new Message(MsgCenter.ARMORY_UPDATEEQUIP, this);
					ArrayList data2 = new ArrayList();
					Weapon_Item tempItem = null;
					// targetEquipData is still null on this path, so an empty bag slot unequips
					// the trinket and the message takes the bag-listing form.
					if (this.targetBag.transform.childCount == 1)
					{
						if (targetEquipData == null)
						{
							UnityEngine.Debug.Log(" EquipFactory.list.Add(this.equipDs);");
							EquipFactory.list.Add(equipDs);
							ArmoryFrame armoryFrame = (ArmoryFrame) this.lastBag.gameObject.GetComponent("ArmoryFrame");
							if (armoryFrame.isTrinkets1 == true)
							{
								ButtonEven.heroData.unEquipObj(EquipData.TRINKET1);
							}
							else
							{
								ButtonEven.heroData.unEquipObj(EquipData.TRINKET2);
							}
						}
						
					}
					else
					{
						UnityEngine.Debug.Log(" 11232 EquipFactory.list.Add(this.equipDs);  12321");
						foreach (Transform item in this.targetBag.transform)
						{
							if (item.name != "bagItem")
							{
								tempItem = (Weapon_Item) item.GetComponent(typeof(Weapon_Item));
								ButtonEven.heroData.equipObj(tempItem.equipDs.type,
									tempItem.equipDs);
							}
						}
					}
					
					if (targetEquipData)
					{
						data2.Add(targetEquipData.equipNum);
						data2.Add(false);
						data2.Add(equipNum);
						data2.Add(targetEquipData.gameObject);
					}
					else
					{
						object bagObj = ItemList.allBagObj[0];
						GameObject singleBag = (GameObject) (bagObj is GameObject ? bagObj : RuntimeServices.Coerce(bagObj, typeof(GameObject)));
						foreach (Transform singleItem in singleBag.transform)
						{
							if (singleItem.name != "bagItem")
							{
								tempItem = (Weapon_Item) singleItem.GetComponent(typeof(Weapon_Item));
								data2.Add(tempItem.equipNum);
							}
						}
						// This form carries true, where the swap paths send false.
						data2.Add(true);
						data2.Add(equipNum);
						data2.Add(this.gameObject);
					}		
					this.transform.parent = this.targetBag.transform;
					this.transform.position = this.targetBag.transform.position;
					this.lastBag = this.targetBag;
					this.targetBag = null;
					this.isArmory = true;
					
					// Package and heroes are saved before the message is dispatched.
					UserInfo.instance.savePackage();
					UserInfo.instance.saveAllheroes();
					
					msg.data = data2;
					// dispatch msg 
					MsgCenter.instance.dispatch(msg);
				}else if(this.transform.tag == "Armors")
				{
					
					msg = new Message(MsgCenter.ARMORY_UPDATEEQUIP, this);
					ArrayList data2 = new ArrayList();
					// Same unequip flow for armors, which use the "Armors" slot key instead of a
					// trinket slot.
					if (this.targetBag.transform.childCount == 1)
					{
						if (targetEquipData == null)
						{
							EquipFactory.list.Add(equipDs);
							ButtonEven.heroData.unEquipObj("Armors");
						}
					}
					if (targetEquipData)
					{
						data2.Add(targetEquipData.equipNum);
						data2.Add(false);
						data2.Add(equipNum);
						data2.Add(targetEquipData.gameObject);
					}
					else
					{
						object bagObj = ItemList.allBagObj[0];
						GameObject singleBag = (GameObject) (bagObj is GameObject ? bagObj : RuntimeServices.Coerce(bagObj, typeof(GameObject)));
						foreach (Transform singleItem in singleBag.transform)
						{
							if (singleItem.name != "bagItem")
							{
								targetEquipData = (Weapon_Item) singleItem.GetComponent(typeof(Weapon_Item));
								data2.Add(targetEquipData.equipNum);
							}
						}
						data2.Add(true);
						data2.Add(equipNum);
						data2.Add(this.gameObject);
					}		
					this.transform.parent = this.targetBag.transform;
					this.transform.position = this.targetBag.transform.position;
					this.lastBag = this.targetBag;
					this.targetBag = null;
					this.isArmory = true;
					
					UserInfo.instance.savePackage();
					UserInfo.instance.saveAllheroes();
					
					msg.data = data2;
					// dispatch msg 
					MsgCenter.instance.dispatch(msg);
				}
			}
		}
	}

	/// <summary>
	/// Moves the icon between bag slots, swapping with any occupant. Example with this equipNum 2
	/// and the occupant's equipNum 9: allBagObj[3] and allBagObj[2] are exchanged,
	/// EquipFactory.list[2] and list[9] are exchanged, then this takes 9 and the occupant takes 2.
	/// </summary>
	public virtual void  bagEquipDataUpdate ()
	{
		Weapon_Item targetEquipData = null;
		print("THIS IS TWO");
		Transform bagItem = null;
		PackedSprite bag = null;
		bool hasSingleChild = false;
		if (this.targetBag.transform.childCount > 0)
		{
			// The bagItem background child stays in its slot; only item children are moved to
			// lastBag.
			foreach (Transform item in this.targetBag.transform)
			{
				if (item.gameObject.name == "bagItem")
				{
					continue;
				}
				item.parent = this.lastBag.transform;
				item.position = this.lastBag.transform.position;
				targetEquipData = (Weapon_Item) item.GetComponent(typeof(Weapon_Item));
				if (targetEquipData)
				{
					targetEquipData.lastBag = item.parent.gameObject;
					bagItem = targetEquipData.lastBag.transform.Find("bagItem");
					bag = (PackedSprite)bagItem.GetComponent("PackedSprite");
					if (targetEquipData.clone == null)
					{
						this.gameObject.renderer.material.SetFloat("_GrayFactor", 0);
						bag.DoAnim("enabled");
					}
					else
					{
						this.gameObject.renderer.material.SetFloat("_GrayFactor", 1);
						bag.DoAnim("disabled");
					}
						
					// 执行交换物体模型
					object bagObj = ItemList.allBagObj[targetEquipData.equipNum % 6];
					GameObject singleBag = (GameObject) (bagObj is GameObject ? bagObj : RuntimeServices.Coerce(bagObj, typeof(GameObject)));
					ItemList.allBagObj[targetEquipData.equipNum % 6] = ItemList.allBagObj[equipNum % 6];
					ItemList.allBagObj[equipNum % 6] = singleBag;

					bagObj = EquipFactory.list[equipNum];
					EquipData _equipDs = (EquipData) (bagObj is EquipData ? bagObj : RuntimeServices.Coerce(bagObj, typeof(EquipData)));
					EquipFactory.list[equipNum] = targetEquipData.equipDs;
					EquipFactory.list[targetEquipData.equipNum] = _equipDs;

					// swap equipnum
					int oldequipNum = equipNum;
					equipNum = targetEquipData.equipNum;
					targetEquipData.equipNum = oldequipNum;
				}
			}
		  
			// The child count is taken after the move, so 1 means only the background is left.
			if (this.targetBag.transform.childCount == 1)
			{
				hasSingleChild = true;
			}
		}
		// If the target held only its background, no item moved into the slot being left, and that
		// slot is shown as disabled.
		if (targetEquipData == null && hasSingleChild == true)
		{
			bagItem = this.lastBag.transform.Find("bagItem");
			bag = (PackedSprite)bagItem.GetComponent("PackedSprite");
			this.gameObject.renderer.material.SetFloat("_GrayFactor", 1);
			bag.DoAnim("disabled");
		}
			
		this.transform.parent = this.targetBag.transform;
		this.transform.position = this.targetBag.transform.position;
		this.lastBag = this.targetBag;
		bagItem = this.lastBag.transform.Find("bagItem");
		if (bagItem)
		{
			bag = (PackedSprite)bagItem.GetComponent("PackedSprite");
			if (this.clone != null)
			{
				this.gameObject.renderer.material.SetFloat("_GrayFactor", 1);
				bag.DoAnim("disabled");
			}
			else
			{
				this.gameObject.renderer.material.SetFloat("_GrayFactor", 0);
				bag.DoAnim("enabled");
			}
		}
		// Start runs again to recompute usability and lastBag for the new slot before the pending
		// target is cleared.
		this.Start();
		this.targetBag = null;

	}

	/// <summary>
	/// Places the icon into the slot it was dropped on. For an "Armory" slot, any occupants go back
	/// to this item's old slot and are marked unequipped; this item is equipped through
	/// changeArmory, and a message [this equipNum, false, displaced equipNum or -1, this object] is
	/// sent. Any other slot is just a plain move.
	/// </summary>
	public virtual void  heroEquipUpUpdate ()
	{
		Weapon_Item tempEquipData = null;
		if (this.targetBag.tag == "Armory")
		{
			if (this.targetBag.transform.childCount > 0)
			{
				foreach (Transform item in this.targetBag.transform)
				{
					item.parent = this.lastBag.transform;
					item.position = this.lastBag.transform.position;
					tempEquipData = (Weapon_Item) item.GetComponent(typeof(Weapon_Item));
					tempEquipData.targetBag = null;
					tempEquipData.isArmory = false;
					// With several occupants, tempEquipData ends as the last one moved.
					tempEquipData.lastBag = item.parent.gameObject;
				}
			}
			UnityEngine.Debug.Log("up----up-up---up");
				
			this.transform.parent = this.targetBag.transform;
			this.transform.position = this.targetBag.transform.position;
			this.lastBag = this.targetBag;
			this.targetBag = null;
			this.isArmory = true;
				
				
			this.changeArmory(this, tempEquipData, true);
				
			Message msg = new Message(MsgCenter.ARMORY_UPDATEEQUIP, this);
				
			ArrayList data = new ArrayList();
			
			data.Add(equipNum);
			data.Add(false);
			if (tempEquipData)
			{
				data.Add(tempEquipData.equipNum);
			}
			else
			{
				data.Add(-1);
			}
			data.Add(this.gameObject);
				
			msg.data = data;
			// dispatch msg 
			MsgCenter.instance.dispatch(msg);
		}
		else
		{
			this.transform.parent = this.targetBag.transform;
			this.transform.position = this.targetBag.transform.position;
			this.lastBag = this.targetBag;
			this.targetBag = null;
			this.isArmory = false;
		}

						
						
	}

	/// <summary>
	/// Equips equipD's data on the selected hero and updates EquipFactory.list at equipD.equipNum.
	/// If the equip call returns non-null, the slot takes heroEquipD's data; a null return or a
	/// missing heroEquipD removes the entry. RemoveAt shifts every later entry down by one.
	/// </summary>
	public virtual void  changeArmory (Weapon_Item equipD, Weapon_Item heroEquipD, bool isRemove)
	{
		
		EquipData retEquipData = ButtonEven.heroData.equipObj(equipD.equipDs.type,
			equipD.equipDs);
		if (equipD != null && heroEquipD != null && equipD.equipDs.type != "Trinkets")
		{
			if (retEquipData != null)
			{
				print(equipD.equipNum+"   it's need add to list"+"___"+heroEquipD.equipDs);
				EquipFactory.list[equipD.equipNum] = heroEquipD.equipDs;
			}
			else
			{
				EquipFactory.list.RemoveAt(equipD.equipNum);
			}
		}
		else if (heroEquipD == null)
		{
			
			UnityEngine.Debug.Log("EquipFactory.list.RemoveAt(equipD.equipNum);");
			EquipFactory.list.RemoveAt(equipD.equipNum);
		}
		else
		{
			UnityEngine.Debug.Log("EquipFactory.list[equipD.equipNum] = heroEquipD.equipDs;");
			EquipFactory.list[equipD.equipNum] = heroEquipD.equipDs;
		}
		// Both saves run after every branch, so list and hero changes are persisted together.
		UserInfo.instance.savePackage();
		UserInfo.instance.saveAllheroes();
	}

	public virtual void  OnDrawGizmos ()
	{
	}
}
