using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The items of the armory screen: a page of six bag slots showing the entries of
/// EquipFactory.list from a start index, and the equipment of the chosen hero in its four slots.
/// Both are built again whenever an item moves.
/// </summary>
[Serializable]
public class ItemList : MonoBehaviour
{
	// The heroes in the order the armory screen places them.
	public static string[] HERO_ORDER = new string[] { HeroData.COWBOY, HeroData.WIZARD, HeroData.PRIEST, HeroData.TRAINER, HeroData.MARINE, HeroData.HEALER, HeroData.TANK, HeroData.DRUID };

	// An item object: Weapon_Item, renderer and collider.
	public GameObject itemPrb;
	// The six slots of a page, each with its "bagItem" sprite.
	public GameObject[] bagSlots;
	public HeroBodys[] herobody;
	// Counts shown on the chest and the chest key.
	public SpriteText chestBoxST;
	public SpriteText keyChestBoxST;

	[NonSerialized]
	public HeroData[] heroData;
	// Items worn down, which repair all mends.
	[NonSerialized]
	public ArrayList allList = new ArrayList();
	// The item objects in the hero's slots.
	[NonSerialized]
	public UnityScript.Lang.Array allObjList = new UnityScript.Lang.Array();
	[NonSerialized]
	public UnityScript.Lang.Array bagObjPostion = new UnityScript.Lang.Array();
	[NonSerialized]
	public int chestBoxNum;
	[NonSerialized]
	public int keyChestBoxNum;
	// Index of the chest in EquipFactory.list.
	[NonSerialized]
	public int chestBoxEquipNum;
	// Set when another item is picked; the upgrade panel starts browsing from it.
	[NonSerialized]
	public bool upWiUpdate;
	// Set when the page shown ran empty and the one before it is shown instead.
	[NonSerialized]
	public bool updatePage;

	// The bag slots, by index % 6.
	[NonSerialized]
	public static UnityScript.Lang.Array allBagObj = new UnityScript.Lang.Array();
	// True once a page is built.
	[NonSerialized]
	public static bool isPageBuilt;
	// Items on the page shown; 6 is a full page.
	[NonSerialized]
	public static int listObjNum;
	// The bag item picked last.
	[NonSerialized]
	public static Weapon_Item upWeapon;

	private int pageStart;
	private Weapon_Item picked;
	private bool isHeroChanged;

	public virtual void Awake() {
		isPageBuilt = false;
		upWeapon = null;
		allBagObj = new UnityScript.Lang.Array();
		bagObjPostion = new UnityScript.Lang.Array();
		foreach (GameObject slot in bagSlots) {
			allBagObj.Push(slot);
			bagObjPostion.Push(slot.transform.localPosition);
		}
		heroData = new HeroData[HERO_ORDER.Length];
		for (int i = 0; i < HERO_ORDER.Length; i++)
			heroData[i] = getHeroData(HERO_ORDER[i]);
	}

	public virtual void OnEnable() {
		MsgCenter.instance.addListener(MsgCenter.ARMORY_UPDATEEQUIP, onEquipUpdate);
		MsgCenter.instance.addListener(HeroIconArmy.EVENT_SELECTHERO, onSelectHero);
	}

	public virtual void OnDisable() {
		MsgCenter.instance.removeListener(MsgCenter.ARMORY_UPDATEEQUIP, onEquipUpdate);
		MsgCenter.instance.removeListener(HeroIconArmy.EVENT_SELECTHERO, onSelectHero);
	}

	public virtual void Start() {
		creteEquipObj(0);
	}

	public virtual void Update() {
		if (isHeroChanged && ButtonEven.heroData != null) {
			isHeroChanged = false;
			createHeroEquipObj(ButtonEven.heroData);
		}
		if (DragObj.dragObj_WeaponItem == picked)
			return;
		picked = DragObj.dragObj_WeaponItem;
		if (picked == null)
			return;
		if (!picked.inArmory)
			upWeapon = picked;
		upWiUpdate = true;
	}

	public virtual void onEquipUpdate(Message msg) {
		creteEquipObj(pageStart);
	}

	// The hero's slots are emptied at once, before the armory frames put what they hold on the
	// hero now shown; Update fills them for that hero.
	public virtual void onSelectHero(Message msg) {
		foreach (GameObject slot in heroSlots())
			clearSlot(slot, null);
		isHeroChanged = true;
	}

	// Builds the page of six that starts at index start.
	public virtual void creteEquipObj(int start) {
		int count = EquipFactory.list.Count;
		if (start > 0 && start >= count) {
			start = start - 6 < 0 ? 0 : start - 6;
			updatePage = true;
		}
		pageStart = start;
		foreach (object slot in allBagObj)
			clearSlot((GameObject)slot, "bagItem");
		hideLabel(chestBoxST);
		hideLabel(keyChestBoxST);
		listObjNum = 0;
		for (int i = start; i < start + 6 && i < count; i++) {
			EquipData equipD = (EquipData)EquipFactory.list[i];
			GameObject obj = createItem(equipD, (GameObject)allBagObj[i % 6], i);
			((Weapon_Item)obj.GetComponent(typeof(Weapon_Item))).isStore = true;
			listObjNum++;
			if (equipD.type == "ChestBox")
				showLabel(chestBoxST, obj);
			else if (equipD.type == "ChestBoxKey")
				showLabel(keyChestBoxST, obj);
		}
		chestBoxNum = UserInfo.instance.getBoxCount();
		keyChestBoxNum = UserInfo.instance.getBoxKeyCount();
		chestBoxST.Text = chestBoxNum + string.Empty;
		keyChestBoxST.Text = keyChestBoxNum + string.Empty;
		allList.Clear();
		for (int i = 0; i < count; i++) {
			EquipData equipD = (EquipData)EquipFactory.list[i];
			if (equipD.type == "ChestBox")
				chestBoxEquipNum = i;
			if (equipD.currentDurability < equipD.maxDurability)
				allList.Add(equipD);
		}
		isPageBuilt = true;
	}

	// The weapon, armor and two trinket slots of the hero shown.
	private GameObject[] heroSlots() {
		HeroBodys body = herobody[0];
		return new GameObject[] { body.weapon, body.armosr, body.trinkets1, body.trinkets2 };
	}

	// Puts the hero's worn items in its slots.
	private void createHeroEquipObj(HeroData hero) {
		GameObject[] slots = heroSlots();
		EquipData[] worn = getWornItems(hero);
		allObjList = new UnityScript.Lang.Array();
		for (int i = 0; i < slots.Length; i++) {
			clearSlot(slots[i], null);
			if (worn[i] == null)
				continue;
			GameObject obj = createItem(worn[i], slots[i], -1);
			((Weapon_Item)obj.GetComponent(typeof(Weapon_Item))).isArmory = true;
			allObjList.Push(obj);
		}
	}

	// The weapon, armor and two trinkets the hero wears, null where none, read from its saved
	// form such as "Weapons_1015|Trinkets1_9801".
	private EquipData[] getWornItems(HeroData hero) {
		string[] slotNames = new string[] { EquipData.WEAPON, EquipData.ARMOR, EquipData.TRINKET1, EquipData.TRINKET2 };
		EquipData[] worn = new EquipData[slotNames.Length];
		foreach (string part in hero.equipmToString().Split('|')) {
			int cut = part.LastIndexOf('_');
			int slot = cut < 0 ? -1 : System.Array.IndexOf(slotNames, part.Substring(0, cut));
			EquipData equipD = slot < 0 ? null : EquipFactory.lib[UnityScript.Lang.UnityBuiltins.parseInt(part.Substring(cut + 1))] as EquipData;
			if (equipD != null) {
				worn[slot] = equipD.clone();
				worn[slot].state = EquipData.STATE_ENUM.EQUIPPED;
			}
		}
		return worn;
	}

	private GameObject createItem(EquipData equipD, GameObject slot, int index) {
		GameObject obj = (GameObject)Instantiate(itemPrb, slot.transform.position, Quaternion.identity);
		obj.transform.parent = slot.transform;
		obj.tag = equipD.type;
		Weapon_Item item = (Weapon_Item)obj.GetComponent(typeof(Weapon_Item));
		item.equipDs = equipD;
		item.id = equipD.id;
		item.equipNum = index;
		item.objList_ID = index;
		return obj;
	}

	// Removes the item objects of a slot, all children but the one named keep.
	private void clearSlot(GameObject slot, string keep) {
		ArrayList items = new ArrayList();
		foreach (Transform child in slot.transform) {
			if (child.name != keep)
				items.Add(child);
		}
		foreach (Transform child in items) {
			// Let go at once, so the slot counts as empty before the object is gone.
			child.parent = null;
			Destroy(child.gameObject);
		}
	}

	private void showLabel(SpriteText label, GameObject item) {
		Vector3 pos = item.transform.position;
		label.transform.position = new Vector3(pos.x, pos.y, pos.z - 1);
	}

	private void hideLabel(SpriteText label) {
		label.transform.position = new Vector3(1000, 1000, 1000);
	}

	private static HeroData getHeroData(string type) {
		foreach (object hero in UserInfo.heroDataList) {
			if (((HeroData)hero).type == type)
				return (HeroData)hero;
		}
		return null;
	}
}
