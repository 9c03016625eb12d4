/*
 * Runs a hero equipment screen: choosing one of eight hero types through a message shows that
 * hero's model, paging walks an equipment list six entries at a time, and button handlers open the
 * sell, upgrade and credit panels. OnEnable subscribes heroP to the hero-selection message.
 * OnDisable unsubscribes it and destroys every spawned model, so models are created lazily in
 * heroP and last only while the component is enabled. The current selection sits in the public
 * static fields hero, heroData, slHero and changeHero, and Update redraws the stats, page label,
 * arrows and empty-slot icons from this state every frame. Panels and models are shown and hidden
 * by moving them to fixed on-screen or far-away positions, not by deactivating them.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Unity component for the equipment screen; its public fields are wired in the inspector, and its
/// public methods are entry points for buttons and for the message centre.
/// </summary>
[Serializable]
public class ButtonEven : MonoBehaviour
{
    /// <summary>
    /// Zero-based index of the equipment page on show; each page covers six entries of
    /// EquipFactory.list, and the label shows page + 1.
    /// </summary>
    public int page;

    /// <summary>
    /// Selection marker object; the code hides it by moving it to (1000, 1000, 1000) whenever the
    /// page or the hero changes.
    /// </summary>
    public GameObject slObj;

    /// <summary>
    /// Label that holds the "current/total" page text, e.g. "2/3".
    /// </summary>
    public SpriteText pageText;

    /// <summary>
    /// One model slot per hero type, indexed WIZARD 0, MARINE 1, TRAINER 2, PRIEST 3, HEALER 4,
    /// COWBOY 5, TANK 6, DRUID 7 by heroP; a slot stays null until that type is first selected.
    /// </summary>
    public GameObject[] heroBody = new GameObject[8];

    /// <summary>
    /// Icon objects in the same index order as heroBody; heroP reads each icon's HeroIconArmy to
    /// get the matching heroData.
    /// </summary>
    public GameObject[] heroIcon;

    /// <summary>
    /// Its isSelectMode flag is toggled by SLplayer, and while it is true heroP ignores selection
    /// messages.
    /// </summary>
    public HeroListPanel heroListPanel;

    [NonSerialized]
    public static HeroData heroData;

    [NonSerialized]
    public static Hero hero;

    public SpriteText attNum;

    public SpriteText defNum;

    /// <summary>
    /// Two-state toggle (0 or 1) flipped by SLplayer; 1 means the hero-list panel is up and the
    /// player and item panels are moved away.
    /// </summary>
    public int changePlanel;

    public GameObject Armory_PlayerPlanel;

    public GameObject Armory_ItemPlanel;

    public GameObject Armory_SLHeroesPlanel;

    [NonSerialized]
    public static string slHero;

    [NonSerialized]
    public static int changeHero;

    /// <summary>
    /// Placeholder icons for empty equipment slots, indexed 0 armosr, 1 trinkets1, 2 trinkets2, 3
    /// weapon as Update checks them.
    /// </summary>
    public GameObject[] weaponicon;

    public GameObject creditsPlanel;

    public GameObject creditsFront;

    public ItemList itemList;

    /// <summary>
    /// Total page count, the ceiling of EquipFactory.list.Count / 6, recomputed by the paging
    /// methods and in parts of Update.
    /// </summary>
    private int length;

    /// <summary>
    /// Cached Hero components in the same index order as heroBody; a non-null entry tells heroP
    /// that the model already exists. Start replaces the array with eight empty slots.
    /// </summary>
    public Hero[] allHero;

    /// <summary>
    /// World position of the last hero shown; each hero type in heroP sets its own value before
    /// placing the model.
    /// </summary>
    public Vector3 HeroV3;

    /// <summary>
    /// arrows[0] is the previous-page arrow and arrows[1] the next-page arrow, as Update enables
    /// them.
    /// </summary>
    public GameObject[] arrows;

    /// <summary>
    /// Its child renderers are switched off after a sale.
    /// </summary>
    public GameObject slFrame;

    public GameObject otherPlanel;

    public GameObject sell;

    public GameObject up;

    public GameObject upOver;

    /// <summary>
    /// Overlay panels hidden together by HideOtherPlanel and Sell; upgradeFailed treats index 1
    /// differently and keeps it on screen.
    /// </summary>
    public GameObject[] hidePlanel;

    /// <summary>
    /// Parameterless callback type that HandlerCallable wraps for Alert.show.
    /// </summary>
    private delegate void Handler();

    /// <summary>
    /// Adapts an Action&lt;Message&gt; to the Boo ICallable interface that MsgCenter listeners use.
    /// It overrides equality so that a new wrapper built in OnDisable counts as equal to the one
    /// added in OnEnable.
    /// </summary>
    private sealed class MessageCallable : ICallable
    {
        private readonly Action<Message> handler;

        public MessageCallable(Action<Message> handler)
        {
            this.handler = handler;
        }

        /// <summary>
        /// The first argument is cast straight to Message, so a dispatch with no argument or one of
        /// another type throws here. The return value is always null.
        /// </summary>
        public object Call(object[] args)
        {
            handler((Message)args[0]);
            return null;
        }

        /// <summary>
        /// Two wrappers are equal when their delegates are equal; delegates built from the same
        /// instance method on the same object compare equal. This lets removeListener match a
        /// freshly built wrapper.
        /// </summary>
        public override bool Equals(object obj)
        {
            MessageCallable other = obj as MessageCallable;
            return other != null && Equals(other.handler, handler);
        }

        /// <summary>
        /// Hashes through the delegate so that equal wrappers hash alike, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            return handler.GetHashCode();
        }
    }

    /// <summary>
    /// Wraps a parameterless Handler as an ICallable for Alert.show. It has no Equals override, so
    /// two wrappers are equal only when they are the same object.
    /// </summary>
    private sealed class HandlerCallable : ICallable
    {
        private readonly Handler handler;

        public HandlerCallable(Handler handler)
        {
            this.handler = handler;
        }

        public object Call(object[] args)
        {
            handler();
            return null;
        }
    }

    public virtual void Awake()
    {
    }

    /// <summary>
    /// Subscribes heroP to hero selection in every scene but EDIT_TEAM. OnDisable removes the
    /// listener in any scene.
    /// </summary>
    public virtual void OnEnable()
    {
        if (GotoProxy.getSceneName() != GotoProxy.EDIT_TEAM)
            MsgCenter.instance.addListener(HeroIconArmy.EVENT_SELECTHERO, new MessageCallable(heroP));
    }

    /// <summary>
    /// Runs once after the first OnEnable. It sets the default selected type and gives allHero a
    /// new array of eight empty slots. Any models cached before this point are forgotten.
    /// </summary>
    public virtual void Start()
    {
        slHero = "WIZARD";
        allHero = new Hero[8];
        GetHero();
    }

    /// <summary>
    /// The loop visits each heroBody slot but does nothing with it.
    /// </summary>
    public virtual void GetHero()
    {
        for (int i = 0; i < heroBody.Length; i++)
        {
        }
    }

    /// <summary>
    /// Per-frame refresh of page state, hero stats, arrows and empty-slot icons. Each part reads
    /// only fields and static lists, so these parts can be reordered freely, except that the
    /// updatePage step must run before the arrows, which may overwrite the label.
    /// </summary>
    public virtual void Update()
    {
        // ItemList raises updatePage once to ask for a step back. It is consumed here: page and
        // length each drop by one and the flag is cleared so this runs only once. Example: on page
        // index 2 of "3/3", page becomes 1 and length 2, so the label reads "2/2".
        if (itemList.updatePage)
        {
            Debug.Log(page + "itemList.updatePage: " + itemList.updatePage);
            page--;
            length--;
            itemList.updatePage = false;
            pageText.Text = page + 1 + "/" + length;
            Debug.Log(page + "itemList.updatePage: " + itemList.updatePage);
        }
        // Stats are shown only once a hero has been selected; before that the labels keep their
        // previous text.
        if (hero != null)
        {
            // Concatenating string.Empty turns the numbers into text.
            attNum.Text = hero.displayAtk + string.Empty;
            defNum.Text = hero.realDef + string.Empty;
        }
        // Arrows and the label depend on whether the list fits on one page (six or fewer entries).
        if (EquipFactory.list.Count > 6)
        {
            // Both arrows are first turned on as a default, and the checks below then hide the
            // ones that do not apply.
            arrows[0].SetActiveRecursively(true);
            arrows[1].SetActiveRecursively(true);
            // The previous arrow is hidden only on the first page.
            if (page == 0)
            {
                arrows[0].SetActiveRecursively(false);
            }
            else
            {
                arrows[0].SetActiveRecursively(true);
            }
            // Hides the next arrow when the following page would begin beyond the list. Example:
            // with 13 entries, page 1 gives 6 + 1 + 6 = 13, which is not over 13, so the arrow
            // stays; page 2 gives 19 > 13, so it is hidden. On that last page length is not
            // recomputed, so the label keeps its earlier text.
            if (page * 6 + 1 + 6 > EquipFactory.list.Count)
            {
                arrows[1].SetActiveRecursively(false);
            }
            else
            {
                // Rounds the page count up: 13 entries give 13 / 6 = 2, and the remainder 1 raises
                // it to 3, so page 1 shows "2/3".
                length = EquipFactory.list.Count / 6;
                if (EquipFactory.list.Count % 6 != 0)
                {
                    length++;
                }
                pageText.Text = page + 1 + "/" + length;
                arrows[1].SetActiveRecursively(true);
            }
        }
        else
        {
            // With six or fewer entries the total is fixed at 1 and both arrows are hidden, but
            // the current page is still shown as page + 1.
            pageText.Text = page + 1 + "/" + 1;
            arrows[0].SetActiveRecursively(false);
            arrows[1].SetActiveRecursively(false);
        }
        // For each of the eight type strings the same four checks run, all against herobody[0].
        // Any other value of slHero leaves the icons as they were. A slot with at least one child
        // holds an item, so its placeholder icon is hidden; an empty slot shows it.
        if (slHero == "WIZARD")
        {
            // Armour slot maps to weaponicon[0], trinkets1 to [1], trinkets2 to [2] and weapon to
            // [3].
            if (itemList.herobody[0].armosr.transform.childCount > 0)
            {
                weaponicon[0].transform.renderer.enabled = false;
            }
            else
            {
                weaponicon[0].transform.renderer.enabled = true;
            }
            if (itemList.herobody[0].trinkets1.transform.childCount > 0)
            {
                weaponicon[1].transform.renderer.enabled = false;
            }
            else
            {
                weaponicon[1].transform.renderer.enabled = true;
            }
            if (itemList.herobody[0].trinkets2.transform.childCount > 0)
            {
                weaponicon[2].transform.renderer.enabled = false;
            }
            else
            {
                weaponicon[2].transform.renderer.enabled = true;
            }
            if (itemList.herobody[0].weapon.transform.childCount > 0)
            {
                weaponicon[3].transform.renderer.enabled = false;
            }
            else
            {
                weaponicon[3].transform.renderer.enabled = true;
            }
        }
        else
        {
            // Same four slot checks as the WIZARD branch, for COWBOY.
            if (slHero == "COWBOY")
            {
                if (itemList.herobody[0].armosr.transform.childCount > 0)
                {
                    weaponicon[0].transform.renderer.enabled = false;
                }
                else
                {
                    weaponicon[0].transform.renderer.enabled = true;
                }
                if (itemList.herobody[0].trinkets1.transform.childCount > 0)
                {
                    weaponicon[1].transform.renderer.enabled = false;
                }
                else
                {
                    weaponicon[1].transform.renderer.enabled = true;
                }
                if (itemList.herobody[0].trinkets2.transform.childCount > 0)
                {
                    weaponicon[2].transform.renderer.enabled = false;
                }
                else
                {
                    weaponicon[2].transform.renderer.enabled = true;
                }
                if (itemList.herobody[0].weapon.transform.childCount > 0)
                {
                    weaponicon[3].transform.renderer.enabled = false;
                }
                else
                {
                    weaponicon[3].transform.renderer.enabled = true;
                }
            }
            else
            {
                // Same four slot checks, for HEALER.
                if (slHero == "HEALER")
                {
                    if (itemList.herobody[0].armosr.transform.childCount > 0)
                    {
                        weaponicon[0].transform.renderer.enabled = false;
                    }
                    else
                    {
                        weaponicon[0].transform.renderer.enabled = true;
                    }
                    if (itemList.herobody[0].trinkets1.transform.childCount > 0)
                    {
                        weaponicon[1].transform.renderer.enabled = false;
                    }
                    else
                    {
                        weaponicon[1].transform.renderer.enabled = true;
                    }
                    if (itemList.herobody[0].trinkets2.transform.childCount > 0)
                    {
                        weaponicon[2].transform.renderer.enabled = false;
                    }
                    else
                    {
                        weaponicon[2].transform.renderer.enabled = true;
                    }
                    if (itemList.herobody[0].weapon.transform.childCount > 0)
                    {
                        weaponicon[3].transform.renderer.enabled = false;
                    }
                    else
                    {
                        weaponicon[3].transform.renderer.enabled = true;
                    }
                }
                else
                {
                    // Same four slot checks, for MARINE.
                    if (slHero == "MARINE")
                    {
                        if (itemList.herobody[0].armosr.transform.childCount > 0)
                        {
                            weaponicon[0].transform.renderer.enabled = false;
                        }
                        else
                        {
                            weaponicon[0].transform.renderer.enabled = true;
                        }
                        if (itemList.herobody[0].trinkets1.transform.childCount > 0)
                        {
                            weaponicon[1].transform.renderer.enabled = false;
                        }
                        else
                        {
                            weaponicon[1].transform.renderer.enabled = true;
                        }
                        if (itemList.herobody[0].trinkets2.transform.childCount > 0)
                        {
                            weaponicon[2].transform.renderer.enabled = false;
                        }
                        else
                        {
                            weaponicon[2].transform.renderer.enabled = true;
                        }
                        if (itemList.herobody[0].weapon.transform.childCount > 0)
                        {
                            weaponicon[3].transform.renderer.enabled = false;
                        }
                        else
                        {
                            weaponicon[3].transform.renderer.enabled = true;
                        }
                    }
                    else
                    {
                        // Same four slot checks, for TANK.
                        if (slHero == "TANK")
                        {
                            if (itemList.herobody[0].armosr.transform.childCount > 0)
                            {
                                weaponicon[0].transform.renderer.enabled = false;
                            }
                            else
                            {
                                weaponicon[0].transform.renderer.enabled = true;
                            }
                            if (itemList.herobody[0].trinkets1.transform.childCount > 0)
                            {
                                weaponicon[1].transform.renderer.enabled = false;
                            }
                            else
                            {
                                weaponicon[1].transform.renderer.enabled = true;
                            }
                            if (itemList.herobody[0].trinkets2.transform.childCount > 0)
                            {
                                weaponicon[2].transform.renderer.enabled = false;
                            }
                            else
                            {
                                weaponicon[2].transform.renderer.enabled = true;
                            }
                            if (itemList.herobody[0].weapon.transform.childCount > 0)
                            {
                                weaponicon[3].transform.renderer.enabled = false;
                            }
                            else
                            {
                                weaponicon[3].transform.renderer.enabled = true;
                            }
                        }
                        else
                        {
                            // Same four slot checks, for TRAINER.
                            if (slHero == "TRAINER")
                            {
                                if (itemList.herobody[0].armosr.transform.childCount > 0)
                                {
                                    weaponicon[0].transform.renderer.enabled = false;
                                }
                                else
                                {
                                    weaponicon[0].transform.renderer.enabled = true;
                                }
                                if (itemList.herobody[0].trinkets1.transform.childCount > 0)
                                {
                                    weaponicon[1].transform.renderer.enabled = false;
                                }
                                else
                                {
                                    weaponicon[1].transform.renderer.enabled = true;
                                }
                                if (itemList.herobody[0].trinkets2.transform.childCount > 0)
                                {
                                    weaponicon[2].transform.renderer.enabled = false;
                                }
                                else
                                {
                                    weaponicon[2].transform.renderer.enabled = true;
                                }
                                if (itemList.herobody[0].weapon.transform.childCount > 0)
                                {
                                    weaponicon[3].transform.renderer.enabled = false;
                                }
                                else
                                {
                                    weaponicon[3].transform.renderer.enabled = true;
                                }
                            }
                            else
                            {
                                // Same four slot checks, for PRIEST.
                                if (slHero == "PRIEST")
                                {
                                    if (itemList.herobody[0].armosr.transform.childCount > 0)
                                    {
                                        weaponicon[0].transform.renderer.enabled = false;
                                    }
                                    else
                                    {
                                        weaponicon[0].transform.renderer.enabled = true;
                                    }
                                    if (itemList.herobody[0].trinkets1.transform.childCount > 0)
                                    {
                                        weaponicon[1].transform.renderer.enabled = false;
                                    }
                                    else
                                    {
                                        weaponicon[1].transform.renderer.enabled = true;
                                    }
                                    if (itemList.herobody[0].trinkets2.transform.childCount > 0)
                                    {
                                        weaponicon[2].transform.renderer.enabled = false;
                                    }
                                    else
                                    {
                                        weaponicon[2].transform.renderer.enabled = true;
                                    }
                                    if (itemList.herobody[0].weapon.transform.childCount > 0)
                                    {
                                        weaponicon[3].transform.renderer.enabled = false;
                                    }
                                    else
                                    {
                                        weaponicon[3].transform.renderer.enabled = true;
                                    }
                                }
                                else
                                {
                                    // Same four slot checks, for DRUID, the last type tested.
                                    if (slHero == "DRUID")
                                    {
                                        if (itemList.herobody[0].armosr.transform.childCount > 0)
                                        {
                                            weaponicon[0].transform.renderer.enabled = false;
                                        }
                                        else
                                        {
                                            weaponicon[0].transform.renderer.enabled = true;
                                        }
                                        if (itemList.herobody[0].trinkets1.transform.childCount > 0)
                                        {
                                            weaponicon[1].transform.renderer.enabled = false;
                                        }
                                        else
                                        {
                                            weaponicon[1].transform.renderer.enabled = true;
                                        }
                                        if (itemList.herobody[0].trinkets2.transform.childCount > 0)
                                        {
                                            weaponicon[2].transform.renderer.enabled = false;
                                        }
                                        else
                                        {
                                            weaponicon[2].transform.renderer.enabled = true;
                                        }
                                        if (itemList.herobody[0].weapon.transform.childCount > 0)
                                        {
                                            weaponicon[3].transform.renderer.enabled = false;
                                        }
                                        else
                                        {
                                            weaponicon[3].transform.renderer.enabled = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hands the selected hero, its icon and its HeroData to the ArmoryFrame on each of the four
    /// equipment slots of herobody[0]. Each slot must carry an ArmoryFrame component, and hero.data
    /// must be a HeroData, or the casts and field writes fail.
    /// </summary>
    public virtual void setArmoryFrame(Hero hero, GameObject heroI)
    {
        ArmoryFrame aff = null;
        // GetComponent with a string name returns Component, so the result is cast to ArmoryFrame;
        // a missing component gives null and the next line throws.
        aff = (ArmoryFrame)itemList.herobody[0].weapon.gameObject.GetComponent("ArmoryFrame");
        aff.hero = hero;
        aff.heroI = heroI;
        aff.heroData = (HeroData)hero.data;
        aff = (ArmoryFrame)itemList.herobody[0].armosr.gameObject.GetComponent("ArmoryFrame");
        aff.hero = hero;
        aff.heroI = heroI;
        aff.heroData = (HeroData)hero.data;
        aff = (ArmoryFrame)itemList.herobody[0].trinkets1.gameObject.GetComponent("ArmoryFrame");
        aff.hero = hero;
        aff.heroI = heroI;
        aff.heroData = (HeroData)hero.data;
        aff = (ArmoryFrame)itemList.herobody[0].trinkets2.gameObject.GetComponent("ArmoryFrame");
        aff.hero = hero;
        aff.heroI = heroI;
        aff.heroData = (HeroData)hero.data;
    }

    /// <summary>
    /// Handles a hero-selection message whose data is a type string. It finds that type's saved
    /// data, parks all models far away, creates the chosen model on first use and brings it to its
    /// position, then publishes it through the static fields.
    /// </summary>
    public virtual void heroP(Message msg)
    {
        // While the hero list is in select mode (set by SLplayer), selections are ignored and
        // nothing changes.
        if (heroListPanel.isSelectMode == true)
            return;
        // slHero is updated even when the string matches none of the eight types. In that case no
        // model is shown afterwards.
        slHero = (string)RuntimeServices.Coerce(msg.data, typeof(string));
        HeroData selectedHeroData = null;
        // Walks the first eight entries of UserInfo.heroDataList to find the one whose type equals
        // the message data. If none matches, selectedHeroData is left as the last entry visited,
        // index 7. The list needs at least as many entries as heroBody has slots.
        for (int i = 0; i < heroBody.Length; i++)
        {
            selectedHeroData = ((HeroData)UserInfo.heroDataList[i]);
            if (RuntimeServices.EqualityOperator(selectedHeroData.type, msg.data))
            {
                break;
            }
        }
        // Moves every existing model out of view first, so only the chosen one is back on screen
        // at the end. Null slots, i.e. types not yet created, are skipped.
        for (int j = 0; j < heroBody.Length; j++)
        {
            if (heroBody[j] != null)
                heroBody[j].transform.position = new Vector3(1000, 1000, 1000f);
        }
        GameObject heroObject = null;
        GameObject heroPrefab = null;
        // Scale and vector locals for the branches below; each branch uses only its own pair.
        float wizardScale = 0f;
        Vector3 wizardLocalScale = default(Vector3);
        float marineScale = 0f;
        Vector3 marineLocalScale = default(Vector3);
        float trainerScale = 0f;
        Vector3 trainerLocalScale = default(Vector3);
        float priestScale = 0f;
        Vector3 priestLocalScale = default(Vector3);
        float healerScale = 0f;
        Vector3 healerLocalScale = default(Vector3);
        float cowboyScale = 0f;
        Vector3 cowboyLocalScale = default(Vector3);
        float tankScale = 0f;
        Vector3 tankLocalScale = default(Vector3);
        float druidScale = 0f;
        Vector3 druidLocalScale = default(Vector3);
        // Every branch follows the same pattern with its own index, position and scale. It reads
        // heroData from the icon, creates the model if its slot is empty, points the armoury
        // frames at it, places it at HeroV3, sets the static hero, hides the marker and sets
        // changeHero.
        if (RuntimeServices.EqualityOperator(msg.data, "WIZARD"))
        {
            // heroIcon[0] must carry a HeroIconArmy component, or this line throws.
            heroData = ((HeroIconArmy)heroIcon[0].GetComponent(typeof(HeroIconArmy))).heroData;
            HeroV3 = new Vector3(-155, -220, -55);
            // A model is created only the first time; later selections reuse the cached one until
            // destroyAllHeroObjs clears the slots.
            if (allHero[0] == null)
            {
                // Instantiates the cached prefab for this type at HeroV3 with this component's
                // rotation.
                heroPrefab = CacheMgr.getHeroPrb("WIZARD");
                heroObject = ((GameObject)UnityEngine.Object.Instantiate(heroPrefab, HeroV3, this.transform.rotation));
                // Only x and y are scaled, each set to 1.5 in its own read-modify-write of
                // localScale, because transform.localScale returns a copy. z keeps the prefab's
                // value.
                wizardScale = 1.5f;
                wizardLocalScale = heroObject.transform.localScale;
                wizardLocalScale.x = wizardScale;
                heroObject.transform.localScale = wizardLocalScale;
                wizardScale = 1.5f;
                wizardLocalScale = heroObject.transform.localScale;
                wizardLocalScale.y = wizardScale;
                heroObject.transform.localScale = wizardLocalScale;
                // The prefab must carry a Hero component, and that component must have an hpBar,
                // for the next two lines to work. The health bar is hidden for this display.
                allHero[0] = (Hero)heroObject.GetComponent("Hero");
                allHero[0].hpBar.gameObject.SetActiveRecursively(false);
                // Fills the new hero from the HeroData found by the search loop.
                allHero[0].initData(selectedHeroData);
                heroBody[0] = heroObject;
            }
            // The armoury frames get the icon that matches this type.
            setArmoryFrame(allHero[0], heroIcon[0]);
            // Brings the model back from the position where the loop parked it; this runs for
            // cached models too.
            heroBody[0].transform.position = HeroV3;
            // Update reads this to show attack and defence.
            hero = (Hero)heroBody[0].GetComponent("Hero");
            slObj.transform.position = new Vector3(1000, 1000, 1000f);
            // Set after each recognised selection; branches for unknown types never reach it.
            changeHero = 1;
        }
        else
        {
            // MARINE uses slot 1 and scales x and y to 1.2. Unlike the other branches, it sets
            // HeroV3 before reading heroData, which does not change the result.
            if (RuntimeServices.EqualityOperator(msg.data, "MARINE"))
            {
                HeroV3 = new Vector3(-138, -223.7412f, -55);
                heroData = ((HeroIconArmy)heroIcon[1].GetComponent(typeof(HeroIconArmy))).heroData;
                if (allHero[1] == null)
                {
                    heroPrefab = CacheMgr.getHeroPrb("MARINE");
                    heroObject = (((GameObject)UnityEngine.Object.Instantiate(heroPrefab, HeroV3, this.transform.rotation)));
                    marineScale = 1.2f;
                    marineLocalScale = heroObject.transform.localScale;
                    marineLocalScale.x = marineScale;
                    heroObject.transform.localScale = marineLocalScale;
                    marineScale = 1.2f;
                    marineLocalScale = heroObject.transform.localScale;
                    marineLocalScale.y = marineScale;
                    heroObject.transform.localScale = marineLocalScale;
                    allHero[1] = (Hero)heroObject.GetComponent("Hero");
                    allHero[1].hpBar.gameObject.SetActiveRecursively(false);
                    allHero[1].initData(selectedHeroData);
                    heroBody[1] = heroObject;
                }
                setArmoryFrame(allHero[1], heroIcon[1]);
                heroBody[1].transform.position = HeroV3;
                hero = (Hero)heroBody[1].GetComponent("Hero");
                slObj.transform.position = new Vector3(1000, 1000, 1000f);
                changeHero = 1;
            }
            else
            {
                // TRAINER uses slot 2 with scale 1.5.
                if (RuntimeServices.EqualityOperator(msg.data, "TRAINER"))
                {
                    heroData = ((HeroIconArmy)heroIcon[2].GetComponent(typeof(HeroIconArmy))).heroData;
                    HeroV3 = new Vector3(-134.4399f, -223.7412f, -55);
                    if (allHero[2] == null)
                    {
                        heroPrefab = CacheMgr.getHeroPrb("TRAINER");
                        heroObject = (((GameObject)UnityEngine.Object.Instantiate(heroPrefab, HeroV3, this.transform.rotation)));
                        trainerScale = 1.5f;
                        trainerLocalScale = heroObject.transform.localScale;
                        trainerLocalScale.x = trainerScale;
                        heroObject.transform.localScale = trainerLocalScale;
                        trainerScale = 1.5f;
                        trainerLocalScale = heroObject.transform.localScale;
                        trainerLocalScale.y = trainerScale;
                        heroObject.transform.localScale = trainerLocalScale;
                        allHero[2] = (Hero)heroObject.GetComponent("Hero");
                        allHero[2].hpBar.gameObject.SetActiveRecursively(false);
                        allHero[2].initData(selectedHeroData);
                        heroBody[2] = heroObject;
                    }
                    setArmoryFrame(allHero[2], heroIcon[2]);
                    heroBody[2].transform.position = HeroV3;
                    hero = (Hero)heroBody[2].GetComponent("Hero");
                    slObj.transform.position = new Vector3(1000, 1000, 1000f);
                    changeHero = 1;
                }
                else
                {
                    // PRIEST uses slot 3 with scale 1.8, the largest of the eight.
                    if (RuntimeServices.EqualityOperator(msg.data, "PRIEST"))
                    {
                        heroData = ((HeroIconArmy)heroIcon[3].GetComponent(typeof(HeroIconArmy))).heroData;
                        HeroV3 = new Vector3(-155, -223.7412f, -55);
                        if (allHero[3] == null)
                        {
                            heroPrefab = CacheMgr.getHeroPrb("PRIEST");
                            heroObject = (((GameObject)UnityEngine.Object.Instantiate(heroPrefab, HeroV3, this.transform.rotation)));
                            priestScale = 1.8f;
                            priestLocalScale = heroObject.transform.localScale;
                            priestLocalScale.x = priestScale;
                            heroObject.transform.localScale = priestLocalScale;
                            priestScale = 1.8f;
                            priestLocalScale = heroObject.transform.localScale;
                            priestLocalScale.y = priestScale;
                            heroObject.transform.localScale = priestLocalScale;
                            allHero[3] = (Hero)heroObject.GetComponent("Hero");
                            allHero[3].hpBar.gameObject.SetActiveRecursively(false);
                            allHero[3].initData(selectedHeroData);
                            heroBody[3] = heroObject;
                        }
                        setArmoryFrame(allHero[3], heroIcon[3]);
                        heroBody[3].transform.position = HeroV3;
                        hero = (Hero)heroBody[3].GetComponent("Hero");
                        slObj.transform.position = new Vector3(1000, 1000, 1000f);
                        changeHero = 1;
                    }
                    else
                    {
                        // HEALER uses slot 4 with scale 1.2.
                        if (RuntimeServices.EqualityOperator(msg.data, "HEALER"))
                        {
                            heroData = ((HeroIconArmy)heroIcon[4].GetComponent(typeof(HeroIconArmy))).heroData;
                            HeroV3 = new Vector3(-160, -223.7412f, -55);
                            if (allHero[4] == null)
                            {
                                heroPrefab = CacheMgr.getHeroPrb("HEALER");
                                heroObject = (((GameObject)UnityEngine.Object.Instantiate(heroPrefab, HeroV3, this.transform.rotation)));
                                healerScale = 1.2f;
                                healerLocalScale = heroObject.transform.localScale;
                                healerLocalScale.x = healerScale;
                                heroObject.transform.localScale = healerLocalScale;
                                healerScale = 1.2f;
                                healerLocalScale = heroObject.transform.localScale;
                                healerLocalScale.y = healerScale;
                                heroObject.transform.localScale = healerLocalScale;
                                allHero[4] = (Hero)heroObject.GetComponent("Hero");
                                allHero[4].hpBar.gameObject.SetActiveRecursively(false);
                                allHero[4].initData(selectedHeroData);
                                heroBody[4] = heroObject;
                            }
                            setArmoryFrame(allHero[4], heroIcon[4]);
                            heroBody[4].transform.position = HeroV3;
                            hero = (Hero)heroBody[4].GetComponent("Hero");
                            slObj.transform.position = new Vector3(1000, 1000, 1000f);
                            changeHero = 1;
                        }
                        else
                        {
                            // COWBOY uses slot 5 with scale 1.5.
                            if (RuntimeServices.EqualityOperator(msg.data, "COWBOY"))
                            {
                                heroData = ((HeroIconArmy)heroIcon[5].GetComponent(typeof(HeroIconArmy))).heroData;
                                HeroV3 = new Vector3(-163.5402f, -223.7412f, -55);
                                if (allHero[5] == null)
                                {
                                    heroPrefab = CacheMgr.getHeroPrb("COWBOY");
                                    heroObject = (((GameObject)UnityEngine.Object.Instantiate(heroPrefab, HeroV3, this.transform.rotation)));
                                    cowboyScale = 1.5f;
                                    cowboyLocalScale = heroObject.transform.localScale;
                                    cowboyLocalScale.x = cowboyScale;
                                    heroObject.transform.localScale = cowboyLocalScale;
                                    cowboyScale = 1.5f;
                                    cowboyLocalScale = heroObject.transform.localScale;
                                    cowboyLocalScale.y = cowboyScale;
                                    heroObject.transform.localScale = cowboyLocalScale;
                                    allHero[5] = (Hero)heroObject.GetComponent("Hero");
                                    allHero[5].hpBar.gameObject.SetActiveRecursively(false);
                                    allHero[5].initData(selectedHeroData);
                                    heroBody[5] = heroObject;
                                }
                                setArmoryFrame(allHero[5], heroIcon[5]);
                                heroBody[5].transform.position = HeroV3;
                                hero = (Hero)heroBody[5].GetComponent("Hero");
                                slObj.transform.position = new Vector3(1000, 1000, 1000f);
                                changeHero = 1;
                            }
                            else
                            {
                                // TANK uses slot 6 with scale 1.5 and shares the PRIEST position.
                                if (RuntimeServices.EqualityOperator(msg.data, "TANK"))
                                {
                                    heroData = ((HeroIconArmy)heroIcon[6].GetComponent(typeof(HeroIconArmy))).heroData;
                                    HeroV3 = new Vector3(-155, -223.7412f, -55);
                                    if (allHero[6] == null)
                                    {
                                        heroPrefab = CacheMgr.getHeroPrb("TANK");
                                        heroObject = (((GameObject)UnityEngine.Object.Instantiate(heroPrefab, HeroV3, this.transform.rotation)));
                                        tankScale = 1.5f;
                                        tankLocalScale = heroObject.transform.localScale;
                                        tankLocalScale.x = tankScale;
                                        heroObject.transform.localScale = tankLocalScale;
                                        tankScale = 1.5f;
                                        tankLocalScale = heroObject.transform.localScale;
                                        tankLocalScale.y = tankScale;
                                        heroObject.transform.localScale = tankLocalScale;
                                        allHero[6] = (Hero)heroObject.GetComponent("Hero");
                                        allHero[6].hpBar.gameObject.SetActiveRecursively(false);
                                        allHero[6].initData(selectedHeroData);
                                        heroBody[6] = heroObject;
                                    }
                                    setArmoryFrame(allHero[6], heroIcon[6]);
                                    heroBody[6].transform.position = HeroV3;
                                    hero = (Hero)heroBody[6].GetComponent("Hero");
                                    slObj.transform.position = new Vector3(1000, 1000, 1000f);
                                    changeHero = 1;
                                }
                                else
                                {
                                    // DRUID uses slot 7, the last branch. A type string beyond the
                                    // eight falls through all branches and changes nothing more.
                                    if (RuntimeServices.EqualityOperator(msg.data, "DRUID"))
                                    {
                                        heroData = ((HeroIconArmy)heroIcon[7].GetComponent(typeof(HeroIconArmy))).heroData;
                                        HeroV3 = new Vector3(-164.58f, -223.7412f, -55);
                                        if (allHero[7] == null)
                                        {
                                            heroPrefab = CacheMgr.getHeroPrb("DRUID");
                                            heroObject = (((GameObject)UnityEngine.Object.Instantiate(heroPrefab, HeroV3, this.transform.rotation)));
                                            druidScale = 1.5f;
                                            druidLocalScale = heroObject.transform.localScale;
                                            druidLocalScale.x = druidScale;
                                            heroObject.transform.localScale = druidLocalScale;
                                            druidScale = 1.5f;
                                            druidLocalScale = heroObject.transform.localScale;
                                            druidLocalScale.y = druidScale;
                                            heroObject.transform.localScale = druidLocalScale;
                                            allHero[7] = (Hero)heroObject.GetComponent("Hero");
                                            allHero[7].hpBar.gameObject.SetActiveRecursively(false);
                                            allHero[7].initData(selectedHeroData);
                                            heroBody[7] = heroObject;
                                        }
                                        setArmoryFrame(allHero[7], heroIcon[7]);
                                        heroBody[7].transform.position = HeroV3;
                                        hero = (Hero)heroBody[7].GetComponent("Hero");
                                        slObj.transform.position = new Vector3(1000, 1000, 1000f);
                                        changeHero = 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// HeroMgr is also cleared in OnDisable, so in a normal teardown it is cleared twice.
    /// </summary>
    public virtual void OnDestroy()
    {
        HeroMgr.clear();
    }

    /// <summary>
    /// Switches between the hero-list panel and the player and item panels. It also flips the
    /// select mode that makes heroP ignore selections while the list is up.
    /// </summary>
    public virtual void SLplayer()
    {
        slObj.transform.position = new Vector3(1000, 1000, 1000f);
        // Any value other than 0 counts as "list up" and is flipped back to 0.
        if (changePlanel == 0)
        {
            changePlanel = 1;
            heroListPanel.isSelectMode = true;
        }
        else
        {
            changePlanel = 0;
            heroListPanel.isSelectMode = false;
        }
        // Panels are hidden by setting y to -1000, and only their y is changed. The list panel
        // comes in at y -43.52167, and the player and item panels return to y -96.95119.
        if (changePlanel == 1)
        {
            int y1 = -1000;
            Vector3 pos1 = Armory_PlayerPlanel.transform.position;
            pos1.y = y1;
            Armory_PlayerPlanel.transform.position = pos1;
            int y2 = -1000;
            Vector3 pos2 = Armory_ItemPlanel.transform.position;
            pos2.y = y2;
            Armory_ItemPlanel.transform.position = pos2;
            float y3 = -43.52167f;
            Vector3 pos3 = Armory_SLHeroesPlanel.transform.position;
            pos3.y = y3;
            Armory_SLHeroesPlanel.transform.position = pos3;
        }
        else
        {
            float y4 = -96.95119f;
            Vector3 pos4 = Armory_PlayerPlanel.transform.position;
            pos4.y = y4;
            Armory_PlayerPlanel.transform.position = pos4;
            float y5 = -96.95119f;
            Vector3 pos5 = Armory_ItemPlanel.transform.position;
            pos5.y = y5;
            Armory_ItemPlanel.transform.position = pos5;
            int y6 = -1000;
            Vector3 pos6 = Armory_SLHeroesPlanel.transform.position;
            pos6.y = y6;
            Armory_SLHeroesPlanel.transform.position = pos6;
        }
    }

    /// <summary>
    /// Saves heroes and the package before the managers are cleared and the scene changes, so the
    /// saves see the current state.
    /// </summary>
    public virtual void Back()
    {
        UserInfo.instance.saveAllheroes();
        UserInfo.instance.savePackage();
        EnemyMgr.clear();
        HeroMgr.clear();
        NavMenu.backNavigatingSence();
    }

    /// <summary>
    /// Steps to the next page of six entries and rebuilds its items from index page * 6.
    /// </summary>
    public virtual void NextPage()
    {
        // Paging is blocked while DragObj.upObj is set.
        if (DragObj.upObj != null)
            return;
        // length is the ceiling of count / 6. For example, 13 entries give 2 full pages plus a
        // remainder, so length is 3.
        length = EquipFactory.list.Count / 6;
        if (EquipFactory.list.Count % 6 != 0)
        {
            length++;
        }
        // page > length - 2 means the current page is already the last one. With length 3, page 1
        // advances to 2, and page 2 only logs. With an empty list, length is 0 and page 0 > -2, so
        // nothing moves.
        if (page > length - 2)
        {
            Debug.Log("page:" + page + "  length:" + length);
        }
        else
        {
            // The page number is incremented before creteEquipObj is called, so the start index is
            // that of the new page.
            page++;
            itemList.creteEquipObj(page * 6);
            pageText.Text = page + 1 + "/" + length;
            slObj.transform.position = new Vector3(1000, 1000, 1000f);
        }
    }

    /// <summary>
    /// Steps back one page and rebuilds the items and label. On page 0 it stays put but still
    /// rebuilds, which Sell and showEquipData rely on to refresh the view.
    /// </summary>
    public virtual void PreviousPage()
    {
        if (DragObj.upObj != null)
            return;
        // Keeps page from going below zero.
        if (page != 0)
        {
            page--;
        }
        // Recomputes the total the same way as NextPage, so the label matches the current list
        // size.
        length = EquipFactory.list.Count / 6;
        if (EquipFactory.list.Count % 6 != 0)
        {
            length++;
        }
        itemList.creteEquipObj(page * 6);
        pageText.Text = page + 1 + "/" + length;
        slObj.transform.position = new Vector3(1000, 1000, 1000f);
    }

    /// <summary>
    /// Positions the bag objects from index page * 6 + 1 onward and drops entries whose index is
    /// now past the equipment list.
    /// </summary>
    public virtual void showEquipData()
    {
        int k = 0;
        // ItemList.allBagObj is an UnityScript Array, hence the lowercase length; that length
        // shrinks as entries are removed, which ends the loop.
        for (int i = page * 6 + 1; i < ItemList.allBagObj.length; i++)
        {
            // Indexes at or beyond EquipFactory.list.Count no longer have equipment, so their bag
            // entries are removed.
            if (i < EquipFactory.list.Count)
            {
                GameObject obj = (GameObject)ItemList.allBagObj[i];
                // Layout slot is the index modulo 6; for example, index 7 takes slot 1 and index
                // 12 takes slot 0.
                obj.transform.localPosition = (Vector3)itemList.bagObjPostion[i % 6];
                // k counts entries visited, removed ones included. From the seventh onward,
                // entries are pushed to x = 1000, leaving only the first six in view.
                if (k > 5)
                {
                    int f3 = 1000;
                    Vector3 v3 = obj.transform.localPosition;
                    v3.x = f3;
                    obj.transform.localPosition = v3;
                }
            }
            else
            {
                // After RemoveAt the next entry moves down into index i, so i is stepped back to
                // check it again.
                ItemList.allBagObj.RemoveAt(i);
                i--;
            }
            k++;
        }
        // When the page now starts beyond the list, length is recomputed and the view steps back a
        // page.
        if (page * 6 + 1 > EquipFactory.list.Count)
        {
            length = EquipFactory.list.Count / 6;
            if (EquipFactory.list.Count % 6 != 0)
            {
                length++;
            }
            PreviousPage();
        }
    }

    /// <summary>
    /// Brings the credits panel on screen by setting its y to -30; OutCreditsPlanel hides it again
    /// at y -1000.
    /// </summary>
    public virtual void merchants_gotoGetMoney()
    {
        int y = -30;
        Vector3 pos = creditsPlanel.transform.position;
        pos.y = y;
        creditsPlanel.transform.position = pos;
    }

    public virtual void OutCreditsPlanel()
    {
        int y = -1000;
        Vector3 pos = creditsPlanel.transform.position;
        pos.y = y;
        creditsPlanel.transform.position = pos;
    }

    /// <summary>
    /// The four Buy methods differ only in the product constant passed to StoreKit.Buy. Each resets
    /// UserInfo.BackCall and spawns a creditsFront object at z -950 before starting the purchase.
    /// </summary>
    public virtual void Buy099()
    {
        UserInfo.BackCall = 0;
        UnityEngine.Object.Instantiate(creditsFront, new Vector3(0, 0, -950f), Quaternion.identity);
        StoreKit.Buy(GData.IAP_CREDITS_10);
    }

    /// <summary>
    /// Same flow as Buy099, with IAP_CREDITS_25.
    /// </summary>
    public virtual void Buy199()
    {
        UserInfo.BackCall = 0;
        UnityEngine.Object.Instantiate(creditsFront, new Vector3(0, 0, -950f), Quaternion.identity);
        StoreKit.Buy(GData.IAP_CREDITS_25);
    }

    /// <summary>
    /// Same flow as Buy099, with IAP_CREDITS_65.
    /// </summary>
    public virtual void Buy499()
    {
        UserInfo.BackCall = 0;
        UnityEngine.Object.Instantiate(creditsFront, new Vector3(0, 0, -950f), Quaternion.identity);
        StoreKit.Buy(GData.IAP_CREDITS_65);
    }

    /// <summary>
    /// Same flow as Buy099, with IAP_CREDITS_150.
    /// </summary>
    public virtual void Buy999()
    {
        UserInfo.BackCall = 0;
        UnityEngine.Object.Instantiate(creditsFront, new Vector3(0, 0, -950f), Quaternion.identity);
        StoreKit.Buy(GData.IAP_CREDITS_150);
    }

    /// <summary>
    /// Shows the sell panel at y 40 inside the overlay and moves up and upOver down to y -400.
    /// </summary>
    public virtual void ShowSell()
    {
        up.transform.localPosition = new Vector3(36, -400, -10f);
        upOver.transform.localPosition = new Vector3(36, -400, -10f);
        otherPlanel.transform.position = new Vector3(0, 0, -500f);
        sell.transform.localPosition = new Vector3(36, 40, -10f);
    }

    /// <summary>
    /// Opens the upgrade panel when the player has enough coins, otherwise offers to go buy more.
    /// </summary>
    public virtual void ShowUp()
    {
        // Saves the package before the coin check runs.
        UserInfo.instance.savePackage();
        // DragObj.dragObj_WeaponItem must be set, or this read throws. Its equipDs may be null.
        EquipData equipData = DragObj.dragObj_WeaponItem.equipDs;
        // If equipDs is null, cost stays 0 and is compared as zero.
        int cost = default(int);
        if (equipData != null)
        {
            cost = equipData.getLvUpMoney();
        }
        // Example: an upgrade costing 300 opens the panel with 300 or more coins, and with 299 the
        // alert appears instead.
        if (cost <= UserInfo.instance.getCoins())
        {
            otherPlanel.transform.position = new Vector3(0, 0, -500f);
            up.transform.localPosition = new Vector3(36, 40, -10f);
            upOver.transform.localPosition = new Vector3(36, -400, -10f);
            sell.transform.localPosition = new Vector3(36, -400, -10f);
        }
        else
        {
            // The two HandlerCallable wrappers are the alert's accept and decline callbacks:
            // gotoMerchants and cancelHandler.
            Alert.show("You need more Coins to upgrade the item. Would you like to buy more Coins?", new HandlerCallable(gotoMerchants), new HandlerCallable(cancelHandler));
        }
    }

    /// <summary>
    /// Decline callback for the ShowUp alert; it reports a decline with its fixed code.
    /// </summary>
    public virtual void cancelHandler()
    {
        TrackDMgr.instance.declinePurchase("9804");
    }

    public virtual void gotoMerchants()
    {
        GData.gotoMerchants(MerchantsManager.BUY_COINS);
    }

    /// <summary>
    /// Shows the panel for the finished upgrade, rebuilds the current page so the upgraded item is
    /// redrawn, and resets Up_Re_ButtonEven.equipNum to 10000, as HideOtherPlanel and Sell also do.
    /// </summary>
    public virtual void ShowUpOver()
    {
        otherPlanel.transform.position = new Vector3(0, 0, -500f);
        sell.transform.localPosition = new Vector3(36, -400, -10f);
        up.transform.localPosition = new Vector3(36, -400, -10f);
        upOver.transform.localPosition = new Vector3(36, 40, -10f);
        itemList.creteEquipObj(page * 6);
        Up_Re_ButtonEven.equipNum = 10000;
    }

    /// <summary>
    /// Closes all overlay panels, clears the drag selection, rebuilds the page and reports a
    /// decline with its own code.
    /// </summary>
    public virtual void HideOtherPlanel()
    {
        // The drag fields are cleared inside the loop, so with an empty hidePlanel array they keep
        // their values.
        for (int i = 0; i < hidePlanel.Length; i++)
        {
            hidePlanel[i].transform.position = new Vector3(1000, 1000, -500f);
            DragObj.clickObj = null;
            DragObj.dragObj_WeaponItem = null;
        }
        // Rebuilds from the first index of the current page so the item grid reflects any changes
        // made while a panel was open.
        itemList.creteEquipObj(page * 6);
        Up_Re_ButtonEven.equipNum = 10000;
        TrackDMgr.instance.declinePurchase("9900");
    }

    public virtual void gotoMerchant()
    {
        GData.gotoMerchants(MerchantsManager.BUY_KEY);
    }

    /// <summary>
    /// Hides every overlay but hidePlanel[1], which is brought on screen at z -200. Only clickObj
    /// is cleared, so the dragged weapon item stays selected.
    /// </summary>
    public virtual void upgradeFailed()
    {
        for (int i = 0; i < hidePlanel.Length; i++)
        {
            if (i != 1)
            {
                hidePlanel[i].transform.position = new Vector3(1000, 1000, -500f);
                DragObj.clickObj = null;
            }
            else
            {
                hidePlanel[i].transform.position = new Vector3(0, 0, -200f);
            }
        }
    }

    /// <summary>
    /// Sells the item in ItemList.upWeapon. It removes the item from the list, saves, pays out
    /// coins, destroys the dragged object, closes the overlays and refreshes the page.
    /// </summary>
    public virtual void Sell()
    {
        Weapon_Item objWeaponItem = ItemList.upWeapon;
        Debug.Log("objWeaponItem.objList_ID:---->" + objWeaponItem.objList_ID);
        // objList_ID must be a valid index into EquipFactory.list, and removing it shifts every
        // later entry down by one.
        EquipFactory.list.RemoveAt(objWeaponItem.objList_ID);
        UserInfo.instance.savePackage();
        // The package is saved before the coins are added. Payout is half the price plus 100 per
        // credit: a price of 250 and 1 credit add 125 and then 100.
        UserInfo.instance.addCoins(objWeaponItem.equipDs.price / 2);
        UserInfo.instance.addCoins(objWeaponItem.equipDs.credits * 100);
        // Destroying the object is deferred by Unity to the end of the frame; the reference is
        // cleared below.
        UnityEngine.Object.Destroy(DragObj.objWeaponObj);
        // Iterating a Transform visits its direct children, so every child's renderer is switched
        // off.
        foreach (Transform t in slFrame.transform)
        {
            t.renderer.enabled = false;
        }
        DragObj.objWeaponObj = null;
        slObj.transform.position = new Vector3(1000, 1000, 1000f);
        for (int i = 0; i < hidePlanel.Length; i++)
        {
            hidePlanel[i].transform.position = new Vector3(1000, 1000, -500f);
            DragObj.clickObj = null;
            DragObj.dragObj_WeaponItem = null;
        }
        // If the remaining count is not a multiple of six, the current page is rebuilt. Otherwise
        // PreviousPage runs. Example: 12 entries left gives 0, so the view steps back, or on page
        // 0 just rebuilds.
        if (EquipFactory.list.Count % 6 != 0)
        {
            itemList.creteEquipObj(page * 6);
        }
        else
        {
            PreviousPage();
        }
        Up_Re_ButtonEven.equipNum = 10000;
    }

    /// <summary>
    /// Undoes what OnEnable and heroP set up: clears HeroMgr, removes the listener and destroys the
    /// spawned models.
    /// </summary>
    public virtual void OnDisable()
    {
        HeroMgr.clear();
        // A new wrapper is built here; removal finds the registered one through MessageCallable's
        // equality on the delegate.
        MsgCenter.instance.removeListener(HeroIconArmy.EVENT_SELECTHERO, new MessageCallable(heroP));
        destroyAllHeroObjs();
    }

    /// <summary>
    /// Destroys every spawned hero model and empties both caches, so the next heroP creates the
    /// models again.
    /// </summary>
    public virtual void destroyAllHeroObjs()
    {
        // Runs over a fixed eight slots, so heroBody and allHero must each have at least eight
        // entries.
        for (int i = 0; i < 8; i++)
        {
            // A Unity object converts to false when null or already destroyed, so empty or dead
            // slots are skipped.
            if (heroBody[i])
            {
                UnityEngine.Object.Destroy(heroBody[i]);
                // Clearing both arrays is what makes heroP's null check create a new model next
                // time.
                heroBody[i] = null;
                allHero[i] = null;
            }
        }
    }

    public virtual void Main()
    {
    }
}
