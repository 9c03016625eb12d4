/*
 * Registers the merchant scene and four merchant prefabs with the host. The scene builder makes
 * the menu and scroll container first so they can be passed as field values. It then wires six
 * category buttons and a back button to MerchantsManager and calls OldMerchant, which adds the bag
 * pages, the selection with buy and sell, and the Merchant_ButtonEven toggles into the same scene.
 * MerchantInMenu is called by the main menu scene instead.
 */
using UnityEngine;

public static partial class Scenes
{
	// MERCHANT.
	static void Merchant()
	{
		// Adds these Script.field names to Host.emptyFields; UnionWith keeps a name that is
		// already there only once.
		Host.emptyFields.UnionWith(new[] { "Merchant_Bag.equip", "Merchant_Select.touchObj", "Merchant_Select.bag", "Merchant_Select.itemProperties", "Item_Properties.clone" });
		// Scene only hands this builder to Host.RegisterScene, so it does not run during Merchant,
		// and the Host.Prefab lookups inside it come after the Prefab registrations below.
		Scene(GotoProxy.MERCHANT, () => {
			GameObject menu = new GameObject("merchantMenu"), list = new GameObject("scrollContainer");
			GameObject drag = Obj("merchantControler", "GMDragManager", "fg_armoryPanel", list);
			drag.transform.position = new Vector3(240, 0, 0);
			Box(drag, 480, 640);
			GameObject bg = Obj("Bg_Merchants", "MerchantsManager", "merchandisePrb", Host.Prefab("merchant/merchandise"),
				"merchantMenu", menu, "scrollContainer", list, "merchantControler", drag);
			MonoBehaviour mm = (MonoBehaviour)bg.GetComponent("MerchantsManager");
			// Each name is both the button object's name and the MerchantsManager method it calls.
			foreach (string m in new[] { "showWeapon", "showArmory", "showTrinkets", "showSupplies", "showCurrency", "showHighlyDifficult" })
				Button(null, m, mm, m).transform.parent = menu.transform;
			NavBar(Button(null, "backBtn", mm, "backBtnInvoke", -420, 280, box: 1));
			Obj("buttonScript", "purchaseCredit");
			OldMerchant();
		});
		Prefab("merchant/merchandise", g => {
			GameObject icon = new GameObject("itemIcon");
			icon.transform.parent = g.transform;
			Set(Add(g, "MerchandiseItem"), "itemIcon", icon, "displayObjs", new[] { icon }, "usableObjs", MerchantSprites(g, "usable"), "arrowObjs", MerchantSprites(g, "arrow"));
		});
		Prefab("merchant/item", g => { Add(g, "Item_Properties"); Box(g, 60, 60); });
		Prefab("merchant/equipItem", g => Add(g, "EquipItem"));
		Prefab("merchant/creditsFront", g => Add(g, "D_FrontBack"));
	}

	// The older screen, on the left: four bag pages of nine slots, the selection with buy and sell, the category
	// toggles and the credit packs.
	static void OldMerchant()
	{
		GameObject[] pages = new GameObject[4], slots = new GameObject[36], heroes = new GameObject[7];
		for (int p = 0; p < pages.Length; p++) {
			// Page 0 sits near the origin; page p > 0 is placed at x = -1000 * (p + 1), so pages 1
			// to 3 go to -2000, -3000 and -4000.
			pages[p] = Child(null, "bagPage" + p, null, p == 0 ? -240.2096f : -1000 * (p + 1), -60);
			// i % 3 - 1 picks the column and 1 - i / 3 the row, 90 apart: slot 4 of a page lands
			// at (0, 0), slot 0 at (-90, 90), slot 8 at (90, -90).
			for (int i = 0; i < 9; i++)
				Box(slots[p * 9 + i] = Child(pages[p], "bag" + (p * 9 + i), "Merchant_Bag", 90 * (i % 3 - 1), 90 * (1 - i / 3)), 60, 60).tag = "Bag";
		}
		for (int i = 0; i < heroes.Length; i++) heroes[i] = new GameObject("heroIcon" + i);
		GameObject sl = new GameObject("slObj"), icon = new GameObject("weaponIcon");
		MonoBehaviour select = (MonoBehaviour)Obj("Merchant_Select", "Merchant_Select", "slObj", sl, "weaponIcon", icon, "heroIcon", heroes).GetComponent("Merchant_Select");
		Set(select, "buyButton", Button(null, "buyButton", select, "Buy").gameObject, "sellButton", Button(null, "sellButton", select, "Sell").gameObject);
		MonoBehaviour shop = (MonoBehaviour)Obj("Merchant_ButtonEven", "Merchant_ButtonEven", "bagPage", pages, "bag", slots, "slObj", sl, "weaponIcon", icon,
			"merchantSelect", select, "weaponObj", Host.Prefab("merchant/item"), "creditsFront", Host.Prefab("merchant/creditsFront")).GetComponent("Merchant_ButtonEven");
		foreach (string t in new[] { "Weapons", "Armors", "Trinkets", "Potions", "Pets", "DropshipFuels" }) {
			// "Weapons" gives the field weaponsToggle, and the toggle's method is the category
			// name itself.
			string field = char.ToLower(t[0]) + t.Substring(1) + "Toggle";
			UIStateToggleBtn b = new GameObject(field).AddComponent<UIStateToggleBtn>();
			Set(b, "scriptWithMethodToInvoke", shop, "methodToInvoke", t);
			Set(shop, field, b);
		}
		foreach (string m in new[] { "NextPage", "PreviousPage", "InCreditsPlanel", "OutCreditsPlanel", "Buy099", "Buy199", "Buy499", "Buy999", "Back" })
			Button(null, m, shop, m);
		Obj("Merchant", "Merchant", "itemObj", Host.Prefab("merchant/equipItem"));
	}

	// MAIN_MENU: the news bar, the sale banner and the Facebook reward.
	static void MerchantInMenu()
	{
		MonoBehaviour news = (MonoBehaviour)Obj("NewsBar", "NewsBar").GetComponent("NewsBar");
		Set(news.gameObject.AddComponent<UIButton>(), "scriptWithMethodToInvoke", news, "methodToInvoke", "execNewsRequest");
		GameObject sale = Obj("saleGoToMerchant", "saleGoToMerchant");
		sale.transform.position = new Vector3(300, -200, 0);
		Box(sale, 200, 100);
		Obj("IncentiveFB", "IncentiveFB");
	}

	/// <summary>
	/// Makes name0 to name2 as children at the parent's origin, each with a PackedSprite.
	/// </summary>
	static PackedSprite[] MerchantSprites(GameObject parent, string name)
	{
		PackedSprite[] s = new PackedSprite[3];
		for (int i = 0; i < s.Length; i++) s[i] = Child(parent, name + i, "PackedSprite").GetComponent<PackedSprite>();
		return s;
	}
}
