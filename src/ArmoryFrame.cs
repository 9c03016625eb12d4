/*
 * Each frame, keeps one hero's equipment slot in step with the item object parented under it. It
 * equips that item into the HeroData, with trinket slots choosing slot 1 or 2, and marks the item
 * stored once it leaves the slot. While no finger is on the screen it refreshes the hero's look
 * and stats. During a drag it enables the slot's collider only for items of a matching type, and
 * spawns a copy of point when the hero's type is in the dragged item's list.
 */
using UnityEngine;

[System.Serializable]
public class ArmoryFrame : MonoBehaviour {
	public DragObj dragScript;
	public Hero hero;
	public Tag tags;
	public string type;
	
	public GameObject point;
	public GameObject clone;
	public bool isTrinkets1;
	
	public Weapon_Item eds;
	public bool isChange;
	
	public GameObject heroI;
	public HeroData heroData;

	public string heroName;
	public GameObject obj;

	public void Start () {
		// type holds the tag's text form, which is then compared with "Trinkets", "Weapons" and
		// the dragged item's type.
		type = tags + "";
	}
	public int aaa;
	public void Update () {
		if (heroData.maxHp == 0) {
			heroData=heroI.GetComponent<HeroIconArmy>().heroData;
		}
		// The last child wins. With no children eds keeps last frame's item, which lets the
		// empty-slot branch below mark it stored and drop it.
		foreach (Transform child in transform) {
			eds = child.GetComponent("Weapon_Item") as Weapon_Item;
		}
		
		if (transform.childCount != 0) {
			if(eds != null) {
				if (type == "Trinkets") {
					if (isTrinkets1 == true) {
						heroData.equipTrinket1(eds.equipDs);

						if (eds.isStore == true) {
							eds.isStore = false;
							UserInfo.instance.savePackage();
						}
					}else {
						heroData.equipTrinket2(eds.equipDs);

						if (eds.isStore == true) {
							eds.isStore = false;
							UserInfo.instance.savePackage();
						}
					}
				}else {
					heroData.equipObj(eds.equipDs.type, eds.equipDs);
					aaa = eds.id;
					
					if (eds.isStore == true) {
						eds.isStore = false;
					}
				}
			}
		}else {
			if (eds != null) {
				eds.isStore = true;
				eds = null;
			}
		}
		
		if (hero != null) {
			if (Input.touchCount > 0) {
				isChange = false;//isTouch
			}
			if (Input.touchCount == 0) {
				isChange = true;
				changeClothe();
			}
		}
		if (DragObj.dragObj_WeaponItem != null) {
			if (type != DragObj.dragObj_WeaponItem.equipDs.type) {
				collider.enabled = false;
				if (clone != null) {
					Destroy(clone);
				}
			}else {
				collider.enabled = true;
				string[] spType = null;
				if (point != null && clone == null) {
					spType = DragObj.dragObj_WeaponItem.spData;
				}
				if (spType != null) {
					for (int i=0;i<spType.Length;i++) {
						if (heroData.type == spType[i]) {
							clone = Instantiate(point, transform.position, Quaternion.identity) as GameObject;
							break;
						}
					}
				}
			}
		}
		if (DragObj.dragObj_WeaponItem == null) {
			collider.enabled = true;
			if (clone != null) {
				Destroy(clone);
			}
		}

	}
	public void changeClothe() {
		if (transform.childCount != 0) {
			if (eds != null) {
				if (type == "Weapons") {
					hero.changeWeapon(eds.equipDs.graphicsID);
				}
			}
		}
		hero.reCalctAtkAndDef();
	}
	
	public void Main () {
	
	}
}
