/*
 * Runs the main menu's button actions. Each navigation handler fades into a target scene through
 * GotoProxy and pushes that scene onto NavMenu's stack, and gotoToMainMenu goes back through
 * NavMenu. Awake acts only in the main menu scene: it records that scene on the stack and prepares
 * a hidden feed-post window. FBLogin shows that window when the Facebook session is valid and
 * starts a login otherwise. The purchase callbacks parse a JSON result and grant currency by
 * product ID.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;

[Serializable]
public class MainBtnHandler : MonoBehaviour
{
 
  public GameObject loadAnima;
	public virtual void Awake (  ) 
	{
		if (GotoProxy.getSceneName() == GotoProxy.MAIN_MENU) {
			NavMenu.SenceStack(GotoProxy.MAIN_MENU);
			// The post text and button targets are set only here, so they are filled only when
			// this runs in the main menu scene. In any other scene they keep their inspector
			// values.
			initFixedPostWindow();
		}
	}
	
	public virtual void gotoEditTeam (  ) 
	{
		GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);	
		NavMenu.SenceStack(GotoProxy.COMBINED_ARMORY);
	}
	
	public virtual void gotoToArmory (  ) 
	{
		GotoProxy.fadeInScene(GotoProxy.ARMORY);
		NavMenu.SenceStack(GotoProxy.ARMORY);
	}
	
	public virtual void gotoToSkillTreePanel (  ) 
	{
		GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
		NavMenu.SenceStack(GotoProxy.COMBINED_ARMORY);
	}
	
	public virtual void gotoToFriendList (  ) 
	{
		GotoProxy.fadeInScene(GotoProxy.FRIEND_LIST);
		NavMenu.SenceStack(GotoProxy.FRIEND_LIST);
	}
	
	public virtual void gotoToMap (  ) 
	{
		GotoProxy.fadeInScene(GotoProxy.MAP);
		NavMenu.SenceStack(GotoProxy.MAP);
	}

	public virtual void loadDefaultAchievementView (  ) 
	{
		Social.ShowAchievementsUI();
	}
	
	public virtual void FBLogin (  ) 
	{
		// A valid session opens the window at once. Otherwise only Login is called, and the window
		// is not opened in the same call.
		if (facebookConnect.isSessionValid())
			LaunchFixedPostWindow ();
		else
			facebookConnect.Login();

	}
	
  /// <summary>
  /// These six parts make up the feed window. Launch and Hide toggle all of them together, so a new
  /// part must be added to both methods.
  /// </summary>
  public SpriteText feedHintSpriteText;
	public string feedString;
	public SimpleSprite feedBG;
	public UIButton feedCancelBtn, feedConfirmBtn;
	public SpriteText feedCancelText, feedConfirmText;
	
	public virtual void postFeed (  ) 
	{
		facebookConnect.PostFixedFeed(feedString);
		HideFixedPostWindow();
	}
	
	public virtual void initFixedPostWindow (  ) 
	{
		HideFixedPostWindow();
		feedString = ("I'm playing Space Warfare on iPhone. Download it at ??? and add me as a friend using my ID: " + UserInfo.instance.getUserName()) + ".";
		feedHintSpriteText.Text = feedString;
		feedConfirmBtn.scriptWithMethodToInvoke = this;
		// UIButton is given method names as strings. Renaming postFeed or HideFixedPostWindow
		// means changing these strings too.
		feedConfirmBtn.methodToInvoke = "postFeed";
		feedCancelBtn.scriptWithMethodToInvoke = this;
		feedCancelBtn.methodToInvoke = "HideFixedPostWindow";
	}
	
	public virtual void LaunchFixedPostWindow (  ) 
	{
		feedHintSpriteText.Hide(false);
		feedCancelBtn.Hide(false);
		feedCancelText.Hide(false);
		feedConfirmBtn.Hide(false);
		feedConfirmText.Hide(false);
		feedBG.Hide(false);
	}
	
	public virtual void HideFixedPostWindow (  ) 
	{
		feedHintSpriteText.Hide(true);
		feedCancelBtn.Hide(true);
		feedCancelText.Hide(true);
		feedConfirmBtn.Hide(true);
		feedConfirmText.Hide(true);
		feedBG.Hide(true);
	}
	
	public virtual void LaunchOFDashboard (  ) 
	{
		Debug.Log("launch of dashboard");
	}
	
	public virtual void SetNotification (  ) 
	{
	}
	
	public virtual void BuyComplate_CallBack ( string result ) 
	{
		print("buy success!!!---->" + result);
		// The result is cast to IDictionary, and only its "productID" value is checked. For
		// example, the getCoins1000 ID adds 1000 coins. IDs not listed grant nothing.
		var productIDDic = (IDictionary)Json.Deserialize(result);
		foreach (string  key in productIDDic.Keys)
		{
			if (key == "productID")
			{
				if (Equals(productIDDic[key], "com.zaltedex.scifi.getCredits1"))
					UserInfo.instance.addCredits(10);
				else if (Equals(productIDDic[key], "com.zaltedex.scifi.getCredits25"))
					UserInfo.instance.addCredits(25);
				else if (Equals(productIDDic[key], "com.zaltedex.scifi.getCredits65"))
					UserInfo.instance.addCredits(65);
				else if (Equals(productIDDic[key], "com.zaltedex.scifi.getCredits150"))
					UserInfo.instance.addCredits(150);
				else if (Equals(productIDDic[key], "com.zaltedex.scifi.getCoins1000"))
					UserInfo.instance.addCoins(1000);
				else if (Equals(productIDDic[key], "com.zaltedex.scifi.getFuel10"))
					UserInfo.instance.addFuel(10);
				else if (Equals(productIDDic[key], "com.zaltedex.scifi.getPotionRelive")) continue;
				else if (Equals(productIDDic[key], "com.zaltedex.scifi.getPotionClearCD")) continue;
			}
		}
	}
	
	public virtual void BuyCancel_CallBack ( string result ) 
	{
		// Cancelling grants nothing and only sets the shared static UserInfo.BackCall to 1.
		UserInfo.BackCall = 1;
	}
	
	public virtual void gotoToMerchant (  ) 
	{
		GotoProxy.fadeInScene(GotoProxy.MERCHANT);
		NavMenu.SenceStack(GotoProxy.MERCHANT);
	}
	
	public virtual void gotoToMainMenu (  ) 
	{
		// This handler calls NavMenu.backNavigatingSence. It does not fade to a fixed scene and
		// push it like the other handlers.
		NavMenu.backNavigatingSence();
	}
	
	public virtual void Update (  ) 
	{
	}
	
}
