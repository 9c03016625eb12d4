/*
 * Unity components for a hero list and its team-building screens. Each HeroIconArmy finds its own
 * HeroData by type and shows its level and hire-cost icons. It turns taps, drags and releases into
 * EVENT_SELECTHERO messages through MsgCenter, or hands its hero to a TeamDragManager that it
 * finds or creates on demand. HeroListPanel holds the icons and the static selectedNum count they
 * share. It auto-taps a starting icon and, in merchant mode, undoes an icon's dip on
 * EVENT_RESET_HERO_LIST. The other classes save heroes and return to the armory, handle credit
 * purchase results, and log equip slot messages.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang;

[Serializable]
public class HeroIconArmy : MonoBehaviour
{
	/// <summary>
	/// The parent must carry a HeroListPanel, because fingersDownHandler reads heroListPanel on
	/// every tap.
	/// </summary>
	public virtual void Awake()
	{
		heroListPanel = (HeroListPanel)transform.parent.GetComponent("HeroListPanel");
	}
	
	/// <summary>
	/// In the combined armory's edit-team screen, with a drag manager present, starts a drag from
	/// this icon and drops the hero into the first free can. Outside the combined armory it selects
	/// the hero instead. _Start calls this 0.35 s after enable for heroes that are already
	/// selected.
	/// </summary>
	public virtual void putSelfInCan()
	{
		//used for dragging heroes
		if (GotoProxy.getSceneName() == GotoProxy.COMBINED_ARMORY && tdm != null) {
			// Inside the combined armory but outside the edit-team screen, neither branch runs and
			// only the drag is cleared.
			if (CombinedArmoryManager.currentScene == CombinedArmoryManager.EDITTEAM) {
				tdm.setHeroData(heroData);
				beginSelect();
				tdm.beginDrag(selfPrefab,gameObject.transform.position);
				tdm.currentHIA = this;
				//putHeroInCan
				int i;
				// There are four cans, and a can is free when getCanStatus returns null. If all
				// four are taken, nothing is placed, but the drag is still cleared below.
				for (i=0;i<4;i++) {
					if (tdm.getCanStatus(i) == null){
						tdm.putHeroInCan(i);
						break;
					}
				}
			}
		}
		else {
			selectThisHero();
		}
		if (tdm != null) tdm.clearCurrentDrag();
	}
	
	/// <summary>
	/// Does nothing unless both cost icons are assigned. A coin price takes priority over a credit
	/// price: hireCoins 3 with hireCredits 5 shows only the coin icon, while hireCoins 0 with
	/// hireCredits 5 shows only the credit icon.
	/// </summary>
	public virtual void setLockStatus()
	{
		if (coinIcon && creditIcon) {
			if (heroData.isHired == true) {
				coinIcon.Hide(true);
				creditIcon.Hide(true);
			}
			else if (heroData.hireCoins > 0) {
				coinIcon.Hide(false);
				creditIcon.Hide(true);
			}
			else if (heroData.hireCredits > 0) {
				coinIcon.Hide(true);
				creditIcon.Hide(false);
			}
			else {
				coinIcon.Hide(true);
				creditIcon.Hide(true);
			}
		}
	}
	
	/// <summary>
	/// Called from OnEnable rather than Start, so the lookup and display run again every time the
	/// icon is enabled.
	/// </summary>
	public virtual void _Start()
	{
		selfPrefab = CacheMgr.getHeroPrb(heroType);
		Debug.Log("self prefab null: " + (selfPrefab == null));
		if (GData.isPhone) {
			hireHeroes_Prefab = (GameObject)Resources.Load("hireHeroes/hireHeroes");
		}
		else {
			hireHeroes_Prefab = (GameObject)Resources.Load("hireHeroes/hireHeroes");
		}
		lvlable = (SpriteText)levelLable.GetComponent("SpriteText");
		int num = 0;
		// Linear search of the user's hero list for the first entry whose type matches heroType.
		// Without a match, heroData keeps its earlier value.
		while (num < UserInfo.heroDataList.length) {
			object hd = UserInfo.heroDataList[num];
			if (!(hd is HeroData)) {
				// Entries that are not already HeroData are converted through the Boo runtime
				// before the cast.
				hd = RuntimeServices.Coerce(hd, typeof(HeroData));
			}
			HeroData hero_data = (HeroData)hd;
			if (heroType.Equals(hero_data.type)) {
				heroData = hero_data;
				break;
			}
			num++;
		}
		print(heroType + "       init      " + heroData.isHired);
		if (heroData.isHired) {
			lvlable.Text = "Lv" + heroData.lv;
			setLockStatus();
			if (heroData.isSelect) {
				// Only in the combined armory with a drag manager is the hero queued for a can and
				// counted in selectedNum.
				if (tdm != null && GotoProxy.getSceneName() == GotoProxy.COMBINED_ARMORY) {
					Invoke("putSelfInCan", 0.35f);
					HeroListPanel.selectedNum++;
				}
				selectIcon();
			}
			else {
				cancelSelect();
			}
		}
		else {
			lvlable.Text = string.Empty;
			setLockStatus();
			cancelSelect();
		}
		merchantsSelectedRect = GameObject.Find("MerchantsSelectedRect");
	}
	
	/// <summary>
	/// Hides the icon, its level label and its star while the hero is being dragged.
	/// </summary>
	public virtual void beginSelect()
	{
		renderer.enabled = false;
		lvlable.Hide(true);
		starObj.renderer.enabled = false;
	}
	
	/// <summary>
	/// Hides the star everywhere except the combined armory's edit-team screen, where it has no
	/// effect.
	/// </summary>
	private void selectIcon()
	{
		if (!(GotoProxy.getSceneName() == GotoProxy.COMBINED_ARMORY) || !(CombinedArmoryManager.currentScene == CombinedArmoryManager.EDITTEAM)) {
			starObj.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Shows the icon and label again only in the edit-team screen. The star is hidden in every
	/// case.
	/// </summary>
	public virtual void cancelSelect()
	{
		if (GotoProxy.getSceneName() == GotoProxy.COMBINED_ARMORY && CombinedArmoryManager.currentScene == CombinedArmoryManager.EDITTEAM) {
			renderer.enabled = true;
			lvlable.Hide(false);
		}
		starObj.renderer.enabled = false;
	}
	
	public virtual void changeIconInfo()
	{
		lvlable.Text = "Lv" + heroData.lv;
		// Grays the icon to half brightness through the material's _Color property.
		// HeroListPanel.changeHiredState calls this.
		gameObject.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
	}
	
	/// <summary>
	/// The mouse path. Update starts the same coroutine for touches.
	/// </summary>
	public virtual void OnMouseDown()
	{
		StartCoroutine_Auto(fingersDownHandler());
	}
	
	public virtual void selectThisHero()
	{
		Message msg = null;
		// Caps the selection at four. The message below is dispatched even when nothing changes:
		// with selectedNum at 4, the flag stays false but listeners are still notified.
		if (HeroListPanel.selectedNum < 4 && !heroData.isSelect) {
			heroData.isSelect = !heroData.isSelect;
			HeroListPanel.selectedNum++;
		}
		selectIcon();
		msg = new Message(HeroIconArmy.EVENT_SELECTHERO, this, heroType);
		msg.name = HeroIconArmy.EVENT_SELECTHERO;
		msg.data = heroType;
		MsgCenter.instance.dispatch(msg);
		print(msg.name + " " + msg.data);
	}
	
	public virtual void deSelectThisHero()
	{
		Message msg = null;
		// Decrements only if the hero was selected, so repeated calls cannot push selectedNum
		// lower.
		if (heroData.isSelect) {
			heroData.isSelect = !heroData.isSelect;
			HeroListPanel.selectedNum--;
		}
		cancelSelect();
		msg = new Message(HeroIconArmy.EVENT_SELECTHERO, this, heroType);
		msg.name = HeroIconArmy.EVENT_SELECTHERO;
		msg.data = heroType;
		MsgCenter.instance.dispatch(msg);
		print(msg.name + " " + msg.data);
	}
	
	public virtual System.Collections.IEnumerator fingersDownHandler()
	{
		// Ignores taps while a dragged object is up over a built item page, or while a purchase is
		// in progress.
		if (DragObj.upObj != null && ItemList.isPageBuilt) {
			yield break;
		}
		if (GData.isBuying) {
			yield break;
		}
		Message msg = null;
		// In merchant mode the tapped icon drops 17 units and the previously dipped icon rises
		// back. For example, an icon at y 100 moves to 83 and returns to 100 when another icon is
		// picked or the list is reset.
		if (heroListPanel.isMerchantsMode) {
			if (heroListPanel.currentHeroObj != null) {
				Vector3 previousPos = heroListPanel.currentHeroObj.transform.position;
				previousPos.y = previousPos.y + 17f;
				heroListPanel.currentHeroObj.transform.position = previousPos;
			}
			Vector3 selfPos = gameObject.transform.position;
			selfPos.y = selfPos.y - 17f;
			gameObject.transform.position = selfPos;
			heroListPanel.currentHeroObj = gameObject;
			Vector3 rectPos = merchantsSelectedRect.transform.position;
			// Lines the selection rectangle up horizontally with this icon.
			rectPos.x = transform.position.x;
			merchantsSelectedRect.transform.position = rectPos;
			msg = new Message(HeroIconArmy.EVENT_MERCHANT_SELECTHERO, this, heroType);
			msg.name = HeroIconArmy.EVENT_MERCHANT_SELECTHERO;
			msg.data = heroType;
			MsgCenter.instance.dispatch(msg);
			yield break;
		}
		// Waits 0.1 s before acting on non-merchant taps.
		yield return new WaitForSeconds(0.1f);
		Debug.Log(heroType + " is Hired: " + heroData.isHired);
		if (heroData.isHired) {
			// A hired hero is announced everywhere except the EDIT_TEAM scene.
			if (GotoProxy.getSceneName() != GotoProxy.EDIT_TEAM) {
				msg = new Message(HeroIconArmy.EVENT_SELECTHERO, this, heroType);
				msg.name = HeroIconArmy.EVENT_SELECTHERO;
				msg.data = heroType;
				MsgCenter.instance.dispatch(msg);
				print(msg.name + " " + msg.data);
			}
		}
		else if (!heroData.isHired) {
			// An unhired hero shows its description in the drag manager, which remembers this
			// icon.
			if (tdm != null) {
				tdm.setHeroData(heroData);
				tdm.showCharDescription(selfPrefab);
				tdm.currentHIA = this;
			}
		}
	}
	
	/// <summary>
	/// Reads only the first touch. The ray is built only while a touch exists, and every phase acts
	/// only when that ray hits this icon.
	/// </summary>
	public virtual void Update()
	{
		Vector2 touchPos;
		Vector2 worldPos;
		var ray = new Ray();
		if (Input.touchCount > 0) {
			touchPos = Input.GetTouch(0).position;
			worldPos = Camera.mainCamera.ScreenToWorldPoint(touchPos);
			ray = Camera.main.ScreenPointToRay(touchPos);
		}
		GameObject panelObj;
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			if (Physics.Raycast(ray, out outHit) && outHit.transform.gameObject == gameObject) {
				// Lazily gets the drag manager, first from an existing "hireHeroes(Clone)" object
				// and otherwise by instantiating the prefab. The panel is looked up by name.
				if (tdm == null) {
					Debug.Log("tdm == null");
					if (hireObjects == null) {
						hireObjects = GameObject.Find("hireHeroes(Clone)");
					}
					if (hireObjects == null) {
						hireObjects = (GameObject)GameObject.Instantiate(hireHeroes_Prefab,Vector3.zero,Quaternion.identity);
					}
					if (hireObjects) {
						Debug.Log("hireObjects");
						tdm = (TeamDragManager)hireObjects.GetComponent("TeamDragManager");
						panelObj = GameObject.Find("heroListPanel");
						if (panelObj) {
							Debug.Log("heroListPanel");
							tdm.heroListPanel = (HeroListPanel)panelObj.GetComponent("HeroListPanel");
						}
					}
				}
				// touching is set only by a touch that begins on this icon. Moved and Ended act
				// only while it is set.
				touching = true;
				StartCoroutine_Auto(fingersDownHandler());
			}
			return;
		}
		else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) {
			// Starts a drag only for a hired, unselected hero in the edit-team screen, while no
			// drag is running and this icon is not already the manager's current one.
			if (touching && Physics.Raycast(ray, out outHit) && outHit.transform.gameObject == gameObject && heroData.isHired && tdm != null && heroData.isSelect == false && tdm.isDragging == false && GotoProxy.getSceneName() == GotoProxy.COMBINED_ARMORY && CombinedArmoryManager.currentScene == CombinedArmoryManager.EDITTEAM && tdm.currentHIA != this) {
				tdm.setHeroData(heroData);
				tdm.beginDrag(selfPrefab,gameObject.transform.position);
				beginSelect();
				tdm.currentHIA = this;
			}
			return;
		}
		else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && touching) {
			// Releasing over a hired hero in the edit-team screen shows its class description.
			// touching is reset after any release.
			if (Physics.Raycast(ray, out outHit) && outHit.transform.gameObject == gameObject && GotoProxy.getSceneName() == GotoProxy.COMBINED_ARMORY && CombinedArmoryManager.currentScene == CombinedArmoryManager.EDITTEAM && tdm != null && heroData.isHired) {
				tdm.setHeroData(heroData);
				tdm.showClassDescriptions(selfPrefab);
			}
			touching = false;
		}
	}
	
	/// <summary>
	/// Refreshes the icon, then handles a pending hire request. Only the unhired icon whose type
	/// matches heroToHire acquires the drag manager and simulates a tap. Clearing heroToHire
	/// afterwards keeps the request from firing again.
	/// </summary>
	public virtual void OnEnable()
	{
		_Start();
		if (CombinedArmoryManager.heroToHire == heroType && !heroData.isHired) {
			if (tdm == null) {
				Debug.Log("tdm == null");
				if (hireObjects == null) {
					hireObjects = GameObject.Find("hireHeroes(Clone)");
				}
				if (hireObjects == null) {
					hireObjects = (GameObject)GameObject.Instantiate(hireHeroes_Prefab,Vector3.zero,Quaternion.identity);
				}
				if (hireObjects) {
					Debug.Log("hireObjects");
					tdm = (TeamDragManager)hireObjects.GetComponent("TeamDragManager");
					// Unlike Update, this path takes the panel from the parent rather than by
					// name.
					GameObject panelObj = transform.parent.gameObject;
					if (panelObj) {
						Debug.Log("heroListPanel");
						tdm.heroListPanel = (HeroListPanel)panelObj.GetComponent("HeroListPanel");
					}
				}
			}
			touching = true;
			StartCoroutine_Auto(fingersDownHandler());
			CombinedArmoryManager.heroToHire = string.Empty;
		}
	}
	
	/// <summary>
	/// hireObjects is static, so disabling any one icon destroys the manager object shared by all
	/// icons. Nulling the field lets the next touch find or create a new one.
	/// </summary>
	public virtual void OnDisable()
	{
		if (hireObjects) {
			GameObject.Destroy(hireObjects);
			hireObjects = null;
		}
	}
	
	public virtual void OnDestroy()
	{
		if (hireObjects) {
			GameObject.Destroy(hireObjects);
			hireObjects = null;
		}
	}
	
	public virtual void Main()
	{
	}
	
	[NonSerialized]
	public static string EVENT_SELECTHERO = "EVENT_SELECTHERO";
	
	[NonSerialized]
	public static string EVENT_HIREDHERD = "EVENT_HIREDHERD";
	
	[NonSerialized]
	public static string EVENT_MERCHANT_SELECTHERO = "EVENT_MERCHANT_SELECTHERO";
	
	[NonSerialized]
	public static GameObject hireObjects;
	
	[HideInInspector]
	public HeroData heroData;
	
	[HideInInspector]
	public HeroListPanel heroListPanel;

	public GameObject background;
	
	public GameObject starObj;
	
	[HideInInspector]
	public GameObject selRect;
	
	[HideInInspector]
	public GameObject merchantsSelectedRect;
	
	public GameObject levelLable;
	
	[HideInInspector]
	public SpriteText lvlable;
	
	public string heroType;
	
	private Rect rect;
	
	/// <summary>
	/// True from a touch that began on this icon until the next release.
	/// </summary>
	private bool touching;
	
	private bool prefabGenerated;
	
	public GameObject hireHeroes_Prefab;
	
	/// <summary>
	/// May be assigned in the inspector, or filled in on first touch or on a hire request.
	/// </summary>
	public TeamDragManager tdm;
	
	public GameObject selfPrefab;
	
	public PackedSprite coinIcon;
	public PackedSprite creditIcon;
	
	private RaycastHit outHit;
}

[Serializable]
public class HeroListPanel : MonoBehaviour
{
	/// <summary>
	/// Registers reset for EVENT_RESET_HERO_LIST, and OnDestroy removes the listener. Also starts
	/// the shared selection count at zero.
	/// </summary>
	public virtual void Awake()
	{
		MsgCenter.instance.addListener(EVENT_RESET_HERO_LIST, reset);
		selectedNum = 0;
	}
	
	/// <summary>
	/// Resets the shared count, then taps the icon whose type is HeroData.MARINE. If several icons
	/// match, the last one in the array wins.
	/// </summary>
	public virtual void OnEnable()
	{
		selectedNum = 0;
		HeroIconArmy icon = null;
		foreach (GameObject ob in icons) {
			icon = (HeroIconArmy)ob.GetComponent("HeroIconArmy");
			if (icon.heroType == HeroData.MARINE) {
				currentIcon = icon;
			}
		}
		currentIcon.StartCoroutine_Auto(currentIcon.fingersDownHandler());
	}
	
	/// <summary>
	/// In merchant mode, only locates the selection rectangle. Otherwise it waits 0.01 s, then
	/// chooses the first hired icon in array order. During the skill tutorial, only a hired hero at
	/// level 5 or higher qualifies.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		merchantsSelectedRect = GameObject.Find("MerchantsSelectedRect");
		if (isMerchantsMode) {
			yield break;
		}
		yield return new WaitForSeconds(0.01f);
		HeroIconArmy iconDoc = null;
		foreach (GameObject ob in icons) {
			iconDoc = (HeroIconArmy)ob.GetComponent("HeroIconArmy");
			if (iconDoc.heroData.isHired) {
				if (TutorialUI.instance.isInSkillTutorial()) {
					if (iconDoc.heroData.lv >= 5) {
						currentIcon = iconDoc;
						break;
					}
				}
				else {
					currentIcon = iconDoc;
					break;
				}
			}
		}
		// In the edit-team scene the icon is chosen but not tapped.
		if (isEditTeamScene) {
			yield break;
		}
		if (currentIcon) {
			currentIcon.StartCoroutine_Auto(currentIcon.fingersDownHandler());
		}
	}
	
	/// <summary>
	/// Refreshes only the first icon whose hero type matches.
	/// </summary>
	public virtual void changeHiredState(string type)
	{
		HeroIconArmy icon;
		foreach (GameObject ob in icons) {
			icon = (HeroIconArmy)ob.GetComponent("HeroIconArmy");
			if (type.Equals(icon.heroData.type)) {
				icon.changeIconInfo();
				break;
			}
		}
	}
	
	/// <summary>
	/// Undoes the 17-unit dip made in fingersDownHandler and parks the rectangle at x -600.
	/// </summary>
	public virtual void reset(Message msg)
	{
		if (currentHeroObj != null) {
			Vector3 heroPos = currentHeroObj.transform.position;
			heroPos.y = heroPos.y + 17f;
			currentHeroObj.transform.position = heroPos;
		}
		Vector3 rectPos = merchantsSelectedRect.transform.position;
		rectPos.x = -600;
		merchantsSelectedRect.transform.position = rectPos;
		currentHeroObj = null;
	}
	
	public virtual void test(Message msg)
	{
	}
	
	public virtual void OnDestroy()
	{
		MsgCenter.instance.removeListener(EVENT_RESET_HERO_LIST, reset);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
	
	public GameObject[] icons;
	
	public bool isSkillScene;
	
	public bool isEditTeamScene;
	
	public bool isSelectMode;
	
	public bool isMerchantsMode;
	
	[HideInInspector]
	public GameObject currentHeroObj;
	
	[HideInInspector]
	public GameObject merchantsSelectedRect;

	private HeroIconArmy currentIcon;
	
	[NonSerialized]
	public static string EVENT_RESET_HERO_LIST = "EVENT_RESET_HERO_LIST";
	
	[NonSerialized]
	public static int selectedNum;
}

[Serializable]
public class EditTeamBtnScript : MonoBehaviour
{
	/// <summary>
	/// Saves every hero before clearing HeroMgr, then fades back to the armory.
	/// </summary>
	public virtual void returnToMain()
	{
		UserInfo.instance.saveAllheroes();
		HeroMgr.clear();
		GotoProxy.fadeInScene(GotoProxy.ARMORY);
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnDestroy()
	{
		HeroMgr.clear();
	}
	
	public virtual void Main()
	{
	}
	
	[NonSerialized]
	public static bool backToTeamBg;
}

[Serializable]
public class purchaseCredit : MonoBehaviour
{
	/// <summary>
	/// Moves the loading background to x 1275. It then credits eft.num from the static equipD,
	/// which this callback uses as already set. The reported price is credits minus one: 10 credits
	/// are reported as 9 in both price arguments.
	/// </summary>
	public virtual void BuyComplate_CallBack(string result)
	{
		GameObject loadingBg = GameObject.Find("loadingBg");
		if (loadingBg != null) {
			Vector3 bgPos = loadingBg.transform.position;
			bgPos.x = 1275;
			loadingBg.transform.position = bgPos;
		}
		UserInfo.instance.addCredits(equipD.eft.num);
		int price = equipD.credits - 1;
		TrackDMgr.instance.itemPurchase(equipD.id + ":" + equipD.QName, false, 3, price, price);
		PlayHavenIAP.instance().CompleteVGP(PlayHaven.PurchaseResolution.Buy);
		PlayHaven.Purchase new_var = new PlayHaven.Purchase();
		new_var.productIdentifier = MerchandiseItem.chooseIAPCredits(equipD.credits);
		PlayHaven.PurchaseResolution tmp5342 = PlayHaven.PurchaseResolution.Buy;
		PlayHavenManager.instance.ProductPurchaseTrackingRequest(new_var, tmp5342);
	}
	
	public virtual void BuyCancel_CallBack(string result)
	{
		// Unlike the purchase callback, this one rebuilds equipD from the product string it
		// receives. It sets BackCall to 1, then reports a cancelled purchase.
		equipD = MerchandiseItem.equipdFromIAPProduct(result);
		GameObject loadingBg = GameObject.Find("loadingBg");
		if (loadingBg != null) {
			Vector3 bgPos = loadingBg.transform.position;
			bgPos.x = 1275;
			loadingBg.transform.position = bgPos;
		}
		UserInfo.BackCall = 1;
		PlayHavenIAP.instance().CompleteVGP(PlayHaven.PurchaseResolution.Cancel);
		PlayHaven.Purchase new_var = new PlayHaven.Purchase();
		new_var.productIdentifier = MerchandiseItem.chooseIAPCredits(equipD.credits);
		PlayHaven.PurchaseResolution tmp5348 = PlayHaven.PurchaseResolution.Cancel;
		PlayHavenManager.instance.ProductPurchaseTrackingRequest(new_var, tmp5348);
	}
	
	public virtual void Main()
	{
	}
	
	[NonSerialized]
	public static EquipData equipD;
}

[Serializable]
public class EquipMentTest : MonoBehaviour
{
	/// <summary>
	/// Initializes the equipment factory before any Start runs.
	/// </summary>
	public virtual void Awake()
	{
		EquipFactory.init();
	}
	
	public virtual void Start()
	{
	}
	
	/// <summary>
	/// Converts the message sender to EquipSlot when needed, then logs the message name and the
	/// slot type.
	/// </summary>
	public virtual void onUpdateView(Message msg)
	{
		object m = msg.sender;
		if (!(m is EquipSlot)) {
			m = RuntimeServices.Coerce(m, typeof(EquipSlot));
		}
		EquipSlot es = (EquipSlot)m;
		print("MessageName:" + msg.name + "\nMessageSender:" + es.type);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
