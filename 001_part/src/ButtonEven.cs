using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ButtonEven : MonoBehaviour
{
    public int page;

    public GameObject slObj;

    public SpriteText pageText;

    public GameObject[] heroBody = new GameObject[8];

    public GameObject[] heroIcon;

    public HeroListPanel heroListPanel;

    [NonSerialized]
    public static HeroData heroData;

    [NonSerialized]
    public static Hero hero;

    public SpriteText attNum;

    public SpriteText defNum;

    public int changePlanel;

    public GameObject Armory_PlayerPlanel;

    public GameObject Armory_ItemPlanel;

    public GameObject Armory_SLHeroesPlanel;

    [NonSerialized]
    public static string slHero;

    [NonSerialized]
    public static int changeHero;

    public GameObject[] weaponicon;

    public GameObject creditsPlanel;

    public GameObject creditsFront;

    public ItemList itemList;

    private int length;

    public Hero[] allHero;

    public Vector3 HeroV3;

    public GameObject[] arrows;

    public GameObject slFrame;

    public GameObject otherPlanel;

    public GameObject sell;

    public GameObject up;

    public GameObject upOver;

    public GameObject[] hidePlanel;

    private delegate void Handler();

    private sealed class MessageCallable : ICallable
    {
        private readonly Action<Message> handler;

        public MessageCallable(Action<Message> handler)
        {
            this.handler = handler;
        }

        public object Call(object[] args)
        {
            handler((Message)args[0]);
            return null;
        }

        public override bool Equals(object obj)
        {
            MessageCallable other = obj as MessageCallable;
            return other != null && Equals(other.handler, handler);
        }

        public override int GetHashCode()
        {
            return handler.GetHashCode();
        }
    }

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

    public virtual void OnEnable()
    {
        if (GotoProxy.getSceneName() != GotoProxy.EDIT_TEAM)
            MsgCenter.instance.addListener(HeroIconArmy.EVENT_SELECTHERO, new MessageCallable(heroP));
    }

    public virtual void Start()
    {
        slHero = "WIZARD";
        allHero = new Hero[8];
        GetHero();
    }

    public virtual void GetHero()
    {
        for (int i = 0; i < heroBody.Length; i++)
        {
        }
    }

    public virtual void Update()
    {
        if (itemList.updatePage)
        {
            Debug.Log(page + "itemList.updatePage: " + itemList.updatePage);
            page--;
            length--;
            itemList.updatePage = false;
            pageText.Text = page + 1 + "/" + length;
            Debug.Log(page + "itemList.updatePage: " + itemList.updatePage);
        }
        if (hero != null)
        {
            attNum.Text = hero.displayAtk + string.Empty;
            defNum.Text = hero.realDef + string.Empty;
        }
        if (EquipFactory.list.Count > 6)
        {
            arrows[0].SetActiveRecursively(true);
            arrows[1].SetActiveRecursively(true);
            if (page == 0)
            {
                arrows[0].SetActiveRecursively(false);
            }
            else
            {
                arrows[0].SetActiveRecursively(true);
            }
            if (page * 6 + 1 + 6 > EquipFactory.list.Count)
            {
                arrows[1].SetActiveRecursively(false);
            }
            else
            {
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
            pageText.Text = page + 1 + "/" + 1;
            arrows[0].SetActiveRecursively(false);
            arrows[1].SetActiveRecursively(false);
        }
        if (slHero == "WIZARD")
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

    public virtual void setArmoryFrame(Hero hero, GameObject heroI)
    {
        ArmoryFrame aff = null;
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

    public virtual void heroP(Message msg)
    {
        bool isDrag = true;
        if (heroListPanel.isSelectMode == isDrag)
            return;
        slHero = (string)RuntimeServices.Coerce(msg.data, typeof(string));
        HeroData uuHeroData = null;
        for (int i = 0; i < heroBody.Length; i++)
        {
            uuHeroData = ((HeroData)UserInfo.heroDataList[i]);
            if (RuntimeServices.EqualityOperator(uuHeroData.type, msg.data))
            {
                break;
            }
        }
        for (int j = 0; j < heroBody.Length; j++)
        {
            if (heroBody[j] != null)
                heroBody[j].transform.position = new Vector3(1000, 1000, 1000f);
        }
        GameObject hp = null;
        GameObject ebp = null;
        float rr = 0f;
        Vector3 tbv = default(Vector3);
        float qwr = 0f;
        Vector3 rtr = default(Vector3);
        float re2 = 0f;
        Vector3 te2 = default(Vector3);
        float ew3 = 0f;
        Vector3 be3 = default(Vector3);
        float re43 = 0f;
        Vector3 re32 = default(Vector3);
        float ey62 = 0f;
        Vector3 re25 = default(Vector3);
        float re54 = 0f;
        Vector3 re62 = default(Vector3);
        float re7 = 0f;
        Vector3 re9 = default(Vector3);
        if (RuntimeServices.EqualityOperator(msg.data, "WIZARD"))
        {
            heroData = ((HeroIconArmy)heroIcon[0].GetComponent(typeof(HeroIconArmy))).heroData;
            HeroV3 = new Vector3(-155, -220, -55);
            if (allHero[0] == null)
            {
                hp = CacheMgr.getHeroPrb("WIZARD");
                ebp = ((GameObject)UnityEngine.Object.Instantiate(hp, HeroV3, this.transform.rotation));
                rr = 1.5f;
                tbv = ebp.transform.localScale;
                tbv.x = rr;
                ebp.transform.localScale = tbv;
                rr = 1.5f;
                tbv = ebp.transform.localScale;
                tbv.y = rr;
                ebp.transform.localScale = tbv;
                allHero[0] = (Hero)ebp.GetComponent("Hero");
                allHero[0].hpBar.gameObject.SetActiveRecursively(false);
                allHero[0].initData(uuHeroData);
                heroBody[0] = ebp;
            }
            setArmoryFrame(allHero[0], heroIcon[0]);
            heroBody[0].transform.position = HeroV3;
            hero = (Hero)heroBody[0].GetComponent("Hero");
            slObj.transform.position = new Vector3(1000, 1000, 1000f);
            changeHero = 1;
        }
        else
        {
            if (RuntimeServices.EqualityOperator(msg.data, "MARINE"))
            {
                HeroV3 = new Vector3(-138, -223.7412f, -55);
                heroData = ((HeroIconArmy)heroIcon[1].GetComponent(typeof(HeroIconArmy))).heroData;
                if (allHero[1] == null)
                {
                    ebp = CacheMgr.getHeroPrb("MARINE");
                    hp = (((GameObject)UnityEngine.Object.Instantiate(ebp, HeroV3, this.transform.rotation)));
                    qwr = 1.2f;
                    rtr = hp.transform.localScale;
                    rtr.x = qwr;
                    hp.transform.localScale = rtr;
                    qwr = 1.2f;
                    rtr = hp.transform.localScale;
                    rtr.y = qwr;
                    hp.transform.localScale = rtr;
                    allHero[1] = (Hero)hp.GetComponent("Hero");
                    allHero[1].hpBar.gameObject.SetActiveRecursively(false);
                    allHero[1].initData(uuHeroData);
                    heroBody[1] = hp;
                }
                setArmoryFrame(allHero[1], heroIcon[1]);
                heroBody[1].transform.position = HeroV3;
                hero = (Hero)heroBody[1].GetComponent("Hero");
                slObj.transform.position = new Vector3(1000, 1000, 1000f);
                changeHero = 1;
            }
            else
            {
                if (RuntimeServices.EqualityOperator(msg.data, "TRAINER"))
                {
                    heroData = ((HeroIconArmy)heroIcon[2].GetComponent(typeof(HeroIconArmy))).heroData;
                    HeroV3 = new Vector3(-134.4399f, -223.7412f, -55);
                    if (allHero[2] == null)
                    {
                        ebp = CacheMgr.getHeroPrb("TRAINER");
                        hp = (((GameObject)UnityEngine.Object.Instantiate(ebp, HeroV3, this.transform.rotation)));
                        re2 = 1.5f;
                        te2 = hp.transform.localScale;
                        te2.x = re2;
                        hp.transform.localScale = te2;
                        re2 = 1.5f;
                        te2 = hp.transform.localScale;
                        te2.y = re2;
                        hp.transform.localScale = te2;
                        allHero[2] = (Hero)hp.GetComponent("Hero");
                        allHero[2].hpBar.gameObject.SetActiveRecursively(false);
                        allHero[2].initData(uuHeroData);
                        heroBody[2] = hp;
                    }
                    setArmoryFrame(allHero[2], heroIcon[2]);
                    heroBody[2].transform.position = HeroV3;
                    hero = (Hero)heroBody[2].GetComponent("Hero");
                    slObj.transform.position = new Vector3(1000, 1000, 1000f);
                    changeHero = 1;
                }
                else
                {
                    if (RuntimeServices.EqualityOperator(msg.data, "PRIEST"))
                    {
                        heroData = ((HeroIconArmy)heroIcon[3].GetComponent(typeof(HeroIconArmy))).heroData;
                        HeroV3 = new Vector3(-155, -223.7412f, -55);
                        if (allHero[3] == null)
                        {
                            ebp = CacheMgr.getHeroPrb("PRIEST");
                            hp = (((GameObject)UnityEngine.Object.Instantiate(ebp, HeroV3, this.transform.rotation)));
                            ew3 = 1.8f;
                            be3 = hp.transform.localScale;
                            be3.x = ew3;
                            hp.transform.localScale = be3;
                            ew3 = 1.8f;
                            be3 = hp.transform.localScale;
                            be3.y = ew3;
                            hp.transform.localScale = be3;
                            allHero[3] = (Hero)hp.GetComponent("Hero");
                            allHero[3].hpBar.gameObject.SetActiveRecursively(false);
                            allHero[3].initData(uuHeroData);
                            heroBody[3] = hp;
                        }
                        setArmoryFrame(allHero[3], heroIcon[3]);
                        heroBody[3].transform.position = HeroV3;
                        hero = (Hero)heroBody[3].GetComponent("Hero");
                        slObj.transform.position = new Vector3(1000, 1000, 1000f);
                        changeHero = 1;
                    }
                    else
                    {
                        if (RuntimeServices.EqualityOperator(msg.data, "HEALER"))
                        {
                            heroData = ((HeroIconArmy)heroIcon[4].GetComponent(typeof(HeroIconArmy))).heroData;
                            HeroV3 = new Vector3(-160, -223.7412f, -55);
                            if (allHero[4] == null)
                            {
                                ebp = CacheMgr.getHeroPrb("HEALER");
                                hp = (((GameObject)UnityEngine.Object.Instantiate(ebp, HeroV3, this.transform.rotation)));
                                re43 = 1.2f;
                                re32 = hp.transform.localScale;
                                re32.x = re43;
                                hp.transform.localScale = re32;
                                re43 = 1.2f;
                                re32 = hp.transform.localScale;
                                re32.y = re43;
                                hp.transform.localScale = re32;
                                allHero[4] = (Hero)hp.GetComponent("Hero");
                                allHero[4].hpBar.gameObject.SetActiveRecursively(false);
                                allHero[4].initData(uuHeroData);
                                heroBody[4] = hp;
                            }
                            setArmoryFrame(allHero[4], heroIcon[4]);
                            heroBody[4].transform.position = HeroV3;
                            hero = (Hero)heroBody[4].GetComponent("Hero");
                            slObj.transform.position = new Vector3(1000, 1000, 1000f);
                            changeHero = 1;
                        }
                        else
                        {
                            if (RuntimeServices.EqualityOperator(msg.data, "COWBOY"))
                            {
                                heroData = ((HeroIconArmy)heroIcon[5].GetComponent(typeof(HeroIconArmy))).heroData;
                                HeroV3 = new Vector3(-163.5402f, -223.7412f, -55);
                                if (allHero[5] == null)
                                {
                                    ebp = CacheMgr.getHeroPrb("COWBOY");
                                    hp = (((GameObject)UnityEngine.Object.Instantiate(ebp, HeroV3, this.transform.rotation)));
                                    ey62 = 1.5f;
                                    re25 = hp.transform.localScale;
                                    re25.x = ey62;
                                    hp.transform.localScale = re25;
                                    ey62 = 1.5f;
                                    re25 = hp.transform.localScale;
                                    re25.y = ey62;
                                    hp.transform.localScale = re25;
                                    allHero[5] = (Hero)hp.GetComponent("Hero");
                                    allHero[5].hpBar.gameObject.SetActiveRecursively(false);
                                    allHero[5].initData(uuHeroData);
                                    heroBody[5] = hp;
                                }
                                setArmoryFrame(allHero[5], heroIcon[5]);
                                heroBody[5].transform.position = HeroV3;
                                hero = (Hero)heroBody[5].GetComponent("Hero");
                                slObj.transform.position = new Vector3(1000, 1000, 1000f);
                                changeHero = 1;
                            }
                            else
                            {
                                if (RuntimeServices.EqualityOperator(msg.data, "TANK"))
                                {
                                    heroData = ((HeroIconArmy)heroIcon[6].GetComponent(typeof(HeroIconArmy))).heroData;
                                    HeroV3 = new Vector3(-155, -223.7412f, -55);
                                    if (allHero[6] == null)
                                    {
                                        ebp = CacheMgr.getHeroPrb("TANK");
                                        hp = (((GameObject)UnityEngine.Object.Instantiate(ebp, HeroV3, this.transform.rotation)));
                                        re54 = 1.5f;
                                        re62 = hp.transform.localScale;
                                        re62.x = re54;
                                        hp.transform.localScale = re62;
                                        re54 = 1.5f;
                                        re62 = hp.transform.localScale;
                                        re62.y = re54;
                                        hp.transform.localScale = re62;
                                        allHero[6] = (Hero)hp.GetComponent("Hero");
                                        allHero[6].hpBar.gameObject.SetActiveRecursively(false);
                                        allHero[6].initData(uuHeroData);
                                        heroBody[6] = hp;
                                    }
                                    setArmoryFrame(allHero[6], heroIcon[6]);
                                    heroBody[6].transform.position = HeroV3;
                                    hero = (Hero)heroBody[6].GetComponent("Hero");
                                    slObj.transform.position = new Vector3(1000, 1000, 1000f);
                                    changeHero = 1;
                                }
                                else
                                {
                                    if (RuntimeServices.EqualityOperator(msg.data, "DRUID"))
                                    {
                                        heroData = ((HeroIconArmy)heroIcon[7].GetComponent(typeof(HeroIconArmy))).heroData;
                                        HeroV3 = new Vector3(-164.58f, -223.7412f, -55);
                                        if (allHero[7] == null)
                                        {
                                            ebp = CacheMgr.getHeroPrb("DRUID");
                                            hp = (((GameObject)UnityEngine.Object.Instantiate(ebp, HeroV3, this.transform.rotation)));
                                            re7 = 1.5f;
                                            re9 = hp.transform.localScale;
                                            re9.x = re7;
                                            hp.transform.localScale = re9;
                                            re7 = 1.5f;
                                            re9 = hp.transform.localScale;
                                            re9.y = re7;
                                            hp.transform.localScale = re9;
                                            allHero[7] = (Hero)hp.GetComponent("Hero");
                                            allHero[7].hpBar.gameObject.SetActiveRecursively(false);
                                            allHero[7].initData(uuHeroData);
                                            heroBody[7] = hp;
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

    public virtual void OnDestroy()
    {
        HeroMgr.clear();
    }

    public virtual void SLplayer()
    {
        slObj.transform.position = new Vector3(1000, 1000, 1000f);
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

    public virtual void Back()
    {
        UserInfo.instance.saveAllheroes();
        UserInfo.instance.savePackage();
        EnemyMgr.clear();
        HeroMgr.clear();
        NavMenu.backNavigatingSence();
    }

    public virtual void NextPage()
    {
        if (DragObj.upObj != null)
            return;
        length = EquipFactory.list.Count / 6;
        if (EquipFactory.list.Count % 6 != 0)
        {
            length++;
        }
        if (page > length - 2)
        {
            Debug.Log("page:" + page + "  length:" + length);
        }
        else
        {
            page++;
            itemList.creteEquipObj(page * 6);
            pageText.Text = page + 1 + "/" + length;
            slObj.transform.position = new Vector3(1000, 1000, 1000f);
        }
    }

    public virtual void PreviousPage()
    {
        if (DragObj.upObj != null)
            return;
        if (page != 0)
        {
            page--;
        }
        length = EquipFactory.list.Count / 6;
        if (EquipFactory.list.Count % 6 != 0)
        {
            length++;
        }
        itemList.creteEquipObj(page * 6);
        pageText.Text = page + 1 + "/" + length;
        slObj.transform.position = new Vector3(1000, 1000, 1000f);
    }

    public virtual void showEquipData()
    {
        int k = 0;
        for (int i = page * 6 + 1; i < ItemList.allBagObj.length; i++)
        {
            if (i < EquipFactory.list.Count)
            {
                GameObject obj = (GameObject)ItemList.allBagObj[i];
                obj.transform.localPosition = (Vector3)itemList.bagObjPostion[i % 6];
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
                ItemList.allBagObj.RemoveAt(i);
                i--;
            }
            k++;
        }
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

    public virtual void Buy099()
    {
        UserInfo.BackCall = 0;
        UnityEngine.Object.Instantiate(creditsFront, new Vector3(0, 0, -950f), Quaternion.identity);
        StoreKit.Buy(GData.IAP_CREDITS_10);
    }

    public virtual void Buy199()
    {
        UserInfo.BackCall = 0;
        UnityEngine.Object.Instantiate(creditsFront, new Vector3(0, 0, -950f), Quaternion.identity);
        StoreKit.Buy(GData.IAP_CREDITS_25);
    }

    public virtual void Buy499()
    {
        UserInfo.BackCall = 0;
        UnityEngine.Object.Instantiate(creditsFront, new Vector3(0, 0, -950f), Quaternion.identity);
        StoreKit.Buy(GData.IAP_CREDITS_65);
    }

    public virtual void Buy999()
    {
        UserInfo.BackCall = 0;
        UnityEngine.Object.Instantiate(creditsFront, new Vector3(0, 0, -950f), Quaternion.identity);
        StoreKit.Buy(GData.IAP_CREDITS_150);
    }

    public virtual void ShowSell()
    {
        up.transform.localPosition = new Vector3(36, -400, -10f);
        upOver.transform.localPosition = new Vector3(36, -400, -10f);
        otherPlanel.transform.position = new Vector3(0, 0, -500f);
        sell.transform.localPosition = new Vector3(36, 40, -10f);
    }

    public virtual void ShowUp()
    {
        UserInfo.instance.savePackage();
        EquipData ers = DragObj.dragObj_WeaponItem.equipDs;
        int cost = default(int);
        if (ers != null)
        {
            cost = ers.getLvUpMoney();
        }
        if (cost <= UserInfo.instance.getCoins())
        {
            otherPlanel.transform.position = new Vector3(0, 0, -500f);
            up.transform.localPosition = new Vector3(36, 40, -10f);
            upOver.transform.localPosition = new Vector3(36, -400, -10f);
            sell.transform.localPosition = new Vector3(36, -400, -10f);
        }
        else
        {
            Alert.show("You need more Coins to upgrade the item. Would you like to buy more Coins?", new HandlerCallable(gotoMerchants), new HandlerCallable(cancelHandler));
        }
    }

    public virtual void cancelHandler()
    {
        TrackDMgr.instance.declinePurchase("9804");
    }

    public virtual void gotoMerchants()
    {
        GData.gotoMerchants(MerchantsManager.BUY_COINS);
    }

    public virtual void ShowUpOver()
    {
        otherPlanel.transform.position = new Vector3(0, 0, -500f);
        sell.transform.localPosition = new Vector3(36, -400, -10f);
        up.transform.localPosition = new Vector3(36, -400, -10f);
        upOver.transform.localPosition = new Vector3(36, 40, -10f);
        itemList.creteEquipObj(page * 6);
        Up_Re_ButtonEven.equipNum = 10000;
    }

    public virtual void HideOtherPlanel()
    {
        for (int i = 0; i < hidePlanel.Length; i++)
        {
            hidePlanel[i].transform.position = new Vector3(1000, 1000, -500f);
            DragObj.clickObj = null;
            DragObj.dragObj_WeaponItem = null;
        }
        itemList.creteEquipObj(page * 6);
        Up_Re_ButtonEven.equipNum = 10000;
        TrackDMgr.instance.declinePurchase("9900");
    }

    public virtual void gotoMerchant()
    {
        GData.gotoMerchants(MerchantsManager.BUY_KEY);
    }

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

    public virtual void Sell()
    {
        Weapon_Item objWeaponItem = ItemList.upWeapon;
        Debug.Log("objWeaponItem.objList_ID:---->" + objWeaponItem.objList_ID);
        EquipFactory.list.RemoveAt(objWeaponItem.objList_ID);
        UserInfo.instance.savePackage();
        UserInfo.instance.addCoins(objWeaponItem.equipDs.price / 2);
        UserInfo.instance.addCoins(objWeaponItem.equipDs.credits * 100);
        UnityEngine.Object.Destroy(DragObj.objWeaponObj);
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

    public virtual void OnDisable()
    {
        HeroMgr.clear();
        MsgCenter.instance.removeListener(HeroIconArmy.EVENT_SELECTHERO, new MessageCallable(heroP));
        destroyAllHeroObjs();
    }

    public virtual void destroyAllHeroObjs()
    {
        for (int i = 0; i < 8; i++)
        {
            if (heroBody[i])
            {
                UnityEngine.Object.Destroy(heroBody[i]);
                heroBody[i] = null;
                allHero[i] = null;
            }
        }
    }

    public virtual void Main()
    {
    }
}
