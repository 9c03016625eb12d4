/*
 * Shows a landing alert that checks the fuel cost of the current planet and level against the
 * player's fuel. Awake binds the buttons and subscribes init to ENERGY_NULL messages, and
 * OnDestroy removes that subscription. Each message runs init, which reads the cost from
 * MapMgr.energyHash and shows one of two layouts: a confirm prompt with OK and close, or a
 * shortfall prompt with buy, raid and cancel buttons. OK spends the fuel, locks the checkpoint and
 * saves, then rebinds itself so the next press closes the alert. The alert is shown and hidden by
 * moving its transform between two z positions, so the object stays active.
 */
using System.Collections;

[System.Serializable]
public class Energy : UnityEngine.MonoBehaviour
{

	public UnityEngine.GameObject okBtn;
	
	public UnityEngine.GameObject closeBtn;
	
	public UnityEngine.GameObject buyFuel;
	
	public UnityEngine.GameObject raid;
	
	public UnityEngine.GameObject cancel;
	
	public SpriteText energyDesc;
	
	public int energyNum = 0;
	
	private SpriteText energyDescInfo;
	
	private bool fuelState;

	[System.NonSerialized]
	public static string ENERGY_NULL = "ENERGY_NULL";
	
	/// <summary>
	/// Only z differs between these two positions; init moves the alert to this one to show it, and
	/// closeBtnHandler and delayCloseAlert move it to the other to hide it.
	/// </summary>
	private UnityEngine.Vector3 ALERT_ENABLE_POSITION = new UnityEngine.Vector3(0f, 0f, 74.08569f);
	
	private UnityEngine.Vector3 ALERT_DISENABLE_POSITION = new UnityEngine.Vector3(0f, 0f, -600f);

	// Use this for initialization
	public virtual void Awake ()
	{
		MsgCenter.instance.addListener(ENERGY_NULL,init);
		UIButton button = okBtn.GetComponent("UIButton") as UIButton;
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke="okBtnDown";
		UIButton button1 = closeBtn.GetComponent("UIButton") as UIButton;
		button1.scriptWithMethodToInvoke = this;
		button1.methodToInvoke="closeBtnHandler";
		UIButton button2 = buyFuel.GetComponent("UIButton") as UIButton;
		button2.scriptWithMethodToInvoke = this;
		button2.methodToInvoke="buyFuelDown";
		UIButton button3 = raid.GetComponent("UIButton") as UIButton;
		button3.scriptWithMethodToInvoke = this;
		button3.methodToInvoke="raidDown";
		// The raid button is grayed through the shader's _GrayFactor for guests or when there is
		// no network, but its raidDown binding set above is kept.
		if (GData.loggedInAsGuest || !GData.hasNetwork())
			(raid.gameObject.renderer.material).SetFloat("_GrayFactor",1);

		UIButton button4 = cancel.GetComponent("UIButton") as UIButton;
		button4.scriptWithMethodToInvoke = this;
		button4.methodToInvoke = "closeBtnHandler";
		
		energyDescInfo = energyDesc.GetComponent("SpriteText") as SpriteText;
	}
	
	public virtual void  init (Message msg){
		
		// Rebinding is needed because okBtnDown switches this button to delayCloseAlert; without
		// it, OK on a later prompt would only close the alert.
		UIButton button = okBtn.GetComponent("UIButton") as UIButton;
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke="okBtnDown";
		
		string planet = GData.currentPlanet;
		int level = GData.currentLevel;
		ArrayList energyArray = MapMgr.energyHash[planet] as ArrayList;
		print("--------"+energyArray);
		// Costs are indexed from level 1, so level 3 reads energyArray[2]; the entry is parsed
		// from its string form.
		energyNum = int.Parse(""+energyArray[level-1]);
		if (UserInfo.instance.getFuel()<energyNum)
		{
			energyDescInfo.SetCharacterSize(7);
			energyDescInfo.Text = "You don't have enough fuel to make this landing! You can wait for the fuel rods to recharge, buy some more, or earn some by raiding the Horde's supplies with your friends!";
			// The longer shortfall message is moved to y = 14.
			UnityEngine.Vector3 position = energyDesc.gameObject.transform.localPosition;
			position.y = 14;
			energyDesc.gameObject.transform.localPosition = position;
			buyFuel.SetActiveRecursively(true);
			raid.SetActiveRecursively(true);
			cancel.SetActiveRecursively(true);
			okBtn.active = false;
			closeBtn.active = false;
		}else
		{
			buyFuel.SetActiveRecursively(false);
			raid.SetActiveRecursively(false);
			cancel.SetActiveRecursively(false);
			okBtn.active = true;
			closeBtn.active = true;
			energyDescInfo.Text = "Land your dropship on this area? (Burns "+energyNum+" fuel.)";
		}
		transform.localPosition = ALERT_ENABLE_POSITION;
	}

	
	/// <summary>
	/// Builds the shortfall layout by hand with fixed scales and positions, shrinks the whole alert
	/// to 0.7, and rebinds cancel to cancelBtnDown, which destroys the alert instead of hiding it.
	/// </summary>
	public virtual void  test(){
		energyDescInfo.SetCharacterSize(7);
		UnityEngine.Vector3 position = energyDescInfo.gameObject.transform.localPosition;
		position.y = 16.22052f;
		energyDescInfo.gameObject.transform.localPosition = position;
		UnityEngine.Vector3 scale = energyDescInfo.gameObject.transform.localScale;
		scale.x = 4.3f;
		scale.y = 4.3f;
		energyDescInfo.gameObject.transform.localScale = scale;
		energyDescInfo.Text = "You don't have enough fuel to make this landing! You can wait for the fuel rods to recharge, buy some more, or earn some by raiding the Horde's supplies with your friends!";
		position = energyDesc.gameObject.transform.localPosition;
		position.y = 14;
		energyDesc.gameObject.transform.localPosition = position;
		buyFuel.SetActiveRecursively(true);
		scale = buyFuel.gameObject.transform.localScale;
		scale.x = 6;
		scale.y = 6;
		buyFuel.gameObject.transform.localScale = scale;
		position = buyFuel.gameObject.transform.localPosition;
		position.x = -206.8283f;
		position.y = -163.9441f;
		buyFuel.gameObject.transform.localPosition = position;
		raid.SetActiveRecursively(true);
		scale = raid.gameObject.transform.localScale;
		scale.x = 6;
		scale.y = 6;
		raid.gameObject.transform.localScale = scale;
		position = raid.gameObject.transform.localPosition;
		position.x = 5.1f;
		position.y = -163.9441f;
		raid.gameObject.transform.localPosition = position;
		cancel.SetActiveRecursively(true);
		scale = cancel.gameObject.transform.localScale;
		scale.x = 6;
		scale.y = 6;
		cancel.gameObject.transform.localScale = scale;
		position = cancel.gameObject.transform.localPosition;
		position.x = 213.9203f;
		position.y = -158.0151f;
		cancel.gameObject.transform.localPosition = position;
		okBtn.active = false;
		closeBtn.active = false;
		scale = gameObject.transform.localScale;
		scale.x = 0.7f;
		scale.y = 0.7f;
		gameObject.transform.localScale = scale;
		UnityEngine.Transform childGo;
		// These child offsets are relative to the current position, so each call shifts the labels
		// a further 5 down, and the buyFuel label 6 left.
		childGo = buyFuel.transform.GetChild(0);
		position = childGo.localPosition;
		position.x = position.x - 6;
		position.y = position.y - 5;
		childGo.localPosition = position;
		childGo = raid.transform.GetChild(0);
		position = childGo.localPosition;
		position.y = position.y - 5;
		childGo.localPosition = position;
		UIButton cancelBtn = cancel.GetComponent("UIButton") as UIButton;
		cancelBtn.scriptWithMethodToInvoke = this;
		cancelBtn.methodToInvoke = "cancelBtnDown";
	}
	
	public virtual void  cancelBtnDown(){
		TrackDMgr.instance.declinePurchase("9801");
		// Destroying the object triggers OnDestroy, which unsubscribes init from ENERGY_NULL.
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual void  buyFuelDown(){
		UserInfo.BackCall = 0;
		StoreKit.Buy(GData.IAP_FUEL_10);
	}
	
	public virtual void  raidDown(){
		// Both battle managers are cleared, time is unfrozen and pause is lifted, and the battle
		// is marked ended before the raid list is opened.
		EnemyMgr.clear();
		HeroMgr.clear();
		UnityEngine.Time.timeScale = 1;
		GData.paused = false;
		GData.isBattleEnd = true;
		FriendList.jumpToRaidList();
	}
	
	public virtual void  okBtnDown ()
	{

		// Fuel is checked again on the press, not taken from init. On success the steps run in
		// order: spend the fuel, lock the checkpoint, save the map info, then reinitialise the
		// checkpoints from the saved state.
		if (UserInfo.instance.getFuel()>=energyNum)
		{
			energyDescInfo.Text = "This area can now be landed on when you're ready.";
			UserInfo.instance.consumeFuel(energyNum);
			Checkpoint cp = MapMgr.getCheckpoint();
			cp.setIsLock(true);
			UserInfo.instance.saveMapInfo();
			MapMgr.initCheckpoint();
		}else
			energyDescInfo.Text = "You have not enough fuel!";
		closeBtn.active = false;

		// After either outcome OK becomes the only button. It is rebound to delayCloseAlert and
		// centred at x = -3.67; delayCloseAlert puts it back at x = -142.31.
		UIButton button = okBtn.GetComponent("UIButton") as UIButton;
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke="delayCloseAlert";
		
		okBtn.gameObject.transform.localPosition = new UnityEngine.Vector3(-3.672485f, -140, -10);
		okBtn.active = true;
		print("fuelState:" + fuelState);
	}
	
	public virtual void  closeBtnHandler ()
	{
		// The same decline id is sent as in cancelBtnDown, but here the alert is only moved away,
		// so it stays subscribed and can be shown again.
		TrackDMgr.instance.declinePurchase("9801");
		transform.localPosition = ALERT_DISENABLE_POSITION;
	}
	
	public virtual void  delayCloseAlert ()
	{
		// OK is returned to its left-hand position so the next init shows it beside the close
		// button.
		transform.localPosition = ALERT_DISENABLE_POSITION;

		okBtn.gameObject.transform.localPosition = new UnityEngine.Vector3(-142.3074f, -140, -10);
	}

	public virtual void  OnDestroy(){
		MsgCenter.instance.removeListener(ENERGY_NULL,init);
	}
}
