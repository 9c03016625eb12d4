/*
 * Runs the team-editing screen and the hire popups that sit on top of it. A touch that starts a
 * drag copies a hero avatar, which then follows the first touch. When the touch is released, the
 * avatar lands in one of four slots, found by raycasting against four colliders, or it is
 * destroyed if no slot is hit. Each slot's contents live in parallel arrays indexed 0-3, and
 * hiredCount tracks how many slots are filled. The hire flow goes from the description popup to
 * either a confirmation or a not-enough-funds prompt, then to purchase and a success screen. All
 * of these share one displayed avatar, charDisplay, and one backdrop, bg.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TeamDragManager : MonoBehaviour {
    public void enableBG() {
        this.bg.SetActiveRecursively(true);
    }

    public void disableBG() {
        this.bg.SetActiveRecursively(false);
    }

    /// <summary>
    /// The copied avatar being dragged. beginDrag sets it; it is then either handed to a slot by
    /// putHeroInCan or destroyed, and clearCurrentDrag drops the reference.
    /// </summary>
    private GameObject currentDragObj;
    
    public HeroData currentHeroData;
    
    public HeroListPanel heroListPanel;
    
    /// <summary>
    /// A non-null entry means that slot holds a placed avatar. Start creates this array with four
    /// entries.
    /// </summary>
    private GameObject[] canStatus;
    private GameObject[] heroNameObjs;
    private GameObject[] heroLevelObjs;
    /// <summary>
    /// Icon of the hero in each slot, kept so the hero can be deselected when its slot is emptied.
    /// </summary>
    private HeroIconArmy[] canHIA;

    public bool isDragging = false;

    public GameObject navMenu;

    /// <summary>
    /// Index into UserInfo.heroDataList of the hero shown in the description popup. setHeroData
    /// sets it, and the next and previous paging methods move it.
    /// </summary>
    private int currentDisplayingHeroOffset;

    public GameObject getCanStatus(int offset) {
        return canStatus[offset];
    }

    /// <summary>
    /// Ignored while a drag is already running, or outside the edit-team view of the combined
    /// armory scene. currentHeroData must already be set by setHeroData, because its type picks the
    /// scale: healers shrink to 0.8, priests grow to 1.2, and all others keep the prefab scale.
    /// </summary>
    public void beginDrag(GameObject characterObj, Vector3 location) {
        if (!isDragging && GotoProxy.getSceneName() == GotoProxy.COMBINED_ARMORY && CombinedArmoryManager.currentScene == CombinedArmoryManager.EDITTEAM) {
            currentDragObj = (GameObject)Instantiate(characterObj, location, transform.rotation);
            //cap the size
            if (currentHeroData.type == HeroData.HEALER) currentDragObj.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            else if (currentHeroData.type == HeroData.PRIEST) currentDragObj.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            isDragging = true;
		}
    }

    /// <summary>
    /// Returns the first touch boxed as object when it moved this frame, otherwise null, so the
    /// caller must cast it back to Touch.
    /// </summary>
    public object touchesMoved() {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) return Input.GetTouch(0);
        return null;
    }

    public object touchesEnded() {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) return Input.GetTouch(0);
        return null;
    }

    /// <summary>
    /// Finds the first list entry whose type matches hd. Example: with types WIZARD, COWBOY, HEALER
    /// and a HEALER hd, the offset is 2. If no type matches, the offset ends equal to the list
    /// count.
    /// </summary>
    public void setHeroData(HeroData hd) {
        currentHeroData = hd;
        int offset = 0;
        foreach (HeroData d in UserInfo.heroDataList) {
            if (d.type == currentHeroData.type) {
                break;
            }
            offset++;
        }
        currentDisplayingHeroOffset = offset;
    }

    public void moveCharacterToCurrentDragLocation(Touch mainTouch) {
        // The 50-pixel drop keeps the avatar just above the finger. 723 is the distance from the
        // camera that ScreenToWorldPoint projects onto.
        currentDragObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(mainTouch.position.x, mainTouch.position.y - 50, 723));
    }

    /// <summary>
    /// Casts a ray from the first touch's screen position and returns 0-3 for the slot collider it
    /// hits, or -1 for none. Each branch casts again and leaves the hit in the public outHit.
    /// </summary>
    public int isLastLocationInCan(Touch mainTouch) {
        int res = -1;
        if ((object)mainTouch == null) return res;
 
        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
        if (Physics.Raycast(ray, out outHit) == true && outHit.transform == collider0.transform ){
            res = 0;
        } else if (Physics.Raycast(ray, out outHit) == true && outHit.transform == collider1.transform ){
            res = 1;
        } else if (Physics.Raycast(ray, out outHit) == true && outHit.transform == collider2.transform ){
            res = 2;
        } else if (Physics.Raycast(ray, out outHit) == true && outHit.transform == collider3.transform ){
            res = 3;
        }
        return res;
    }

    public bool targetCanFull(int canOffset) {
        Debug.Log("check can full:" + canOffset);
        return canStatus[canOffset] != null;
    }

    /// <summary>
    /// Destroys the slot's avatar and both labels and decrements hiredCount. The array entries are
    /// not reset here; putHeroInCan overwrites them when the slot is refilled.
    /// </summary>
    public void removeHero(int canOffset) {
        Destroy(canStatus[canOffset]);
        Destroy(heroNameObjs[canOffset]);
        Destroy(heroLevelObjs[canOffset]);
        --hiredCount;
    }

    /// <summary>
    /// Takes over currentDragObj and currentHIA, so it must run before clearCurrentDrag. Example:
    /// slot 2 puts the avatar at x 105, y -172, z -32. Each axis goes through a copy because
    /// transform.position returns a Vector3 value, not a reference.
    /// </summary>
    public void putHeroInCan(int canOffset) {
        canStatus[canOffset] = currentDragObj;
        canHIA[canOffset] = currentHIA;
        canHIA[canOffset].selectThisHero();
        Debug.Log("drag obj null" + (currentDragObj == null));
        Vector3 dragPos = currentDragObj.transform.position;
        dragPos.x = xArray[canOffset];
        currentDragObj.transform.position = dragPos;
        dragPos = currentDragObj.transform.position;
        dragPos.y = yArray[canOffset];
        currentDragObj.transform.position = dragPos;
        dragPos = currentDragObj.transform.position;
        dragPos.z = -32;
        currentDragObj.transform.position = dragPos;

        ++hiredCount;

        // The name and level labels are both made from heroNamePrefab. Example: in slot 0 the name
        // sits at x -306, y -267, and the level at x -356, y 16 with character size 20.
        if (heroNamePrefab) {
            heroNameObjs[canOffset] = (GameObject)Instantiate(heroNamePrefab, gameObject.transform.position, gameObject.transform.rotation);
            Vector3 namePos = heroNameObjs[canOffset].transform.position;
            namePos.x = nameXArray[canOffset];
            heroNameObjs[canOffset].transform.position = namePos;
            namePos = heroNameObjs[canOffset].transform.position;
            namePos.y = nameY;
            heroNameObjs[canOffset].transform.position = namePos;
            namePos = heroNameObjs[canOffset].transform.position;
            namePos.z = nameZ;
            heroNameObjs[canOffset].transform.position = namePos;
            SpriteText nameText = heroNameObjs[canOffset].GetComponent("SpriteText") as SpriteText;
            nameText.Text = currentHeroData.nickName;
        }
        if (heroNamePrefab) {
            heroLevelObjs[canOffset] = (GameObject)Instantiate(heroNamePrefab, gameObject.transform.position, gameObject.transform.rotation);
            Vector3 levelPos = heroLevelObjs[canOffset].transform.position;
            levelPos.x = levelXArray[canOffset];
            heroLevelObjs[canOffset].transform.position = levelPos;
            levelPos = heroLevelObjs[canOffset].transform.position;
            levelPos.y = levelY;
            heroLevelObjs[canOffset].transform.position = levelPos;
            levelPos = heroLevelObjs[canOffset].transform.position;
            levelPos.z = levelZ;
            heroLevelObjs[canOffset].transform.position = levelPos;
            SpriteText lvText = heroLevelObjs[canOffset].GetComponent("SpriteText") as SpriteText;
            lvText.Text = "LV " + currentHeroData.lv;
            lvText.SetCharacterSize(20.0f);
        }
    }

    /// <summary>
    /// Only drops the references. A placed avatar stays in its slot, while a cancelled one must be
    /// destroyed first by destroyCurrentObj.
    /// </summary>
    public void clearCurrentDrag() {
        currentDragObj = null;
        currentHIA = null;
        isDragging = false;
    }

    public void destroyCurrentObj() {
        Destroy(currentDragObj);
        currentDragObj = null;
    }

    /// <summary>
    /// Counts the heroes flagged as hired across the whole list, which is not the same as
    /// hiredCount, the number of filled slots.
    /// </summary>
    public int getHiredCount() {
        int count = 0;
        for(int i = 0; i < UserInfo.heroDataList.length; ++i) {
            HeroData heroData = (HeroData)UserInfo.heroDataList[i];
            if (heroData.isHired) count++;
        }
        return count;
    }

    /// <summary>
    /// Per-slot avatar positions, filled in Start.
    /// </summary>
    private int[] xArray;
    private int[] yArray;

    private int[] nameXArray;
    /// <summary>
    /// Labels share one y and z, so only their x changes per slot.
    /// </summary>
    private int nameY = -267;
    private int nameZ = -25;
    private int[] levelXArray;
    private int levelY = 16;
    private int levelZ = -25;

    // avatars;
    public GameObject[] prefabArray;

    /// <summary>
    /// Icon of the hero being dragged or hired. It is assigned from outside this class and cleared
    /// by clearCurrentDrag.
    /// </summary>
    public HeroIconArmy currentHIA;

    // need gameobject colliders
    public GameObject collider0;
    public GameObject collider1;
    public GameObject collider2;
    public GameObject collider3;

    /*
      hero description popup
    */
    public GameObject charDescriptionObjects;
    public GameObject charDescAnchorPoint;
    public SpriteText charPriceBtnText;
    public SpriteText charDescriptionText;
    public UIButton hireCurrentButton;
    public PackedSprite hireCoinIcon;
    public PackedSprite hireCreditIcon;
    public PackedSprite hireCreditBG;
    public UIButton nextHiredButton;
    public UIButton prevHiredButton;

    /// <summary>
    /// Number of filled slots, kept by putHeroInCan and removeHero. Update removes a tapped hero
    /// only while this is above 1, so one slot stays filled.
    /// </summary>
    private int hiredCount = 0;

    /*
      hire popup
    */
    public GameObject charPurchaseConfirmObjects;
    public GameObject charPurchaseAvatarAnchorPoint;
    public SpriteText charPurchasePromptText;
    public SpriteText charNameText;
    public SpriteText charNameBelowText;

    /*
      success sucreen
    */
    public GameObject purchaseSuccessObjects;
    public GameObject purchaseSuccessAvatarAnchor;
    public SpriteText purchaseFinishPrompt;

    /*
      class description screen
    */
    public GameObject classDescriptionObjects;
    public GameObject classDescriptionAvatarAnchor;
    public SpriteText classDescriptionText;
    public SpriteText classNameText;

    /*
      buy coins/credits prepare screen
    */
    public GameObject cashPromptObjects;
    public SpriteText cashPromptText;

    /*
      purchase coins/credits(merchant) screen
    */
    public GameObject purchaseCreditObjects;

    /*
      hero name prefab
    */
    public GameObject heroNamePrefab;

    /// <summary>
    /// Holds the hit from the last raycast in isLastLocationInCan.
    /// </summary>
    [HideInInspector]
    public RaycastHit outHit;

    /*
      avatar display
    */
    private GameObject charDisplay;

    /// <summary>
    /// True while charDisplay holds an avatar, which stops showClassDescriptions from creating a
    /// second one. destroyDisplayAvatar resets it.
    /// </summary>
    private bool showingChar = false;

    /*
      Use coin or credit when buy
    */
    private bool useCoin = false;

    public GameObject tutorialRefWizard;
    public GameObject tutorialRefBtn;

	public GameObject bg;
    
    public GameObject noBtn;

    /// <summary>
    /// Set by willingToBuy so that hideCashPurchasePromptScreen reports a decline only when the
    /// prompt closes without a buy.
    /// </summary>
    private bool willBuy = false;

    /// <summary>
    /// Loads eight hero prefabs in a fixed order and hides the backdrop from the first frame.
    /// </summary>
    public void Awake() {
        // init prefab
        prefabArray = new GameObject[] {CacheMgr.getHeroPrb("WIZARD"),
                       CacheMgr.getHeroPrb("COWBOY"),
                       CacheMgr.getHeroPrb("HEALER"),
                       CacheMgr.getHeroPrb("MARINE"),
                       CacheMgr.getHeroPrb("TANK"),
                       CacheMgr.getHeroPrb("TRAINER"),
                       CacheMgr.getHeroPrb("PRIEST"),
                       CacheMgr.getHeroPrb("DRUID")};
		disableBG();
    }

    /// <summary>
    /// Closes every popup group and the backdrop. The description popup is not closed here.
    /// </summary>
    public void deactivateAllChildren() {
        classDescriptionObjects.SetActiveRecursively(false);
        purchaseSuccessObjects.SetActiveRecursively(false);
        charPurchaseConfirmObjects.SetActiveRecursively(false);
        cashPromptObjects.SetActiveRecursively(false);
		disableBG();

    }

    // Use this for initialization
    public void Start () {
        // Background music starts only in the EDIT_TEAM scene.
        if (GotoProxy.getSceneName() == GotoProxy.EDIT_TEAM) MusicManager.playBgMusic("bg_hero_ui");
        // Four slots. Every per-slot array here and in the position tables shares the same index.
        canStatus = new GameObject[4];
        heroNameObjs = new GameObject[4];
        heroLevelObjs = new GameObject[4];
        canHIA = new HeroIconArmy[4];
        xArray = new int[] {-287, -92, 105, 309};
        yArray = new int[] {-172, -172, -172, -172};

        nameXArray = new int[] {-306, -106, 93, 292};
        levelXArray = new int[] {-356, -156, 43, 242};

        deactivateAllChildren();

    }

    /// <summary>
    /// Closes the popups each time the component is enabled again.
    /// </summary>
    public void OnEnable() {
        deactivateAllChildren();
    }

    /// <summary>
    /// The argument is unboxed to bool, so passing any other type throws InvalidCastException.
    /// </summary>
    public void showPagingButtons(object shouldShow) {
        nextHiredButton.Hide(!(bool)shouldShow);
        prevHiredButton.Hide(!(bool)shouldShow);
    }

    public void showHireButtons(object shouldShow) {
        hireCurrentButton.Hide(!(bool)shouldShow);
        // The price text is cleared here, and showCharDescription refills it afterwards.
        charPriceBtnText.Text = "";
        hireCoinIcon.Hide(!(bool)shouldShow);
        hireCreditIcon.Hide(!(bool)shouldShow);
        hireCreditBG.Hide(!(bool)shouldShow);
    }

    /// <summary>
    /// Creates the avatar at the anchor only when none is shown, so repeated calls reuse it. The
    /// texts come from currentHeroData. The popup opens with paging on and hiring off.
    /// </summary>
    public void showClassDescriptions(GameObject prefab) {
        classDescriptionObjects.SetActiveRecursively(true);
        enableBG();
        // show real char?
        if (!showingChar) {
            charDisplay = (GameObject)Instantiate(prefab, classDescriptionAvatarAnchor.transform.position, classDescriptionAvatarAnchor.transform.rotation);
            classNameText.Text = currentHeroData.nickName;
            classDescriptionText.Text = currentHeroData.description;
            showingChar = true;
        }
        showPagingButtons(true);
        showHireButtons(false);
    }

    public void hideClassDescriptions() {
        classDescriptionObjects.SetActiveRecursively(false);
		disableBG();
        destroyDisplayAvatar();
    }

    /// <summary>
    /// Reuses the class popup and then swaps its buttons. A coin price wins over a credit price:
    /// with hireCoins 100 and hireCredits 5, it shows 100 with the coin icon. If both are 0, the
    /// price text stays empty.
    /// </summary>
    public void showCharDescription(GameObject prefab) {
        showClassDescriptions(prefab);
        showPagingButtons(false);
        showHireButtons(true);
        if (currentHeroData.hireCoins > 0) {
            charPriceBtnText.Text = currentHeroData.hireCoins + "";
            hireCoinIcon.Hide(false);
            hireCreditIcon.Hide(true);
            hireCreditBG.Hide(true);
        } else if (currentHeroData.hireCredits > 0) {
            charPriceBtnText.Text = currentHeroData.hireCredits + "";
            hireCreditIcon.Hide(false);
            hireCoinIcon.Hide(true);
            hireCreditBG.Hide(false);
        }

        // tutorial
        if (TutorialUI.instance.isInHireTutorial()) {
        }
    }

    /// <summary>
    /// Keeps charDisplay alive so the purchase screens can move it. closeCharDescriptionWindow is
    /// the variant that also destroys it.
    /// </summary>
    public void hideCharDescription() {
        classDescriptionObjects.SetActiveRecursively(false);
		disableBG();
    }

    public void closeCharDescriptionWindow() {
        hideCharDescription();
        destroyDisplayAvatar();
    }

    /// <summary>
    /// Reports the achievement only when getHiredCount returns exactly 8.
    /// </summary>
    public void hireHeroAchievements() {
        if (getHiredCount() == 8)
            AchievementManager.updateAchievement("ALL_HEROES_HIRED", 1);
    }

    /// <summary>
    /// Expects charDisplay from showCharDescription. With enough funds, the avatar moves to the
    /// confirmation anchor at scale 0.8. Otherwise useCoin records which currency fell short, the
    /// avatar is destroyed, and the prompt opens. Example: hireCoins 300 with 250 coins leads to
    /// the coin prompt.
    /// </summary>
    public void enterPurchaseConfirmationState() {
        // tutorial
        if (TutorialUI.instance.isInHireTutorial()) {
        }

        if (currentHeroData.hireCoins > 0) {
            if (UserInfo.instance.getCoins() >= currentHeroData.hireCoins) {
                hideCharDescription();
                showCharPurchaseConfirmation();
                charDisplay.transform.position = charPurchaseAvatarAnchorPoint.transform.position;
                charDisplay.transform.localScale = new Vector3(0.8f, 0.8f, 1) ;
            } else {
                useCoin = true;
                hideCharDescription();
                destroyDisplayAvatar();
                showCashPurchasePromptScreen();
            }
        } else if (currentHeroData.hireCredits > 0) {
            if (UserInfo.instance.getCredits() >= currentHeroData.hireCredits) {
                hideCharDescription();
                showCharPurchaseConfirmation();
                charDisplay.transform.position = charPurchaseAvatarAnchorPoint.transform.position;
                charDisplay.transform.localScale = new Vector3(0.8f, 0.8f, 1) ;
            } else {
                useCoin = false;
                hideCharDescription();
                destroyDisplayAvatar();
                showCashPurchasePromptScreen();
            }
        }
    }

    /// <summary>
    /// In the fight tutorial the No button is hidden. The prompt text uses the same coin-first
    /// order as showCharDescription.
    /// </summary>
    public void showCharPurchaseConfirmation() {
        charPurchaseConfirmObjects.SetActiveRecursively(true);
		enableBG();
        if (TutorialUI.instance.isInFightTutorial()) noBtn.SetActiveRecursively(false);

        if (currentHeroData.hireCoins > 0) charPurchasePromptText.Text = "Buy " + currentHeroData.nickName + " for " + currentHeroData.hireCoins + " coins ?";
        else if (currentHeroData.hireCredits > 0) charPurchasePromptText.Text = "Buy " + currentHeroData.nickName + " for " + currentHeroData.hireCredits + " credits ?";
    }

    public void hidePurchaseConfirmation() {
        Debug.Log("hidePurchaseConfirmation");
        charPurchaseConfirmObjects.SetActiveRecursively(false);
		disableBG();
    }

    /// <summary>
    /// Closes the confirmation without buying and gives the nav menu back during the fight
    /// tutorial.
    /// </summary>
    public void declinePurchase() {
        hidePurchaseConfirmation();
        destroyDisplayAvatar();
        fightTutorailHandler();
    }

    /// <summary>
    /// Funds are spent only if the consume call reports success. Then the hero is marked hired,
    /// saved, tracked, and updated in the list panel, and the success screen replaces the
    /// confirmation. The drag state is cleared at the end.
    /// </summary>
    public void confirmPurchase() {
        Debug.Log("confirmPurchase");
        if (currentHeroData.hireCoins > 0) {
			if (UserInfo.instance.consumeCoins(currentHeroData.hireCoins)) {
                currentHeroData.isHired = true;
                UserInfo.instance.saveHeroData(currentHeroData);
                TrackDMgr.instance.itemPurchase("hire:" + currentHeroData.nickName, false, 2, currentHeroData.hireCoins, currentHeroData.hireCoins);
                HeroListPanel heroListP = heroListPanel.GetComponent("HeroListPanel") as HeroListPanel;
                heroListP.changeHiredState(currentHeroData.type);
                hidePurchaseConfirmation();
                showPurchaseSuccessScreen();
                // lock cell
                if (currentHIA) currentHIA.setLockStatus();
                // The count already includes the hero just hired. Example: hiring a 4th hero gives
                // 4, which is under 5, so the icon places itself in a slot.
                if ( getHiredCount() < 5 && currentHIA != null)
                    currentHIA.putSelfInCan();

                clearCurrentDrag();
                hireHeroAchievements();
            } else {
                Alert.show("Not enough coins.");
            }
        } else if (currentHeroData.hireCredits > 0) {
            if (UserInfo.instance.consumeCredits(currentHeroData.hireCredits)) {
                currentHeroData.isHired = true;
                UserInfo.instance.saveHeroData(currentHeroData);
                TrackDMgr.instance.itemPurchase("hire:" + currentHeroData.nickName, false, 1, currentHeroData.hireCredits, currentHeroData.hireCredits);
                HeroListPanel heroListP = heroListPanel.GetComponent("HeroListPanel") as HeroListPanel;
                heroListP.changeHiredState(currentHeroData.type);
                hidePurchaseConfirmation();
                showPurchaseSuccessScreen();
                // lock cell
                if (currentHIA) currentHIA.setLockStatus();
                if ( getHiredCount() < 5 && currentHIA != null)
                    currentHIA.putSelfInCan();

                clearCurrentDrag();
                hireHeroAchievements();
            } else {
                Alert.show("Not enough credits.");
            }
        }
    }
    
    /// <summary>
    /// Gives the nav menu back only during the fight tutorial.
    /// </summary>
    public void fightTutorailHandler(){
    	 if (TutorialUI.instance.isInFightTutorial()) {
            navMenu.SetActiveRecursively(true);
        }
    }
    
    public void fightStep1ToStep2() {
    }

    /// <summary>
    /// charDisplay must still exist from the confirmation step. It moves to the success anchor and
    /// shrinks to 0.6.
    /// </summary>
    public void showPurchaseSuccessScreen() {
        purchaseSuccessObjects.SetActiveRecursively(true);
		enableBG();
        purchaseFinishPrompt.Text = currentHeroData.nickName + " is on your team!";
        charDisplay.transform.position = purchaseSuccessAvatarAnchor.transform.position;
        charDisplay.transform.localScale = new Vector3(0.6f, 0.6f, 1) ;
    }

    public void hidePurchaseSuccessScreen() {
        purchaseSuccessObjects.SetActiveRecursively(false);
		disableBG();
        destroyDisplayAvatar();
    }

    /// <summary>
    /// The second destroyDisplayAvatar does nothing, because the first one already set charDisplay
    /// to null.
    /// </summary>
    public void dismissPurchaseSuccessScreen() {
        hidePurchaseSuccessScreen();
        destroyDisplayAvatar();
        fightTutorailHandler();
    }

    /// <summary>
    /// willBuy is set before hiding so that no decline is reported. The hide call then resets it.
    /// </summary>
    public void willingToBuy() {
        willBuy = true;
        hideCashPurchasePromptScreen();
        showCashPurchaseScreen();
    }

    public void showCashPurchasePromptScreen() {
        cashPromptObjects.SetActiveRecursively(true);
		enableBG();
        if (useCoin) cashPromptText.Text = "You don't have enough coins! Want to get some?";
        else cashPromptText.Text = "You don't have enough credits! Want to get some?";
    }

    public void hideCashPurchasePromptScreen() {
        // Reports a decline with a different id for each currency.
        if (!willBuy) TrackDMgr.instance.declinePurchase(useCoin ? "9804" : "9807");
        else willBuy = false; 
        
        cashPromptObjects.SetActiveRecursively(false);
		disableBG();
    }

    public void gotoToMerchant () {
        GotoProxy.fadeInScene(GotoProxy.MERCHANT);
    }

    /// <summary>
    /// Sends the player to the merchant for the currency that useCoin recorded in
    /// enterPurchaseConfirmationState.
    /// </summary>
    public void showCashPurchaseScreen() {
        if (useCoin) GData.gotoMerchants(MerchantsManager.BUY_COINS);
        else GData.gotoMerchants(MerchantsManager.BUY_CREDITS);
    }

    public void hideCashPurchaseScreen() {

    }

    /// <summary>
    /// Resets showingChar only when an avatar existed, which is what lets the paging methods build
    /// a new one.
    /// </summary>
    public void destroyDisplayAvatar() {
        if (charDisplay != null ) {
            Destroy(charDisplay);
            charDisplay = null;
            showingChar = false;
        }
    }

    /// <summary>
    /// Invoked 0.1 s after paging, which created the avatar at (2000, 2000, 0). It returns early if
    /// the avatar was destroyed in the meantime.
    /// </summary>
    public void moveCharToAnchor() {
        if (charDisplay == null) return;
        charDisplay.transform.position = classDescriptionAvatarAnchor.transform.position;
        showingChar = true;
    }

    /// <summary>
    /// destroyDisplayAvatar clears showingChar when an avatar exists, so the branch runs. The
    /// offset steps forward with wrap, then scans forward for a hired hero, then wraps to scan from
    /// 0. Example: with 5 heroes, offset 4 and only index 1 hired, (4+5+1)%5 gives 0, and the scan
    /// stops at 1.
    /// </summary>
    public void showNextHiredHero() {
        Debug.Log("show next");
        destroyDisplayAvatar();
        if (!showingChar) {
            // Adding Count keeps the sum non-negative before the modulo.
            currentDisplayingHeroOffset = (currentDisplayingHeroOffset + UserInfo.heroDataList.Count + 1) % UserInfo.heroDataList.Count;
            HeroData offsetHero = (HeroData)UserInfo.heroDataList[currentDisplayingHeroOffset];
            Debug.Log("hero type to be played: " + offsetHero.type);
            int c = 0;
            c = currentDisplayingHeroOffset;
            HeroData hero = null;
            for (; c < UserInfo.heroDataList.length; ++c) {
                hero = (HeroData)UserInfo.heroDataList[c];
                if (hero.isHired) {
                    break;
                }
            }
            // The scan reached the end without a hired hero, so it restarts from the front.
            if (c == UserInfo.heroDataList.length) {
                for (c = 0; c < currentDisplayingHeroOffset; ++c) {
                    hero = (HeroData)UserInfo.heroDataList[c];
                    if (hero.isHired) {
                        break;
                    }
                }
            }
            // The avatar is created at (2000, 2000, 0) and moved to the anchor by the delayed
            // moveCharToAnchor.
            charDisplay = (GameObject)Instantiate(CacheMgr.getHeroPrb(hero.type), new Vector3(2000, 2000, 0), classDescriptionAvatarAnchor.transform.rotation);
            currentDisplayingHeroOffset = c;
            Invoke("moveCharToAnchor", 0.1f);
            classNameText.Text = hero.nickName;
            classDescriptionText.Text = hero.description;
        }
    }

    /// <summary>
    /// Mirrors showNextHiredHero. The offset steps back with wrap and scans down to 0, then from
    /// the end down to just above the offset. Example: with 5 heroes, offset 0 and only index 3
    /// hired, (0+5-1)%5 gives 4, and the scan stops at 3.
    /// </summary>
    public void showPreviousHiredHero() {
        Debug.Log("show previous");
        destroyDisplayAvatar();
         if (!showingChar) {
            currentDisplayingHeroOffset = (currentDisplayingHeroOffset + UserInfo.heroDataList.Count - 1) % UserInfo.heroDataList.Count;
            HeroData offsetHero = (HeroData)UserInfo.heroDataList[currentDisplayingHeroOffset];
            Debug.Log("hero type to be played: " + offsetHero.type);
            int c = 0;
            c = currentDisplayingHeroOffset;
            HeroData hero = null;
            for (; c >= 0; --c) {
                hero = (HeroData)UserInfo.heroDataList[c];
                if (hero.isHired) {
                    break;
                }
            }
            if (c < 0) {
                for (c = UserInfo.heroDataList.length - 1; c > currentDisplayingHeroOffset; --c) {
                    hero = (HeroData)UserInfo.heroDataList[c];
                    if (hero.isHired) {
                        break;
                    }
                }
            }
            charDisplay = (GameObject)Instantiate(CacheMgr.getHeroPrb(hero.type), new Vector3(2000, 2000, 0), classDescriptionAvatarAnchor.transform.rotation);
            currentDisplayingHeroOffset = c;
            Invoke("moveCharToAnchor", 0.1f);
            classNameText.Text = hero.nickName;
            classDescriptionText.Text = hero.description;
        }
    }

    /// <summary>
    /// During a drag, a moving touch moves the avatar. On release, a hit slot first loses its
    /// current hero and then takes the new one, while a miss cancels the icon selection and
    /// destroys the copy. No touch at all is treated as a cancel. Outside a drag, a new touch on a
    /// filled slot removes that hero, but only while more than one slot is filled.
    /// </summary>
    public void Update() {
        if (isDragging) {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) {
                moveCharacterToCurrentDragLocation(Input.GetTouch(0));
            }
            else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) {
                Debug.Log("touch ended");
                int canOffset = isLastLocationInCan(Input.GetTouch(0));
                if (canOffset != -1) {
                    if (targetCanFull(canOffset)) {
                        canHIA[canOffset].deSelectThisHero();
                        removeHero(canOffset);
                    }
                    putHeroInCan(canOffset);
                } else {
                    currentHIA.cancelSelect();
                    destroyCurrentObj();
                }
                clearCurrentDrag();
            } else if (Input.touchCount == 0) {
                currentHIA.cancelSelect();
                destroyCurrentObj();
                clearCurrentDrag();
            }
        }
        else if (Input.touchCount>0)if (Input.GetTouch(0).phase== TouchPhase.Began
        && GotoProxy.getSceneName() == GotoProxy.COMBINED_ARMORY
         && CombinedArmoryManager.currentScene == CombinedArmoryManager.EDITTEAM)
	{
		int canOffset1 = isLastLocationInCan(Input.GetTouch(0));
		if (canOffset1 != -1 && targetCanFull(canOffset1) && hiredCount > 1 ) {
			canHIA[canOffset1].deSelectThisHero();
			removeHero(canOffset1);
		}
	}
    }

    /// <summary>
    /// Destroys the drag copy and the displayed avatar. It then empties each slot that holds an
    /// avatar and both labels, and each removal decrements hiredCount.
    /// </summary>
    public void OnDisable() {
        if (currentDragObj) {
            Destroy(currentDragObj);
            currentDragObj = null;
        }

        if (charDisplay) {
            Destroy(charDisplay);
            charDisplay = null;
            showingChar = false;
        }
        for (int i = 0; i < 4; ++i)
            if (heroNameObjs[i] && heroLevelObjs[i] && canStatus[i])
                removeHero(i);
    }
}
