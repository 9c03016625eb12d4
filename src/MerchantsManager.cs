/*
 * Drives a shop screen. In Awake, the items of EquipFactory.lib that pass its filters are sorted
 * into six category lists keyed by the SHOW_ strings. The menu or a category panel is then opened
 * by Start, the button handlers or gotoBuy. A panel builds at most poolAmount rows from a reusable
 * pool of prefab instances, and updateMerchandiseItem, driven by UPDATE_MERCHANDISE_ITEM messages,
 * recycles those rows as the list scrolls. listStartIndex and itemStartIndex are shared scroll
 * state that showPanelByType resets, and static GData.entryMarchantsType carries an item id into
 * the screen.
 */
using System;

[System.Serializable]
public class MerchantsManager : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject scrollContainer;

	public UnityEngine.GameObject merchandisePrb;

	private UnityScript.Lang.Array itemPool;

	private int poolIndex;

	private int poolAmount;

	private UnityScript.Lang.Array goodsIcons;

	[UnityEngine.HideInInspector]
	private UnityEngine.Vector3 FIRST_GOODS_ICON_POSITION;
	[UnityEngine.HideInInspector]
	private int factor_y;
	[UnityEngine.HideInInspector]
	public System.Collections.Hashtable heroEquipHash;

	private string currentShow;

	[UnityEngine.HideInInspector]
	public bool isShowMenu;

	[UnityEngine.HideInInspector]
	public System.Collections.Hashtable titleHash;

	public UnityEngine.GameObject merchantMenu;

	public UnityEngine.GameObject mainStar;

	public UnityEngine.GameObject merchantControler;

	[UnityEngine.HideInInspector]
	public GMDragManager ControlerInfo;

	/// <summary>
	/// Cleared whenever a panel opens. While it is true, backBtnInvoke skips its content request.
	/// </summary>
	[System.NonSerialized]
	[UnityEngine.HideInInspector]
	public static bool madePurchase;

	/// <summary>
	/// Value of GData.entryMarchantsType meaning no item was requested; any other value is treated
	/// as an item id.
	/// </summary>
	[System.NonSerialized]
	public static int NORMAL = -1;

	[System.NonSerialized]
	public static int BUY_RESURRECTION = 9811;

	[System.NonSerialized]
	public static int BUY_KEY = 9900;

	[System.NonSerialized]
	public static int BUY_COINS = 9804;

	[System.NonSerialized]
	public static int BUY_CREDITS = 9807;

	[System.NonSerialized]
	public static string SHOW_WEAPON = "SHOW_WEAPON";

	[System.NonSerialized]
	public static string SHOW_ARMORY = "SHOW_ARMORY";

	[System.NonSerialized]
	public static string SHOW_HIGHLYDIFFICULT = "SHOW_HIGHLYDIFFICULT";

	[System.NonSerialized]
	public static string SHOW_SUPPLIES = "SHOW_SUPPLIES";

	[System.NonSerialized]
	public static string SHOW_CURRENCY = "SHOW_CURRENCY";

	[System.NonSerialized]
	public static string SHOW_TRINKETS = "SHOW_TRINKETS";

	[System.NonSerialized]
	public static string UPDATE_MERCHANDISE_ITEM = "UPDATE_MERCHANDISE_ITEM";

	/// <summary>
	/// Results of displayStatus. AVAILABLE rows can be bought, SHOW rows are listed but set
	/// unavailable, and NOT_SHOW keeps non-merchandise items out of the lists.
	/// </summary>
	[System.NonSerialized]
	public static int MERCHANDISE_AVAILABLE = 1;

	[System.NonSerialized]
	public static int MERCHANDISE_SHOW = 0;

	[System.NonSerialized]
	public static int MERCHANDISE_NOT_SHOW = 2;

	public PlayHavenContentRequester PHrequester_wt;

	public PlayHavenContentRequester PHrequester_gm;

	public SpriteText panelTitle;

	public SpriteText panelSubTitle;

	/// <summary>
	/// Index in currentList of the item held by the top pooled row.
	/// </summary>
	private int listStartIndex;

	/// <summary>
	/// Index in goodsIcons of the row holding that top item; it wraps modulo poolAmount.
	/// </summary>
	private int itemStartIndex;

	private UnityScript.Lang.Array currentList;

	public UnityEngine.GameObject lockIcon;

	[System.NonSerialized]
	public static bool iabIsSupported;
	
	private string key;

	public MerchantsManager() : base()
	{
		this.FIRST_GOODS_ICON_POSITION = new UnityEngine.Vector3(0, 80, -10);
		this.factor_y = -200;
		this.poolAmount = 10;
		this.goodsIcons = new UnityScript.Lang.Array();
		this.key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	}

	/// <summary>
	/// Wraps a Message handler as a Boo ICallable for MsgCenter. Equals and GetHashCode compare the
	/// wrapped delegates, so a wrapper built anew in OnDestroy compares equal to the one added in
	/// Awake.
	/// </summary>
	private sealed class MessageHandlerCallable : Boo.Lang.ICallable
	{
		private readonly System.Action<Message> handler;

		public MessageHandlerCallable(System.Action<Message> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			this.handler((Message)args[0]);
			return null;
		}

		public override bool Equals(object obj)
		{
			MessageHandlerCallable other = obj as MessageHandlerCallable;
			return other != null && object.Equals(this.handler, other.handler);
		}

		public override int GetHashCode()
		{
			return this.handler.GetHashCode();
		}
	}

	/// <summary>
	/// The pool, the category lists and the title table must all exist before Start opens the menu
	/// or a panel.
	/// </summary>
	public virtual void Awake()
	{
		IABAndroid.init(this.key);
		// Uses the same maxDifficulty test as showHighlyDifficult, so the lock icon is hidden
		// exactly when that panel can open.
		if (difficultyManager.maxDifficulty > 1)
		{
			this.lockIcon.renderer.enabled = false;
		}
		this.initItemPool();
		this.initEquipList();
		this.initTitleHash();
		this.ControlerInfo = (GMDragManager)this.merchantControler.GetComponent("GMDragManager");
		MsgCenter.instance.addListener(MerchantsManager.UPDATE_MERCHANDISE_ITEM, new MessageHandlerCallable(this.updateMerchandiseItem));
	}

	public virtual void Start()
	{
		MusicManager.playBgMusic("bg_hero_ui");
		// A non-NORMAL entry type is an item id. getType maps it to its panel, which opens
		// scrolled to that item. The field is reset only afterwards because showPanelByType reads
		// it to compute the scroll offset.
		if (GData.entryMarchantsType == MerchantsManager.NORMAL)
		{
			this.showMenu(true, string.Empty, string.Empty, string.Empty);
		}
		else
		{
			this.showPanelByType(this.getType(GData.entryMarchantsType));
			GData.entryMarchantsType = MerchantsManager.NORMAL;
		}
	}

	public virtual void initItemPool()
	{
		this.itemPool = new UnityScript.Lang.Array();
		for (int i = 0; i < this.poolAmount; i++)
		{
			UnityEngine.GameObject gameObject;
			gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.merchandisePrb);
			gameObject.SetActiveRecursively(false);
			this.itemPool.Push(gameObject);
		}
	}

	/// <summary>
	/// Hands out pool entries in order and activates them. poolIndex counts entries in use until
	/// callbackAllMerchandiseToPool sets it back to 0; createGoodsIconList never asks for more than
	/// poolAmount.
	/// </summary>
	public virtual UnityEngine.GameObject getMerchandiseInPool()
	{
		if (this.poolIndex >= this.poolAmount)
		{
			UnityEngine.Debug.LogWarning("pool was null");
		}
		object o;
		o = this.itemPool[this.poolIndex];
		if (!(o is UnityEngine.GameObject))
		{
			o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(UnityEngine.GameObject));
		}
		UnityEngine.GameObject gameObject;
		gameObject = (UnityEngine.GameObject)o;
		gameObject.SetActiveRecursively(true);
		this.poolIndex++;
		return gameObject;
	}

	/// <summary>
	/// Returns every row to the pool by deactivating all poolAmount instances and restarting
	/// handout at index 0.
	/// </summary>
	public virtual void callbackAllMerchandiseToPool()
	{
		this.poolIndex = 0;
		for (int i = 0; i < this.poolAmount; i++)
		{
			(this.itemPool[i] as UnityEngine.GameObject).SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Recycles rows as the list scrolls. msg.data is a signed row count: positive moves forward,
	/// negative moves back. Nothing happens when no list is open or the whole list fits in the
	/// pool.
	/// </summary>
	public virtual void updateMerchandiseItem(Message msg)
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.currentList, null) || this.currentList.length <= this.poolAmount)
		{
			return;
		}
		int rows;
		rows = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(msg.data);
		int rowCount;
		rowCount = UnityEngine.Mathf.Abs(rows);
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("__>shen me ge qing kuang;;;;", rowCount));
		EquipData eD;
		eD = null;
		UnityEngine.Vector3 pos;
		pos = default(UnityEngine.Vector3);
		UnityEngine.GameObject merchandise;
		merchandise = null;
		for (int k = 0; k < rowCount; k++)
		{
			pos = this.FIRST_GOODS_ICON_POSITION;
			// Forward: the top row (itemStartIndex) is reused for the item just past the last
			// shown one. Example with poolAmount 10, starting at the top: list[10] goes into
			// goodsIcons[0] at y = 80 - 200*10 = -1920, then listStartIndex and itemStartIndex
			// both become 1.
			if (rows > 0)
			{
				object o;
				o = this.currentList[this.listStartIndex + this.poolAmount];
				if (!(o is EquipData))
				{
					o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(EquipData));
				}
				eD = (EquipData)o;
				pos.y = pos.y + (float)this.factor_y * (this.listStartIndex + this.poolAmount);
				merchandise = this.goodsIcons[this.itemStartIndex] as UnityEngine.GameObject;
				this.listStartIndex++;
				this.itemStartIndex = (this.itemStartIndex + 1) % this.poolAmount;
			}
			else
			{
				object o_1;
				o_1 = this.currentList[this.listStartIndex - 1];
				if (!(o_1 is EquipData))
				{
					o_1 = Boo.Lang.Runtime.RuntimeServices.Coerce(o_1, typeof(EquipData));
				}
				eD = (EquipData)o_1;
				pos.y = pos.y + (float)this.factor_y * (this.listStartIndex - 1);
				this.itemStartIndex = (this.itemStartIndex + this.poolAmount - 1) % this.poolAmount;
				merchandise = this.goodsIcons[this.itemStartIndex] as UnityEngine.GameObject;
				this.listStartIndex--;
			}
			this.createMerchandise(eD, pos, merchandise);
		}
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("__>shen me ge qing kuang;;;;", this.listStartIndex));
	}

	/// <summary>
	/// Fills a pooled row with one item's text, price, buy button, icon and availability, parents
	/// it to the scroll container at pos, and returns the same row.
	/// </summary>
	public virtual UnityEngine.GameObject createMerchandise(EquipData eData, UnityEngine.Vector3 pos, UnityEngine.GameObject merchandise)
	{
		MerchandiseItem merchandiseItem;
		merchandiseItem = null;
		merchandise.transform.rotation = this.transform.rotation;
		merchandise.transform.parent = this.scrollContainer.transform;
		merchandise.transform.localPosition = pos;
		merchandiseItem = (MerchandiseItem)merchandise.GetComponent("MerchandiseItem");
		merchandiseItem.equipD = eData;
		merchandiseItem.type = eData.type;
		merchandiseItem.title.Text = eData.QName;
		merchandiseItem.des.Text = eData.description();
		float credit;
		credit = default(float);
		// Credit-pack items show a real-money price, credits/100 - 1 followed by '.99', so 500
		// credits gives '$4.99'. Other items show their price with the coins button when price is
		// nonzero, otherwise their credits with the credit button, each through formatString.
		if ((MerchandiseItem.CREDITS == eData.type))
		{
			credit = eData.credits / 100 - 0.0001f;
			merchandiseItem.price.Text = (Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("$", eData.credits / 100 - 1), ".99"));
			merchandiseItem.coinsBuyBtn.gameObject.SetActiveRecursively(false);
			merchandiseItem.creditBuyBtn.gameObject.SetActiveRecursively(true);
		}
		else if (eData.price != 0)
		{
			merchandiseItem.price.Text = (this.formatString(Boo.Lang.Runtime.RuntimeServices.op_Addition(eData.price, string.Empty)));
			merchandiseItem.coinsBuyBtn.gameObject.SetActiveRecursively(true);
			merchandiseItem.creditBuyBtn.gameObject.SetActiveRecursively(false);
		}
		else
		{
			merchandiseItem.price.Text = (this.formatString(Boo.Lang.Runtime.RuntimeServices.op_Addition(eData.credits, string.Empty)));
			merchandiseItem.coinsBuyBtn.gameObject.SetActiveRecursively(false);
			merchandiseItem.creditBuyBtn.gameObject.SetActiveRecursively(true);
		}
		bool isMerchandise;
		isMerchandise = eData.getIsMerchandise();
		// Equipment shows its effect number and who may use it; other merchandise leaves both
		// fields blank.
		if (!isMerchandise)
		{
			merchandiseItem.atkNum.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition(eData.eft.num, string.Empty);
			if (eData.specialType.length == 0)
			{
				merchandiseItem.useable.Text = "Useable by all";
			}
			else
			{
				merchandiseItem.useable.Text = "Useable by";
			}
		}
		else
		{
			merchandiseItem.atkNum.Text = string.Empty;
			merchandiseItem.useable.Text = string.Empty;
		}
		merchandiseItem.initBg();
		merchandiseItem.initUsable();
		merchandiseItem.initTag();
		merchandiseItem.initSale();
		// Icon textures are loaded from Resources under itemIcons/, named by iconID.
		merchandiseItem.itemIcon.renderer.material.mainTexture = (UnityEngine.Texture)UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("itemIcons/", eData.iconID));
		float tempZ;
		// After localPosition has set z, this moves the row a further 2 units lower in world z.
		tempZ = merchandise.transform.position.z - 2;
		UnityEngine.Vector3 newPos;
		newPos = merchandise.transform.position;
		newPos.z =  tempZ;
		merchandise.transform.position = newPos;
		// A running sale makes an item available regardless of difficulty or hero level.
		// Otherwise, items above the highest unlocked difficulty are locked, and the rest depend
		// on displayStatus.
		if (eData.salePrice != 0 && GData.getSystemCurrentTiker() < eData.saleEndTime)
		{
			merchandiseItem.setAvailabel(true);
		}
		else if (eData.dif > difficultyManager.maxDifficulty)
		{
			merchandiseItem.setAvailabel(false);
		}
		else
		{
			merchandiseItem.setAvailabel((MERCHANDISE_AVAILABLE == this.displayStatus(eData)));
		}
		return merchandise;
	}

	/// <summary>
	/// Inserts one comma before the last three characters when there are at least four: '12345'
	/// becomes '12,345', while '999' is returned unchanged.
	/// </summary>
	public virtual string formatString(string str)
	{
		string newstr;
		newstr = null;
		int length;
		length = str.Length;
		if (length >= 4)
		{
			newstr = (Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(str.Substring(0, length - 3), ","), str.Substring(length - 3)));
		}
		else
		{
			newstr = str;
		}
		return newstr;
	}

	/// <summary>
	/// Switches between the category menu (isShow true) and the item panel, returns all rows to the
	/// pool and resets the drag controller. It also records the current category; an empty currShow
	/// marks the menu.
	/// </summary>
	public virtual void showMenu(bool isShow, string currShow, string title, string subTitle)
	{
		this.isShowMenu = isShow;
		this.merchantMenu.SetActiveRecursively(isShow);
		if (this.mainStar != null)
		{
			this.mainStar.SetActiveRecursively(isShow);
		}
		this.merchantControler.SetActiveRecursively(!isShow);
		this.destroyGoodsIcons();
		this.ControlerInfo.resetData();
		this.currentShow = currShow;
		this.panelTitle.Text = title;
		this.panelSubTitle.Text = subTitle;
	}

	/// <summary>
	/// type must be one of the SHOW_ keys, because titleHash supplies the panel title and subtitle
	/// and heroEquipHash supplies its list.
	/// </summary>
	public virtual void showPanelByType(string type)
	{
		object o;
		o = this.titleHash[type];
		if (!(o is UnityScript.Lang.Array))
		{
			o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(UnityScript.Lang.Array));
		}
		UnityScript.Lang.Array data;
		data = (UnityScript.Lang.Array)o;
		this.showMenu(false, type, (string)data[0], (string)data[1]);
		MerchantsManager.madePurchase = false;
		int addHeight;
		addHeight = default(int);
		this.currentList = this.heroEquipHash[type] as UnityScript.Lang.Array;
		// The scroll offset applies only when entering for a specific item id.
		if (GData.entryMarchantsType == MerchantsManager.NORMAL)
		{
			addHeight = 0;
		}
		else
		{
			addHeight = this.getAddHeight(this.currentList);
		}
		// Scroll state restarts at the top of the new list, matching the rows createGoodsIconList
		// lays out from list[0].
		this.listStartIndex = 0;
		this.itemStartIndex = 0;
		int listHeight;
		listHeight = this.createGoodsIconList(this.currentList);
		// The drag height covers the whole list, not just the pooled rows, so the full list can be
		// scrolled through recycling.
		this.ControlerInfo.setDragHeight(listHeight, addHeight);
	}

	/// <summary>
	/// Maps an item id to its panel using the same category tests initEquipList applies, so the two
	/// must be changed together. A null entry for the id falls back to the weapons panel.
	/// </summary>
	public virtual string getType(int id)
	{
		object o;
		o = EquipFactory.lib[id];
		if (!(o is EquipData))
		{
			o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(EquipData));
		}
		EquipData eData;
		eData = (EquipData)o;
		string str;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(eData, null))
		{
			str = MerchantsManager.SHOW_WEAPON;
		}
		else
		{
			bool isMerchandise;
			isMerchandise = eData.getIsMerchandise();
			string t;
			t = eData.type;
			if (isMerchandise && (t == EquipData.CHESTBOXKEY || t == EquipData.CHESTBOX || t == MerchandiseItem.POTION_A || t == MerchandiseItem.POTION_B))
			{
				str = MerchantsManager.SHOW_SUPPLIES;
			}
			else if (isMerchandise && ((t == MerchandiseItem.COINS) || (t == MerchandiseItem.CREDITS)))
			{
				str = MerchantsManager.SHOW_CURRENCY;
			}
			else if (eData.dif > 1)
			{
				str = MerchantsManager.SHOW_HIGHLYDIFFICULT;
			}
			else if (eData.specialType.length != 0)
			{
				str = EquipData.ARMOR == eData.type ? MerchantsManager.SHOW_ARMORY : MerchantsManager.SHOW_WEAPON;
			}
			else
			{
				str = MerchantsManager.SHOW_TRINKETS;
			}
		}
		return str;
	}

	public virtual void showWeapon()
	{
		this.showPanelByType(MerchantsManager.SHOW_WEAPON);
	}

	public virtual void showArmory()
	{
		this.showPanelByType(MerchantsManager.SHOW_ARMORY);
	}

	public virtual void showSupplies()
	{
		this.showPanelByType(MerchantsManager.SHOW_SUPPLIES);
	}

	public virtual void showCurrency()
	{
		IABAndroid.startCheckBillingAvailableRequest();
		this.showPanelByType(MerchantsManager.SHOW_CURRENCY);
	}

	public virtual void showTrinkets()
	{
		this.showPanelByType(MerchantsManager.SHOW_TRINKETS);
	}

	public virtual void showHighlyDifficult()
	{
		if (difficultyManager.maxDifficulty > 1)
		{
			this.showPanelByType(MerchantsManager.SHOW_HIGHLYDIFFICULT);
		}
		else
		{
			Alert.show("You can't go here.\nYou must beat the game to unlock these awesome items!");
		}
	}

	/// <summary>
	/// Back button. When leaving a category panel with no purchase, no redirect and a gm requester
	/// set, it first requests content. Then a redirected entry fades back to the scene it came
	/// from, the menu leaves the shop, and a panel returns to the menu. Both exits stop the billing
	/// service.
	/// </summary>
	public virtual void backBtnInvoke()
	{
		if (this.currentShow != string.Empty && (!GData.isRedirectToMarchants && (!MerchantsManager.madePurchase && (bool)this.PHrequester_gm)))
		{
			this.PHrequester_gm.Request();
		}
		if (GData.isRedirectToMarchants)
		{
			IABAndroid.stopBillingService();
			GotoProxy.fadeInScene(GData.entryMarchantsFromScene);
		}
		else if (this.isShowMenu)
		{
			IABAndroid.stopBillingService();
			if (NavMenu.previousScene != string.Empty)
			{
				NavMenu.backNavigatingSence();
				NavMenu.previousScene = string.Empty;
			}
			else
			{
				NavMenu.backNavigatingSence();
			}
		}
		else
		{
			this.showMenu(true, string.Empty, string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// Opens the panel holding item type, scrolled to it. entryMarchantsType is set around
	/// showPanelByType so getAddHeight can find the item, then reset to NORMAL.
	/// </summary>
	public virtual void gotoBuy(int type)
	{
		string equipType;
		equipType = this.getType(type);
		GData.entryMarchantsType = type;
		this.showPanelByType(equipType);
		GData.entryMarchantsType = MerchantsManager.NORMAL;
	}

	/// <summary>
	/// Returns 200 times the position of the item whose id is GData.entryMarchantsType, matching
	/// the 200-unit row spacing. The third item gives 400, and an id not in the list gives 0.
	/// </summary>
	public virtual int getAddHeight(UnityScript.Lang.Array list)
	{
		int addHeight;
		addHeight = 0;
		int index;
		for (index = 0; index < list.length; index++)
		{
			object o;
			o = list[index];
			if (!(o is EquipData))
			{
				o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(EquipData));
			}
			EquipData eD;
			eD = (EquipData)o;
			if (GData.entryMarchantsType == eD.id)
			{
				break;
			}
		}
		if (index < list.length)
		{
			addHeight = index * 200;
		}
		return addHeight;
	}

	/// <summary>
	/// Sorts in place with two exchange passes, first by id and then by order; the order pass
	/// decides the final sequence.
	/// </summary>
	public virtual void equipArraySort(UnityScript.Lang.Array arr)
	{
		EquipData temp;
		temp = null;
		int i;
		i = default(int);
		int j;
		j = default(int);
		for (i = 0; i < arr.length - 1; i++)
		{
			for (j = i + 1; j < arr.length; j++)
			{
				if ((arr[i] as EquipData).id > (arr[j] as EquipData).id)
				{
					object o;
					o = arr[i];
					if (!(o is EquipData))
					{
						o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(EquipData));
					}
					temp = (EquipData)o;
					arr[i] = arr[j];
					arr[j] = temp;
				}
			}
		}
		for (i = 0; i < arr.length - 1; i++)
		{
			for (j = i + 1; j < arr.length; j++)
			{
				if ((arr[i] as EquipData).order > (arr[j] as EquipData).order)
				{
					object o_1;
					o_1 = arr[i];
					if (!(o_1 is EquipData))
					{
						o_1 = Boo.Lang.Runtime.RuntimeServices.Coerce(o_1, typeof(EquipData));
					}
					temp = (EquipData)o_1;
					arr[i] = arr[j];
					arr[j] = temp;
				}
			}
		}
	}

	/// <summary>
	/// Compares the item's makeAvailableAt and showAt thresholds with a hero level. That level is
	/// the highest among heroes whose type appears in specialType, or among all heroes when
	/// specialType is empty, and never below 1. An empty hero list yields NOT_SHOW. Example:
	/// makeAvailableAt 5, showAt 3 and level 4 give SHOW.
	/// </summary>
	public virtual int displayStatus(EquipData eData)
	{
		int heroLvl;
		heroLvl = 1;
		HeroData heroD;
		heroD = null;
		if (eData.specialType.length != 0 && UserInfo.heroDataList.length != 0)
		{
			System.Collections.IEnumerator enumerator;
			enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(eData.specialType);
			while (enumerator.MoveNext())
			{
				object o;
				o = enumerator.Current;
				if (!(o is string))
				{
					o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(string));
				}
				string type;
				type = (string)o;
				System.Collections.IEnumerator enumerator_1;
				enumerator_1 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UserInfo.heroDataList);
				// Stops at the first hero of this type; only that hero's level is compared.
				while (enumerator_1.MoveNext())
				{
					object o_1;
					o_1 = enumerator_1.Current;
					heroD = o_1 as HeroData;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator_1, o_1);
					// If no hero matches, heroD is left as the last hero in the list, and its
					// level is not used.
					if ((type == heroD.type))
					{
						break;
					}
				}
				if (type == heroD.type && heroD.lv > heroLvl)
				{
					heroLvl = heroD.lv;
				}
			}
			if (eData.makeAvailableAt <= heroLvl)
			{
				return MERCHANDISE_AVAILABLE;
			}
			else if (eData.showAt <= heroLvl)
			{
				return MERCHANDISE_SHOW;
			}
		}
		else if (UserInfo.heroDataList.length != 0)
		{
			System.Collections.IEnumerator enumerator_2;
			enumerator_2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UserInfo.heroDataList);
			while (enumerator_2.MoveNext())
			{
				object o_2;
				o_2 = enumerator_2.Current;
				heroD = o_2 as HeroData;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator_2, o_2);
				if (heroD.lv > heroLvl)
				{
					heroLvl = heroD.lv;
				}
			}
			if (eData.makeAvailableAt <= heroLvl)
			{
				return MERCHANDISE_AVAILABLE;
			}
			else if (eData.showAt <= heroLvl)
			{
				return MERCHANDISE_SHOW;
			}
		}
		return MERCHANDISE_NOT_SHOW;
	}

	/// <summary>
	/// Builds heroEquipHash. Each item from EquipFactory.lib is filtered and given any sale for
	/// today, then pushed into one of six lists. Those lists are sorted and stored under the SHOW_
	/// keys.
	/// </summary>
	public virtual void initEquipList()
	{
		this.heroEquipHash = new System.Collections.Hashtable();
		UnityScript.Lang.Array archer;
		archer = new UnityScript.Lang.Array();
		UnityScript.Lang.Array armor;
		armor = new UnityScript.Lang.Array();
		UnityScript.Lang.Array highly;
		highly = new UnityScript.Lang.Array();
		UnityScript.Lang.Array supplies;
		supplies = new UnityScript.Lang.Array();
		UnityScript.Lang.Array currency;
		currency = new UnityScript.Lang.Array();
		UnityScript.Lang.Array trinkets;
		trinkets = new UnityScript.Lang.Array();
		System.Collections.IEnumerator enumerator;
		enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(EquipFactory.lib);
		while (enumerator.MoveNext())
		{
			object o;
			o = enumerator.Current;
			object o_1;
			o_1 = EquipFactory.lib[((System.Collections.DictionaryEntry)o).Key];
			if (!(o_1 is EquipData))
			{
				o_1 = Boo.Lang.Runtime.RuntimeServices.Coerce(o_1, typeof(EquipData));
			}
			EquipData eData;
			eData = (EquipData)o_1;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (System.Collections.DictionaryEntry)o);
			// Items with display 0 are never listed, and the seven ids below are skipped as well.
			if (eData.display == 0)
			{
				continue;
			}
			if (eData.id == 1000 || eData.id == 1015 || eData.id == 1030 || eData.id == 1045 || eData.id == 1060 || eData.id == 1075 || eData.id == 1090)
			{
				continue;
			}
			// Sale data must be applied here, because createMerchandise later reads salePrice and
			// saleEndTime.
			this.updateSaleInfo(eData);
			// Merchandise is routed to supplies or currency by type and skips the hero-level
			// filter; merchandise of any other type is dropped.
			if (eData.getIsMerchandise())
			{
				string t;
				t = eData.type;
				if (t == EquipData.CHESTBOXKEY || t == EquipData.CHESTBOX || t == MerchandiseItem.POTION_A || t == MerchandiseItem.POTION_B)
				{
					supplies.Push(eData);
				}
				else if ((t == MerchandiseItem.COINS) || (t == MerchandiseItem.CREDITS))
				{
					currency.Push(eData);
				}
				continue;
			}
			// Equipment is listed only when displayStatus gives SHOW or AVAILABLE. It is then
			// bucketed by difficulty above 1, then no hero restriction (trinkets), then armor, and
			// the rest go to weapons.
			if (this.displayStatus(eData) == MERCHANDISE_NOT_SHOW)
			{
				continue;
			}
			if (eData.dif > 1)
			{
				highly.Push(eData);
			}
			else if (eData.specialType.length == 0)
			{
				trinkets.Push(eData);
			}
			else if (EquipData.ARMOR == eData.type)
			{
				armor.Push(eData);
			}
			else
			{
				archer.Push(eData);
			}
		}
		this.equipArraySort(archer);
		this.equipArraySort(armor);
		this.equipArraySort(highly);
		this.equipArraySort(supplies);
		this.equipArraySort(currency);
		this.equipArraySort(trinkets);
		this.heroEquipHash[MerchantsManager.SHOW_WEAPON] = archer;
		this.heroEquipHash[MerchantsManager.SHOW_ARMORY] = armor;
		this.heroEquipHash[MerchantsManager.SHOW_HIGHLYDIFFICULT] = highly;
		this.heroEquipHash[MerchantsManager.SHOW_SUPPLIES] = supplies;
		this.heroEquipHash[MerchantsManager.SHOW_CURRENCY] = currency;
		this.heroEquipHash[MerchantsManager.SHOW_TRINKETS] = trinkets;
	}

	/// <summary>
	/// Looks up today's sales in SaleInfo.saleList, keyed by the day of the month as text (the 7th
	/// is '7'). For the entry whose merchandiseID matches, it sets corner colour, tag, sale price
	/// and end time.
	/// </summary>
	public virtual void updateSaleInfo(EquipData eData)
	{
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(SaleInfo.saleList, null))
		{
			System.DateTime dateTime;
			dateTime = System.DateTime.Now;
			string day;
			day = Boo.Lang.Runtime.RuntimeServices.op_Addition(dateTime.Day, string.Empty);
			object o;
			o = SaleInfo.saleList[day];
			if (!(o is System.Collections.ArrayList))
			{
				o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(System.Collections.ArrayList));
			}
			System.Collections.ArrayList dailySaleList;
			dailySaleList = (System.Collections.ArrayList)o;
			for (int i = 0; dailySaleList != null && i < dailySaleList.Count; i++)
			{
				object o_1;
				o_1 = dailySaleList[i];
				if (!(o_1 is System.Collections.Hashtable))
				{
					o_1 = Boo.Lang.Runtime.RuntimeServices.Coerce(o_1, typeof(System.Collections.Hashtable));
				}
				System.Collections.Hashtable dSale;
				dSale = (System.Collections.Hashtable)o_1;
				int id;
				id = UnityScript.Lang.UnityBuiltins.parseInt(dSale["merchandiseID"] as string);
				if (eData.id == id)
				{
					EquipData equipData;
					equipData = eData;
					object o_2;
					o_2 = dSale["CornerRGB"];
					if (!(o_2 is string))
					{
						o_2 = Boo.Lang.Runtime.RuntimeServices.Coerce(o_2, typeof(string));
					}
					equipData.rgb = EquipFactory.rgbToArray((string)o_2);
					EquipData equipData_1;
					equipData_1 = eData;
					object o_3;
					o_3 = dSale["CornerTag"];
					if (!(o_3 is string))
					{
						o_3 = Boo.Lang.Runtime.RuntimeServices.Coerce(o_3, typeof(string));
					}
					equipData_1.tag = (string)o_3;
					float salePercent;
					salePercent = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(dSale["salePercent"]);
					int tempVar;
					tempVar = default(int);
					if (eData.price != 0)
					{
						// The discount is truncated to an int: price 1000 with salePercent 0.25
						// gives 250 off and a salePrice of 750. Items without a coin price
						// discount their credits instead.
						tempVar = (int)(((float)salePercent) * eData.price);
						eData.salePrice = eData.price - tempVar;
					}
					else
					{
						tempVar = (int)(((float)salePercent) * eData.credits);
						eData.salePrice = eData.credits - tempVar;
					}
					System.DateTime newDate;
					newDate = dateTime.AddDays(1);
					// DateTime ticks are 100 ns, so dividing by 10000 and then 1000 gives seconds;
					// the sale ends one day from now.
					eData.saleEndTime = newDate.Ticks / 10000L / 1000L;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Lays out rows for at most the first poolAmount items, 200 units apart, and appends them to
	/// goodsIcons, so goodsIcons[i] starts out holding list item i. It returns the full list
	/// height: 25 items give 5000, although only 10 rows exist.
	/// </summary>
	public virtual int createGoodsIconList(UnityScript.Lang.Array list)
	{
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("MerchantManger list length:", list.length));
		UnityEngine.Vector3 pos;
		pos = this.FIRST_GOODS_ICON_POSITION;
		int length;
		length = list.length <= this.poolAmount ? list.length : this.poolAmount;
		for (int i = 0; i < length; i++)
		{
			this.goodsIcons.Push(this.createMerchandise((EquipData)Boo.Lang.Runtime.RuntimeServices.Coerce(list[i], typeof(EquipData)), pos, this.getMerchandiseInPool()));
			pos.y = pos.y + this.factor_y;
			pos.x = this.FIRST_GOODS_ICON_POSITION.x;
		}
		return UnityEngine.Mathf.Abs(this.factor_y * list.length);
	}

	/// <summary>
	/// Nothing is destroyed: rows go back to the pool and goodsIcons is emptied.
	/// </summary>
	private  void destroyGoodsIcons()
	{
		this.callbackAllMerchandiseToPool();
		this.goodsIcons = ((UnityScript.Lang.Array)new object[0]);
	}

	/// <summary>
	/// Maps each SHOW_ key to its panel title and an empty subtitle for showPanelByType.
	/// </summary>
	public virtual void initTitleHash()
	{
		System.Collections.Hashtable merchandisePanelTextHash;
		merchandisePanelTextHash = new Boo.Lang.Hash();
		merchandisePanelTextHash.Add("SHOW_HIGHLYDIFFICULT", new string[]{"SUPERNOVA", string.Empty});
		merchandisePanelTextHash.Add("SHOW_ARMORY", new string[]{"ARMORY", string.Empty});
		merchandisePanelTextHash.Add("SHOW_SUPPLIES", new string[]{"SUPPLIES", string.Empty});
		merchandisePanelTextHash.Add("SHOW_CURRENCY", new string[]{"CURRENCY", string.Empty});
		merchandisePanelTextHash.Add("SHOW_TRINKETS", new string[]{"TRINKETS", string.Empty});
		merchandisePanelTextHash.Add("SHOW_WEAPON", new string[]{"WEAPONS", string.Empty});
		this.titleHash = merchandisePanelTextHash;
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Unregisters the listener added in Awake; the new wrapper matches through
	/// MessageHandlerCallable.Equals.
	/// </summary>
	public virtual void OnDestroy()
	{
		MsgCenter.instance.removeListener(MerchantsManager.UPDATE_MERCHANDISE_ITEM, new MessageHandlerCallable(this.updateMerchandiseItem));
	}
}
