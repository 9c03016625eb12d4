/*
 * Handles the main screen's buttons: scene changes, popup panels and hero video playback.
 * Navigation calls GotoProxy.fadeInScene and, for most targets, records the scene with
 * NavMenu.SenceStack. Guests are sent to the FB login panel instead of the friend and raid
 * screens. Popups are shown by moving their x position to 0 and hidden by moving it far to the
 * side, keeping y and z. The video panel greys out and disables each hero's button until CacheMgr
 * reports its video cached.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainScreenButton : MonoBehaviour
{
    public GameObject mainBg, teamBg, alertInMainScreen;
    public SpriteText tipInMainScreen;
    public InitHomeScreen homeScreen;
    public GameObject optionsPanel;
    public GameObject fbLoginPanel;
    public UIButton refuseFBButton;
    public GameObject videoPlane;
    
    public GameObject healerButton;
    public GameObject druidButton;
    public GameObject tankButton;
    public GameObject trainerButton;
    public GameObject cowboyButton;
    public GameObject marineButton;
    public GameObject wizardButton;
    public GameObject priestButton;
    public GameObject introVidButton;
    public PlayHavenContentRequester ph_moreGames;
    public virtual void  configureVideoButton (string heroType, GameObject button)
    {
		// Disabling the collider as well as dimming the button stops taps from reaching it while
		// its video is not cached.
		if (! CacheMgr.isVideoCached(heroType)) {
			button.renderer.material.SetColor("_Color", new Color(0.2f, 0.2f, 0.2f, 1));
			button.collider.enabled = false;
		} else 
		{
			button.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1));
			button.collider.enabled = true;	
		}			
    }
    //video cached, normal (0.5f, 0.5f, 0.5f, 1)
    //video not cached, gray (0.2f, 0.2f, 0.2f, 1)
    public virtual void  configureVideoButtons ()
    {
		configureVideoButton(HeroData.PRIEST, priestButton);
		configureVideoButton(HeroData.HEALER, healerButton);
		configureVideoButton(HeroData.TANK, tankButton);
		configureVideoButton(HeroData.DRUID, druidButton);
		configureVideoButton(HeroData.TRAINER, trainerButton);
		configureVideoButton(HeroData.COWBOY, cowboyButton);
		configureVideoButton(HeroData.WIZARD, wizardButton);
		configureVideoButton(HeroData.MARINE, marineButton);
		configureVideoButton("INTRO", introVidButton);
		
		
    }
    public virtual void  Start ()
    {
		// The refuse button calls hideFBLoginScreen by its name as a string, so renaming that
		// method breaks the button without a compile error; when no button is assigned, the wiring
		// is skipped.
		if(refuseFBButton){
			refuseFBButton.scriptWithMethodToInvoke = this;
			refuseFBButton.methodToInvoke = "hideFBLoginScreen";
		}
    }
    public virtual void  goToTeam ()
    {
	FlurryKit.logEvent("Click_Team_button!");	
		GotoProxy.fadeInScene(GotoProxy.MAIN_MENU);
    }
    public virtual void  gotoRaids ()
    {
		// Guests get the FB login panel; only logged-in players reach the raid list.
		if (GData.loggedInAsGuest)
			showFBLoginScreen ();
        else
        {
        FriendList.jumpToRaidList ();
		NavMenu.SenceStack(GotoProxy.FRIEND_LIST);
        }
    }
    public virtual void  showFBLoginScreen ()
    {
		if(fbLoginPanel){
			// x 0 brings the panel on screen; hideFBLoginScreen moves it back out to x 1300.
			int x = 0;
			fbLoginPanel.transform.position = new Vector3 (x, fbLoginPanel.transform.position.y, fbLoginPanel.transform.position.z);
		}
    }
    public virtual void  hideFBLoginScreen ()
    {
		if(fbLoginPanel){
			int x = 1300;
			fbLoginPanel.transform.position = new Vector3 (x, fbLoginPanel.transform.position.y, fbLoginPanel.transform.position.z);
		}
    }
    public virtual void  gotoToFriendList ()
    {
		if (GData.loggedInAsGuest)
			showFBLoginScreen ();
		else{
				// CacheMgr.loadScene is called before the fade into the same scene, the same order
				// that gotoToMerchant uses.
				CacheMgr.loadScene(GotoProxy.FRIEND_LIST);
				GotoProxy.fadeInScene(GotoProxy.FRIEND_LIST);
			NavMenu.SenceStack(GotoProxy.FRIEND_LIST);
			

		}
    }
    public virtual void  gotoEditTeam ()
    {
		GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
		NavMenu.SenceStack(GotoProxy.COMBINED_ARMORY);
    }
    public virtual void  gotoToMap ()
    {
		GotoProxy.fadeInScene(GotoProxy.MAP);
		NavMenu.SenceStack(GotoProxy.MAP);
    }
    public virtual void  gotoToSkillTreePanel ()
    {
		GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
		NavMenu.SenceStack(GotoProxy.COMBINED_ARMORY);
    }
    public virtual System.Collections.IEnumerator  asyncLoad ()
    {
		// Loads the armory scene directly, with no fade and no NavMenu entry, unlike gotoToArmory.
		yield return Application.LoadLevelAsync(GotoProxy.COMBINED_ARMORY);
    }
    public virtual void  gotoToArmory ()
    {
		GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
		NavMenu.SenceStack(GotoProxy.COMBINED_ARMORY);
    }
    public virtual void  gotoToMerchant ()
    {

		// Clears the redirect flag and stores the name of the scene being left in
		// GData.entryMarchantsFromScene before the switch.
		GData.isRedirectToMarchants = false;
		GData.entryMarchantsFromScene = GotoProxy.getSceneName();
		CacheMgr.loadScene(GotoProxy.MERCHANT);
		GotoProxy.fadeInScene(GotoProxy.MERCHANT);
		NavMenu.SenceStack(GotoProxy.MERCHANT);
    }
    public virtual void  BackToMainBg ()
    {
		// Clearing prevSceneName makes the return to the map one-shot: the next call goes to the
		// main menu, which is not pushed onto NavMenu.
		if(GData.prevSceneName == GotoProxy.MAP)
		{
			GData.prevSceneName = string.Empty;
			GotoProxy.fadeInScene(GotoProxy.MAP);
			NavMenu.SenceStack(GotoProxy.MAP);
		}
		else GotoProxy.fadeInScene(GotoProxy.MAIN_MENU);
    }
    #region GPGS Achievements
    public virtual void  ProcessLoadedAchievements (UnityEngine.SocialPlatforms.IAchievement[] achievements)
    {
    }

    // Display the default view of achievements.
    public virtual void  loadDefaultAchievementView ()
    {
		Social.ShowAchievementsUI();
    }
    #endregion
    public virtual void  LaunchOFDashboard ()
    {
		PlayHavenManager.instance.ShowCrossPromotionWidget();
    }
    public virtual void  showOptionsMenu ()
    {
		if(optionsPanel){
			int x = 0;
			optionsPanel.transform.position = new Vector3 (x, optionsPanel.transform.position.y, optionsPanel.transform.position.z);
		}
    }
    public virtual void  hideOptionsMenu ()
    {
		if(optionsPanel){
			// x 3000 here, 1300 for the login panel and 4000 for the video plane all serve as
			// hidden positions.
			int x = 3000;
			optionsPanel.transform.position = new Vector3 (x, optionsPanel.transform.position.y, optionsPanel.transform.position.z);
		}
    }
    public virtual void  goToVideo ()
    {
		Debug.Log("goToVideo");
		int x = 0;
		videoPlane.transform.position = new Vector3 (x, videoPlane.transform.position.y, videoPlane.transform.position.z);
		// Button states are refreshed each time the panel opens, so videos cached since the last
		// visit become playable.
		configureVideoButtons ();
    }
    public virtual void  closeVideo ()
    {
		int x = 4000;
		videoPlane.transform.position = new Vector3 (x, videoPlane.transform.position.y, videoPlane.transform.position.z);
    }
    public virtual void  unityPlayFullScreenMovie (string url)
    {

		// Without a network the call does nothing, and no message is shown.
		if (GData.hasNetwork ()){
			Handheld.PlayFullScreenMovie(url, Color.black, FullScreenMovieControlMode.Full);
		}
    }
    public virtual void  getHealerVideo ()
    {
		CacheMgr.instance.playVideo(HeroData.HEALER);
    }
    public virtual void  getMarineVideo ()
    {
		CacheMgr.instance.playVideo(HeroData.MARINE);
    }
    public virtual void  getTankVideo ()
    {
		CacheMgr.instance.playVideo(HeroData.TANK);
    }
    public virtual void  getWizardVideo ()
    {
		CacheMgr.instance.playVideo(HeroData.WIZARD);
    }
    public virtual void  getCowboyVideo ()
    {
		CacheMgr.instance.playVideo(HeroData.COWBOY);
    }
    public virtual void  getTrainerVideo ()
    {
		CacheMgr.instance.playVideo(HeroData.TRAINER);
    }
    public virtual void  getPriestVideo ()
    {
		CacheMgr.instance.playVideo(HeroData.PRIEST);
    }
    public virtual void  getDruidVideo ()
    {
		CacheMgr.instance.playVideo(HeroData.DRUID);
    }
    public virtual void  getIntroVideo ()
    {
		CacheMgr.instance.playVideo("INTRO");
    }
    public virtual void  hideAllPopups ()
    {
		// Sends the options, login and video panels to their hidden positions; calling it again
		// leaves them there.
		hideOptionsMenu ();
		hideFBLoginScreen ();
		closeVideo ();
    }
}
