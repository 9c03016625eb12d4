/*
 * Runs a hero skill-tree screen. A hero-selection message brings that hero's skill panel into
 * view, binds pooled marker objects (locks, progress labels, highlights, timers and progress
 * backgrounds) to its icons by index, and swaps the hero model and animated skills icon. A skill
 * is learned in one of two ways: spending coins marks it as learning with a start time, while
 * spending credits marks it learned at once. Mutually exclusive skill pairs ask for confirmation
 * first. Learn states sit on the shared SkillLib data, are loaded in Awake, and are saved as JSON
 * on pause, disable and destroy. Awake must run before Start, because Start fills the arrays that
 * Awake creates.
 */
using UnityScript.Lang;
using UnityEngine;
using System.Collections;

public class SkillTreePanel : MonoBehaviour
{
    private Vector3 SKILL_POSITION_ENABLE = new Vector3(91, -7, -116);
    private Vector3 SKILL_POSITION_ENABLE_IPHONE = new Vector3(136, -10, -196);
    /// <summary>
    /// Off-screen spot where ChangeHero parks the previously shown hero's skill panel.
    /// </summary>
    private Vector3 SKILL_POSITION_DISENABLE = new Vector3(105, 511, -196);
    private Vector3 HERO_ICON_POSITION_DISENABLE = new Vector3(-600, -85, -277);
    private Vector3 SKILLS_ICON_POSITION_ENABLE = new Vector3(-351, -226, -229);
    /// <summary>
    /// Where changeCurrentHeroIcnAndSkillsIcon parks the previous skills icon before choosing a new
    /// one.
    /// </summary>
    private Vector3 SKILLS_ICON_POSITION_DISENABLE = new Vector3(-600, -191, -213);

    /// <summary>
    /// Key under which skillLearnDataSave stores the JSON-encoded learn states.
    /// </summary>
    public static string SKILL_LEARN_INFO = "skill_learn_info";
    /// <summary>
    /// Parking position for every pooled marker when it is created; ChangeHero also moves each lock
    /// back here.
    /// </summary>
    public static Vector3 START_LOCK_POSITION = new Vector3(-400, 611, -205);

    /// <summary>
    /// ChangeHero scans this array for the HeroSkills whose type matches the selected hero; with no
    /// match, the last entry is used.
    /// </summary>
    public GameObject[] HeroSkillsArray;

    public SpriteText heroName;

    /// <summary>
    /// showCurrentSkillsIcon moves the current skills icon onto this object's position.
    /// </summary>
    public GameObject currentIconBG_Rect;
    [HideInInspector]
    public GameObject currentHero;
    public GameObject healerSkillsIcon;
    public GameObject marineSkillsIcon;
    public GameObject trainerSkillsIcon;
    public GameObject priestSkillsIcon;
    public GameObject wizardSkillsIcon;
    public GameObject cowboySkillsIcon;
    public GameObject tankSkillsIcon;
    public GameObject druidSkillsIcon;

    public GameObject teacherPlane;
    public SpriteText teacherPlane_heroName;
    public GameObject closeTeacherPlaneBtn;

    public GameObject hireBtnGameObject;
    public UIButton hireBycoinsBtn;

    public GameObject selectFriendsBtn;

    public GameObject learnTimePrb;
    public GameObject learnProgressBgPrb;


    public GameObject recruitBtn;

    public GameObject friendsPlanePrb;

    public GameObject promptBg;

    public GameObject buyChip;
    
    public static bool isHireFriend = false;

    public static string friendId = null;

    public Vector3 saveSkillInfoPlaneVc3_name;
    public Vector3 saveSkillInfoPlaneVc3_description;

    /// <summary>
    /// Its name appears in the "can't learn until you master" prompt built by openLearnDescription.
    /// </summary>
    public SkillTreeData secondSkillData;

    /// <summary>
    /// The selected skill icon, set by saveSkillTreeIconGameObject; getAnotherSkillIsLearned walks
    /// up its parent chain to find the exclusive pair.
    /// </summary>
    public GameObject currentSkillGameObject;

    private GameObject AlertView;
    /// <summary>
    /// Resolved from promptBg in Awake; every prompt and congratulation panel goes through it.
    /// </summary>
    private PromptPanel promptPlane;

    public void OnEnable()
    {
        // Paired with removeListener in both OnDisable and OnDestroy, so each enable registers
        // ChangeHero once.
        MsgCenter.instance.addListener(HeroIconArmy.EVENT_SELECTHERO, ChangeHero);
    }

    public void Awake()
    {
		
        // Starts true so the pause toggle skips the first OnApplicationPause call and saves on the
        // second.
        isPause = true;
        // UIButton calls methods by the name given in methodToInvoke, so these strings must match
        // method names in this class.
        UIButton openLearnPanelBtnButton = (UIButton)openLearnPanelBtn.GetComponent("UIButton");
        openLearnPanelBtnButton.scriptWithMethodToInvoke = this;
        openLearnPanelBtnButton.methodToInvoke = "openLearnPanelBtnInvoke";

        UIButton cancelBtnButton = (UIButton)cancelBtn.GetComponent("UIButton");
        cancelBtnButton.scriptWithMethodToInvoke = this;
        cancelBtnButton.methodToInvoke = "cancelBtnInvoke";
        // Transform.Find returns null when no child has that name, so the buyChip object needs a
        // child named buyChipBtn.
        GameObject buyChipBtn = buyChip.transform.Find("buyChipBtn").gameObject;
        UIButton buyChipBtn_UIButton = (UIButton)buyChipBtn.GetComponent("UIButton");
        buyChipBtn_UIButton.scriptWithMethodToInvoke = this;
        buyChipBtn_UIButton.methodToInvoke = "buyChipClick";
        
        // These arrays must exist before Start pushes into them and before
        // clearInstantiatedObjects reads them.
        locks = new Array();
        progressLables = new Array();
        highLArray = new Array();
        learnTimeArray = new Array();
        learnProgressBgArray = new Array();

        // Loads persisted learn states into the shared skill data; this must happen before
        // checkSkillAchievements reads those states.
        skillLearnDataInit();

        saveSkillInfoPlaneVc3_name = SkillNameLable.transform.position;
        saveSkillInfoPlaneVc3_description = SkillDescriptionLable.transform.position;

        checkSkillAchievements();

        promptPlane = (PromptPanel)promptBg.GetComponent("PromptPanel");
    }

    public void Start()
    {
		
        openLearnPanelBtn.SetActiveRecursively(false);
        MusicManager.playBgMusic("bg_hero_ui");
        // Routes the learn panel's learn and fast-learn buttons to this class, again by method
        // name.
        learnSkillPanelInfo = (LearnInfoPanel)learnSkillPanel.GetComponent("LearnInfoPanel");
        learnSkillPanelInfo.fastLearnBtnInfo.scriptWithMethodToInvoke = this;
        learnSkillPanelInfo.fastLearnBtnInfo.methodToInvoke = "fastLearnBtnInvoke";
        learnSkillPanelInfo.learnBtnInfo.scriptWithMethodToInvoke = this;
        learnSkillPanelInfo.learnBtnInfo.methodToInvoke = "LearnBtnInvoke";

        // Creates 12 slots of each marker, one per icon index. ChangeHero reads slot i for icon i,
        // so a hero's icon array must not exceed 12 entries.
        for (int i = 0; i < 12; i++)
        {
            GameObject newLock = (GameObject)Instantiate(Lock, START_LOCK_POSITION, transform.rotation);
            newLock.transform.parent = skillGameObject.transform;
            locks.Push(newLock);

            GameObject progress = (GameObject)Instantiate(progressLable, START_LOCK_POSITION, transform.rotation);
            progress.transform.parent = skillGameObject.transform;
            progressLables.Push(progress);

            GameObject highLs = (GameObject)Instantiate(highL, START_LOCK_POSITION, transform.rotation);
            highLs.transform.parent = skillGameObject.transform;
            highLArray.Push(highLs);

            GameObject learnTimePrbs = (GameObject)Instantiate(learnTimePrb, START_LOCK_POSITION, transform.rotation);
            learnTimePrbs.transform.parent = skillGameObject.transform;
            learnTimeArray.Push(learnTimePrbs);

            GameObject learnProgressBgPrbs = (GameObject)Instantiate(learnProgressBgPrb, START_LOCK_POSITION, transform.rotation);
            learnProgressBgPrbs.transform.parent = skillGameObject.transform;
            learnProgressBgArray.Push(learnProgressBgPrbs);
        }
    }

    /// <summary>
    /// Shown after a coin learn has started. It offers to finish the skill with credits through a
    /// two-button prompt that does not go to the merchant.
    /// </summary>
    private void buyChipClick()
    {
        promptPlane.skName = currentSkillData.name+"!";
        getPrompTwoBtnPlane("Buy " + currentSkillData.name, false,"Credits");
    }

    private void openLearnDescription()
    {
        getPrompPlane("Can't learn " + currentSkillData.name + " until you master " + secondSkillData.name + " first.");
    }


    private void getPrompPlane(string info)
    {
        promptPlane.create(info);
    }

    private void getPrompTwoBtnPlane(string info,bool isGotoMerchant,string type)
    {
        promptPlane.createTwoBtn(info, isGotoMerchant,type);
    }

    /// <summary>
    /// Moves the whole panel to z = -900 while keeping x and y at the origin.
    /// </summary>
    private void backToMainSkill()
    {
        transform.position = new Vector3(0, 0, -900);
    }

    /// <summary>
    /// The text is set first. If the current skill conflicts with an already learned partner, the
    /// panel opens only later, from the alert's okBtn callback.
    /// </summary>
    public void openLearnPanelBtnInvoke()
    {
        learnSkillPanelInfo.learnlableInfo.Text = "This skill will take " + currentSkillData.detailedTime + " to learn.";
        if (!getAnotherSkillIsLearned())
        {
            learnSkillPanelInfo.openPanel();
            learnPanel_coins.Text = currentSkillData.coins+"";
            learnPanel_credits.Text = currentSkillData.credits + "";
        }
    }
    
    /// <summary>
    /// Returns true, after showing a confirmation alert, only when the selected icon's exclusive
    /// partner is learned and the selected icon is still unlearned. Example: the selected icon is
    /// firstSkill in state NO_LEARN and secondSkill is LEARNED, so the alert names secondSkill and
    /// the method returns true. A partner in the learning state, no selection, or a shallow
    /// hierarchy all give false.
    /// </summary>
    private bool getAnotherSkillIsLearned()
    {
        Transform CurrentSkillTransformParentParent = null;
        Transform CurrentSkillTransformParent = null;
        if(currentSkillGameObject != null){
            CurrentSkillTransformParentParent = currentSkillGameObject.transform.parent;
            CurrentSkillTransformParent = CurrentSkillTransformParentParent.parent;
        }
        // Needs three ancestor levels. The parent carries the SkillToggle that holds the
        // firstSkill/secondSkill pair.
        if (CurrentSkillTransformParent != null && CurrentSkillTransformParent.transform.parent != null)
        {
            SkillToggle castSkillToggle = (SkillToggle)CurrentSkillTransformParentParent.gameObject.GetComponent("SkillToggle");
            SkillTreeIcon castSecondSkillTreeIcon = (SkillTreeIcon)castSkillToggle.secondSkill.GetComponent("SkillTreeIcon");
            SkillTreeIcon castRightFirstSkillTreeIcon = (SkillTreeIcon)castSkillToggle.firstSkill.GetComponent("SkillTreeIcon");
            if (currentSkillGameObject.Equals(castSkillToggle.firstSkill))
            {
                if (castRightFirstSkillTreeIcon.skD.learnState == SkillTreeData.NO_LEARN_STATE
                     && castSecondSkillTreeIcon.skD.learnState == SkillTreeData.LEARNED_STATE)
                {
                    openPromp(castSecondSkillTreeIcon.skD.name);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (castSecondSkillTreeIcon.skD.learnState == SkillTreeData.NO_LEARN_STATE
                  && castRightFirstSkillTreeIcon.skD.learnState == SkillTreeData.LEARNED_STATE)
                {
                    openPromp(castRightFirstSkillTreeIcon.skD.name);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }

    private void openPromp(string skillName)
    {        
        // OK runs okBtn, which opens the learn panel; no callback is passed for the other choice.
        Alert.show("You can either use this skill or " + skillName + ", but not both. Learn this skill anyway?",new Callback(okBtn),null);
    }

    /// <summary>
    /// Repeats the panel-opening branch of openLearnPanelBtnInvoke, for the case where the player
    /// accepted the exclusive-skill warning.
    /// </summary>
    private void okBtn()
    {
        learnSkillPanelInfo.openPanel();
        learnPanel_coins.Text = currentSkillData.coins + "";
        learnPanel_credits.Text = currentSkillData.credits + "";
    }
    
    public void cancelBtnInvoke()
    {
        learnSkillPanelInfo.closePanel();
    }

    [HideInInspector]
    public static HeroData currentHeroData;
    public SpriteText SkillNameLable;
    public SpriteText SkillDescriptionLable;
    public GameObject Lock;
    [HideInInspector]
    public Array locks;
    [HideInInspector]
    public Array learnTimeArray;
    [HideInInspector]
    public Array learnProgressBgArray;
    /// <summary>
    /// Flipped on every OnApplicationPause call; a save happens only on calls where it was false.
    /// </summary>
    [HideInInspector]
    public bool isPause;


    public GameObject progressLable;
    [HideInInspector]
    public Array progressLables;

    public GameObject LearnBtn;
    public GameObject FastLearnBtn;
    public GameObject cancelBtn;

    public SpriteText buyChip_credits;
    public SpriteText learnPanel_coins;
    public SpriteText learnPanel_credits;

    public SkillTreeData currentSkillData;

    /// <summary>
    /// Coin learning. It checks the hero's level against the skill's unlock level, then spends
    /// coins. On success it records the start time and LEARNING state, and puts the
    /// buy-with-credits chip where the learn button was.
    /// </summary>
    public void LearnBtnInvoke()
    {
        Debug.Log("---->learnBtnInvoke");       
        SkillTreeIcon castSkillTreeIcon = (SkillTreeIcon)currentSkillGameObject.GetComponent("SkillTreeIcon");
        if (!castSkillTreeIcon.skD.isUnlock(currentHeroData))
        {
            Alert.show("Level " + currentSkillData.unlockLv + " Required.");
            return;
        }

        if (currentSkillData != null)
        {
            // When consumeCoins returns false, no state changes. The learn panel is pushed 1000
            // units along z, and the prompt offers the merchant for coins.
            if (!UserInfo.instance.consumeCoins(currentSkillData.coins))
            {
                learnSkillPanel.transform.position = learnSkillPanel.transform.position + new Vector3(0, 0, 1000);
                getPrompTwoBtnPlane(" You don't have enough Coins! Would you like to get some?", true, "Coins");
                return;
            }


            currentSkillData.startLearnTime = GData.getSystemCurrentTime();
            currentSkillData.learnState = SkillTreeData.LEARNING_STATE;
            learnSkillPanelInfo.closePanel();
            openLearnPanelBtn.renderer.enabled = false;
            openLearnPanelBtn.active = false;
            // The chip takes over the learn button's spot and shows the credit price, so
            // buyChipClick can finish the skill that is now learning.
            buyChip.transform.position = openLearnPanelBtn.transform.position;
            buyChip_credits.Text = currentSkillData.credits + "";
            TrackDMgr.instance.itemPurchase("sk:" + currentSkillData.name, false, 2,  currentSkillData.coins,  currentSkillData.coins);
            TrackDMgr.instance.skillTraining(currentHeroData.type, currentSkillData.id, false);
        }
    }

    /// <summary>
    /// Copies the static SkillTreeIcon.currentGameObject into this panel, and hands the same object
    /// back to the icon as its tempGameObject.
    /// </summary>
    public void saveSkillTreeIconGameObject()
    {
        currentSkillGameObject = SkillTreeIcon.currentGameObject;
        SkillTreeIcon castSkillTreeIcon = (SkillTreeIcon)currentSkillGameObject.GetComponent("SkillTreeIcon");
        castSkillTreeIcon.tempGameObject = currentSkillGameObject;
    }

    /// <summary>
    /// Credit learning. If consumeCredits returns false, it makes the same z push and merchant
    /// prompt as the coin path, with Credits as the currency.
    /// </summary>
    public void fastLearnBtnInvoke()
    {
        if (currentSkillData != null)
        {
            if (!UserInfo.instance.consumeCredits(currentSkillData.credits))
            {
                learnSkillPanel.transform.position = learnSkillPanel.transform.position + new Vector3(0, 0, 1000);
                getPrompTwoBtnPlane(" You don't have enough Credits! Would you like to get some ?", true, "Credits");
                return;
			}
			fastLearnDescription();
            TrackDMgr.instance.itemPurchase("sk:" + currentSkillData.name, false, 1, currentSkillData.credits,  currentSkillData.credits);
            TrackDMgr.instance.skillTraining(currentHeroData.type, currentSkillData.id, true);
        }
    }

    /// <summary>
    /// Marks the skill LEARNED at once rather than LEARNING, selects its icon, then shows the
    /// congratulation panel with the skill's name.
    /// </summary>
    public void fastLearnDescription()
    {
        currentSkillData.startLearnTime = GData.getSystemCurrentTime();
        currentSkillData.learnState = SkillTreeData.LEARNED_STATE;
        learnSkillPanelInfo.closePanel();
        openLearnPanelBtn.renderer.enabled = false;
        openLearnPanelBtn.active = false;
        SkillTreeIcon castSkillTreeIcon = (SkillTreeIcon)currentSkillGameObject.GetComponent("SkillTreeIcon");
        castSkillTreeIcon.getSelected();
        promptPlane.skName = currentSkillData.name;
        promptPlane.intoCongratulationPlane();
    }

    /// <summary>
    /// For each hired hero, checks the skill ids formed by appending 1 through 12 to the hero type.
    /// For a type T, the keys are T1 to T12.
    /// </summary>
    public void checkSkillAchievements()
    {
        bool checkAll = true;
        bool check = true;
        bool checkAllSkillsForAll = true;

        foreach(HeroData hero in UserInfo.heroDataList) 
        {
            if (hero.isHired)
            {
                check = true;
                for (var idx = 1; idx < 13; idx++)
                {
                    var skD = SkillLib.instance.skDList[hero.type + idx] as SkillTreeData;
                    if (skD.learnState == SkillTreeData.LEARNED_STATE) continue;
                    check = false;
                    checkAllSkillsForAll = false;
                    break;
                }
                // checkAll is never changed, so this fires once per hired hero whose 12 skills are
                // all learned, on every call.
                if(check == checkAll) AchievementManager.updateAchievement("ALL_SKILLS_FOR_ONE", 1);

            }
            else
            {
                // Any unhired hero rules out ALL_SKILLS_FOR_ALL. An empty hero list leaves the
                // flag true, so the achievement still fires.
                checkAllSkillsForAll = false;
            }
        }

        if (checkAllSkillsForAll == checkAll) AchievementManager.updateAchievement("ALL_SKILLS_FOR_ALL", 1);

    }

    /// <summary>
    /// Persists every hero through UserInfo, not just the current one.
    /// </summary>
    public void saveHeroSkills()
    {
        foreach (HeroData hData in UserInfo.heroDataList)
        {
            UserInfo.instance.saveHeroData(hData);
        }
    }

    /// <summary>
    /// Looks up the skill's name in the hero's passive or active list, depending on isPassive. It
    /// only ever sets isSelected to true; a name not in the list leaves the flag as it was.
    /// </summary>
    public void skillSelectDataInit(HeroData hData, SkillTreeData skData)
    {
        print(skData);
        print(hData.type);
        ArrayList arrs = null;
        if (skData.isPassive)
        {
            arrs = hData.passiveList;

        }
        else
        {
            arrs = hData.skillList;
        }
        print(arrs.ToString());
        for (int i = 0; i < arrs.Count; i++)
        {
            string skillName = (string)arrs[i];
            if (skillName.Equals(skData.name))
            {
                skData.isSelected = true;
                break;
            }
        }
    }


    /// <summary>
    /// Static so it can run before any instance is set up. A null or empty stored table returns
    /// early and leaves every skill's state untouched.
    /// </summary>
    public static void skillLearnDataInit()
    {
        Hashtable t = UserInfo.instance.getSKLearnInfo();
        if (t != null && t.Count > 0)
        {
            foreach (string id in SkillLib.instance.skDList.Keys)
            {
                SkillTreeData skD = SkillLib.instance.skDList[id] as SkillTreeData;
                if (t.Contains(id))
                {
                    // A stored value is either the JSON_LEARNED marker or the learn start time.
                    int state = (int)t[id];
                    if (state == SkillTreeData.JSON_LEARNED)
                    {
                        skD.learnState = SkillTreeData.LEARNED_STATE;
                        skD.startLearnTime = 0;
                    }
                    else
                    {
                        skD.learnState = SkillTreeData.LEARNING_STATE;
                        // A start time later than now is clamped to now. For example, a stored
                        // time ahead of the current clock makes the learning start at the moment
                        // of loading.
                        if (state < GData.getSystemCurrentTime())
                        {
                            skD.startLearnTime = state;
                        }
                        else
                        {
                            skD.startLearnTime = GData.getSystemCurrentTime();
                        }
                    }
                }
                else
                {
                    // Ids missing from the table are treated as never learned.
                    skD.learnState = SkillTreeData.NO_LEARN_STATE;
                    skD.startLearnTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// Writes only learning skills (their start time) and learned skills (the JSON_LEARNED marker).
    /// Unlearned skills are left out, and the loader reads a missing id back as NO_LEARN_STATE.
    /// </summary>
    public static void skillLearnDataSave()
    {
        if (SkillLib.instance.skDList == null) return;
        print("save");
        Hashtable t = new Hashtable();
        string SKILL_LEARN_INFO_JSON = null;

        foreach (string id in SkillLib.instance.skDList.Keys)
        {
            SkillTreeData skD = SkillLib.instance.skDList[id] as SkillTreeData;
            int skShowState = skD.learnState;
            if (skShowState == SkillTreeData.LEARNING_STATE)
            {
                t[id] = skD.startLearnTime;
            }
            else if (skShowState == SkillTreeData.LEARNED_STATE)
            {
                t[id] = SkillTreeData.JSON_LEARNED;
            }

        }
        // Encodes with MiniJSON and stores the string under SKILL_LEARN_INFO through
        // SaveGameManager.
        SKILL_LEARN_INFO_JSON = MiniJSON.jsonEncode(t);
        SaveGameManager.instance().SetString(SKILL_LEARN_INFO, SKILL_LEARN_INFO_JSON);
    }

    /// <summary>
    /// Uses isPause as a toggle. Calls alternate between saving and not saving, starting with no
    /// save on the first call after Awake.
    /// </summary>
    public void OnApplicationPause()
    {
        print("--->OnApplicationPause");
        if (!isPause)
        {
            saveHeroSkills();
            skillLearnDataSave();
        }
        isPause = !isPause;
    }

    [HideInInspector]
    public GameObject learnProgressBg;

    [HideInInspector]
    public GameObject currentSkillsIcon;
    /// <summary>
    /// PackedSprite of the current skills icon, used by currentSkillsIconPalyAnim to play per-skill
    /// animations.
    /// </summary>
    [HideInInspector] public PackedSprite currentSkillsIconInfo;
    /// <summary>
    /// Reset in ChangeHero so that showCurrentSkillsIcon repositions the icon once per hero.
    /// </summary>
    [HideInInspector] public bool currentSkillsIconIsInit;

    public GameObject currentSkillsPanel;
    [HideInInspector] public HeroSkills currentSkillsPanelInfo;

    public GameObject highL;
    public Array highLArray;

    public GameObject openLearnPanelBtn;

    public GameObject learnSkillPanel;
    [HideInInspector] public LearnInfoPanel learnSkillPanelInfo;

    /// <summary>
    /// Filled in ChangeHero with icons 1 and 2, and with points 100 units to the right of each, for
    /// the skill tutorial step.
    /// </summary>
    public Array tutorialObjArr = new Array();
    public Array tutorialPosArr = new Array();

    public GameObject skillGameObject;

    /// <summary>
    /// msg.data is the hero type. Selecting the hero already shown returns early, after
    /// SkillTreeIcon.isPositionChange has been reset.
    /// </summary>
    public void ChangeHero(Message msg)
    {
        print("---------sdfd");
        SkillTreeIcon.isPositionChange = false;
        if (currentHeroData != null && msg.data.Equals(currentHeroData.type))
        {
            return;
        }

        // Parks the old panel and calls changeRect on each of its icons before the new hero is
        // shown.
        if(currentSkillsPanel != null){
            currentSkillsPanel.transform.position = SKILL_POSITION_DISENABLE;
            for (var i = 0; i < currentSkillsPanelInfo.icons.Length; i++)
            {
                GameObject icon = currentSkillsPanelInfo.icons[i];
                SkillTreeIcon iconSkill = (SkillTreeIcon)icon.GetComponent("SkillTreeIcon");
                iconSkill.changeRect();
            }
        }
        
        openLearnPanelBtn.renderer.enabled = false;
        openLearnPanelBtn.active = false;

        changeCurrentHeroIcnAndSkillsIcon((string) msg.data);

        currentSkillsIconIsInit = false;

        // Only the locks are moved back here; the other pooled markers are handed to the icons
        // unchanged.
        foreach (GameObject obj in locks)
        {
            obj.transform.position = START_LOCK_POSITION;
        }

        // The last HeroData whose type matches wins. With no match, currentHeroData keeps its
        // previous value.
        foreach (HeroData hData in UserInfo.heroDataList)
        {
            if (hData.type.Equals(msg.data))
            {
                currentHeroData = hData;

            }
        }

        GameObject currentHeroSkillsGameObject = null;
        HeroSkills currentHeroSkills = null;
        foreach (GameObject heroGameObject in HeroSkillsArray)
        {
            currentHeroSkillsGameObject = heroGameObject;
            currentHeroSkills = (HeroSkills)currentHeroSkillsGameObject.GetComponent("HeroSkills");
            if (msg.data.Equals(currentHeroSkills.type))
            {
                break;
            }
        }
        currentSkillsPanel = currentHeroSkillsGameObject;
        currentSkillsPanelInfo = currentHeroSkills;
        currentHeroSkillsGameObject.transform.position = SKILL_POSITION_ENABLE;
        bool hideLeftSkillTutorial = false;
        for (var i = 0; i < currentHeroSkills.icons.Length; i++)
        {
            GameObject icon = currentHeroSkills.icons[i];
            SkillTreeIcon iconSkill = (SkillTreeIcon)icon.GetComponent("SkillTreeIcon");
            // Each icon's data is taken from the shared SkillLib entry by the icon's id. As a
            // result, learn-state changes made through the icon affect what skillLearnDataSave
            // writes.
            iconSkill.skD = SkillLib.instance.skDList[iconSkill.id] as SkillTreeData;
            skillSelectDataInit(currentHeroData, iconSkill.skD);
            iconSkill.init(currentHeroData, SkillNameLable, SkillDescriptionLable,
                           (GameObject)locks[i], (GameObject)progressLables[i], (GameObject)highLArray[i],
                           (GameObject)learnTimeArray[i], (GameObject)learnProgressBgArray[i],
                           openLearnPanelBtn, this);
            // Auto-selects the first icon so the labels and learn button reflect a skill as soon
            // as the hero changes.
            if (i == 0)
                iconSkill.fingerDownHandler();

            if (i == 1 || i == 2)
            {
                // Once true, the flag stays true, so it ends true if either icon 1 or icon 2 is
                // unlearned.
                hideLeftSkillTutorial = hideLeftSkillTutorial ? true
                                                               : (iconSkill.skD.learnState == SkillTreeData.NO_LEARN_STATE);
                tutorialObjArr.Push(icon);
                tutorialPosArr.Push(new Vector2(icon.transform.position.x + 100, icon.transform.position.y));
            }
        }

        heroName.Text = currentHeroData.nickName;

        // Inside the skill tutorial, unlearned icon 1 or 2 leads to step 3_1 with
        // skillTutorialStep3 as its callback; otherwise step 2_1 runs.
        if(TutorialUI.instance.isInSkillTutorial())
            if (hideLeftSkillTutorial)
                TutorialUI.instance.skillStep3_1(skillTutorialStep3);
            else
                TutorialUI.instance.skillStep2_1();
    }

    /// <summary>
    /// Callback from step 3_1; passes the icons and offset points gathered in ChangeHero.
    /// </summary>
    public void skillTutorialStep3()
    {
        TutorialUI.instance.skillStep3_2(tutorialObjArr, tutorialPosArr);
    }  

    public void showCurrentSkillsIcon()
    {
        // Repositions the skills icon only once per hero, until ChangeHero clears
        // currentSkillsIconIsInit.
        if (!currentSkillsIconIsInit)
        {
            currentSkillsIcon.transform.position = currentIconBG_Rect.transform.position;
            currentSkillsIconIsInit = true;
        }
    }

    public void currentSkillsIconPalyAnim(string skillName)
    {

        // Animation names are skill names with spaces removed; for example, "Fire Ball" plays
        // "FireBall".
        string skillACT = skillName.Replace(" ", string.Empty);

        currentSkillsIconInfo.PlayAnim(skillACT);
    }

    /// <summary>
    /// Replaces the hero model and picks the skills icon for the type. The old model is destroyed
    /// and the old icon is parked off-screen first.
    /// </summary>
    public void changeCurrentHeroIcnAndSkillsIcon(string type)
    {

        if (currentHero != null)
            Destroy(currentHero);
        if (currentSkillsIcon != null)
            currentSkillsIcon.transform.position = SKILLS_ICON_POSITION_DISENABLE;
        currentHero = (GameObject)Instantiate(CacheMgr.getHeroPrb(type), transform.position, transform.rotation);
        // The model is placed 30 units above the heroName label; the healer branch below puts it
        // on the label itself.
        currentHero.transform.position = new Vector3(heroName.gameObject.transform.position.x, heroName.gameObject.transform.position.y + 30, heroName.gameObject.transform.position.z);

        if (!GData.isPhone)
        {
            // On non-phone devices the model is scaled to 0.85 in x and y, with a z scale of 0.
            currentHero.transform.localScale = new Vector3(0.85f, 0.85f, 0);
        }

        if (type == HeroData.HEALER)
        {
            currentHero.transform.position = new Vector3(heroName.gameObject.transform.position.x, heroName.gameObject.transform.position.y, heroName.gameObject.transform.position.z);
            currentSkillsIcon = healerSkillsIcon;
        }
        else if (type == HeroData.MARINE)
            currentSkillsIcon = marineSkillsIcon;
        else if (type == HeroData.TRAINER)
            currentSkillsIcon = trainerSkillsIcon;
        else if (type == HeroData.PRIEST)
            currentSkillsIcon = priestSkillsIcon;
        else if (type == HeroData.WIZARD)
            currentSkillsIcon = wizardSkillsIcon;
        else if (type == HeroData.COWBOY)
            currentSkillsIcon = cowboySkillsIcon;
        else if (type == HeroData.TANK)
            currentSkillsIcon = tankSkillsIcon;
        else if (type == HeroData.DRUID)
            currentSkillsIcon = druidSkillsIcon;
        // Falls back to the healer model if the instantiated model is null.
        if (currentHero == null)
            currentHero = (GameObject)Instantiate(CacheMgr.getHeroPrb(HeroData.HEALER), transform.position, transform.rotation);
        // An unmatched type keeps the previous skills icon; the healer icon is used only if none
        // was set yet.
        if (currentSkillsIcon == null)
            currentSkillsIcon = healerSkillsIcon;

        currentSkillsIconInfo = (PackedSprite)currentSkillsIcon.GetComponent("PackedSprite");
    }

    /// <summary>
    /// Tears down more than OnDisable does. It also destroys the pooled markers, then saves heroes
    /// and learn states and unregisters the listener.
    /// </summary>
    public void OnDestroy()
    {
        clearInstantiatedObjects();
        currentHeroData = null;
        HeroMgr.clear();
        saveHeroSkills();
        skillLearnDataSave();
        MsgCenter.instance.removeListener(HeroIconArmy.EVENT_SELECTHERO, ChangeHero);
    }

    /// <summary>
    /// Destroys every pooled marker in the five arrays, empties them, and then destroys the hero
    /// model. Only Start fills these arrays.
    /// </summary>
    public void clearInstantiatedObjects()
    {
        GameObject pooledObject;
        for (int i = 0, len = this.locks.Count; i < len; i++)
        {
            pooledObject = (GameObject)this.locks[i];
            Destroy(pooledObject);
        }
        this.locks.Clear();

        for (int i = 0, len = this.progressLables.Count; i < len; i++)
        {
            pooledObject = (GameObject)this.progressLables[i];
            Destroy(pooledObject);
        }
        this.progressLables.Clear();

        for (int i = 0, len = this.highLArray.Count; i < len; i++)
        {
            pooledObject = (GameObject)this.highLArray[i];
            Destroy(pooledObject);
        }
        this.highLArray.Clear();

        for (int i = 0, len = this.learnTimeArray.Count; i < len; i++)
        {
            pooledObject = (GameObject)this.learnTimeArray[i];
            Destroy(pooledObject);
        }
        this.learnTimeArray.Clear();

        for (int i = 0, len = this.learnProgressBgArray.Count; i < len; i++)
        {
            pooledObject = (GameObject)this.learnProgressBgArray[i];
            Destroy(pooledObject);
        }
        this.learnProgressBgArray.Clear();

        if (currentHero)
            Destroy(currentHero);
    }


    /// <summary>
    /// Destroys the hero model, clears static hero state, saves, and unregisters ChangeHero. When
    /// the object is destroyed while enabled, OnDestroy saves a second time.
    /// </summary>
    public void OnDisable()
    {
        if (currentHero)
            Destroy(currentHero);

        currentHeroData = null;
        HeroMgr.clear();
        saveHeroSkills();
        skillLearnDataSave();
        MsgCenter.instance.removeListener(HeroIconArmy.EVENT_SELECTHERO, ChangeHero);

    }

    public void Update()
    {

    }

}
