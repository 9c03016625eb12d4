/*
 * Builds the tutorial scene. On Awake it parses the description XML into a static lookup, spawns
 * the healer and marine heroes from the user's hero list, then repositions this object, the main
 * tutorial root and both heroes, and starts the heroes walking. Awake must run these steps in this
 * order, because the positioning step reads the hero objects that spawning creates. Start plays
 * background music and keeps the "tutorial" section of the parsed text. OnDestroy removes both
 * spawned heroes.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;
using System.Collections;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Boo.Lang;
using System.Xml;
[System.Serializable]
public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Maps key 0 to the healer Hero and key 1 to the marine Hero. It is static and rebuilt on
    /// every Awake.
    /// </summary>
    [NonSerialized]
    public static Hashtable heroHash;
    /// <summary>
    /// Maps each tutorial type attribute to a table of item id, where each entry is a one-entry
    /// table from hero name to description text.
    /// </summary>
    [NonSerialized]
    public static Hashtable descriptionHash;
    /// <summary>
    /// The marine's walk target, computed in moveToNewPlane. It is static, so it can be read
    /// without an instance.
    /// </summary>
    [NonSerialized]
    public static UnityEngine.Vector3 priestPosition;
    public GameObject healbotPrb = null;
    public GameObject marinePrb = null;
    public GameObject detailPlane = null;
    public GameObject mainTutorial = null;
    public SpriteText detail = null;
    public TextAsset description = null;
    private UnityEngine.Vector3 healbotPosition;
    private Hero healbot;
    private Hero priest;
    private GameObject healbotObj;
    private GameObject priestObj;
    private bool isMove;
    private int index;
    private UnityEngine.Vector3 start;
    private UnityEngine.Vector3 end;
    private UnityEngine.Vector3 pause;
    private Hashtable detailHash;
    public virtual void Awake()
    {
        initInfo();
        initHeros();
        moveToNewPlane();
    }
    public virtual void Start()
    {
        MusicManager.playBgMusic("bg_hero_ui");
        object tmpObject_ = descriptionHash["tutorial"];
        // Uses a direct cast when the value is already a Hashtable and falls back to the runtime
        // coercion otherwise.
        detailHash = tmpObject_ is Hashtable ? (Hashtable) tmpObject_ : ((Hashtable) RuntimeServices.Coerce(tmpObject_, typeof(Hashtable)));
        // The download is skipped when isTouch4 is set. Otherwise the current network availability
        // is passed along.
        if (!GData.isTouch4)
        {
            CacheMgr.instance.tutorialDownLoad(GData.hasNetwork());
        }
    }
    private void moveToNewPlane()
    {
        base.transform.position = new UnityEngine.Vector3(1300f, 0f, 0f);
        mainTutorial.transform.position = new UnityEngine.Vector3(0f, 0f, 0f);
        healbotObj.transform.position = new UnityEngine.Vector3(-700f, -29f, GData.objLayer);
        // Each target is the hero's spot shifted by (400, 100). With the healer placed at (-700,
        // -29), its target is (-300, 71) at the same depth.
        healbotPosition = healbotObj.transform.position + new UnityEngine.Vector3(400f, 100f, 0f);
        // The marine spawns at (-550, -100), so its target becomes (-150, 0).
        priestPosition = priestObj.transform.position + new UnityEngine.Vector3(400f, 100f, 0f);
        priest.move(priestPosition);
        healbot.move(healbotPosition);
        TutorialBattleBg.isMainTutorial = true;
        TutorialBattleBg.isShowDetails = true;
        TrackDMgr.instance.fueStep(1, "start", false);
    }
    private void initHeros()
    {
        heroHash = new Hashtable();
        {
            for (int i = 0; i < UserInfo.heroDataList.length; i++)
            {
                object heroD_ = UserInfo.heroDataList[i];
                HeroData heroD = heroD_ is HeroData ? (HeroData) heroD_ : ((HeroData) RuntimeServices.Coerce(heroD_, typeof(HeroData)));
                // If the list holds two healers (or two marines), Add throws on the repeated key.
                // If either type is missing, its fields stay null and moveToNewPlane fails.
                if (heroD.type == HeroData.HEALER)
                {
                    if (healbotPrb == null)
                    {
                        healbotPrb = CacheMgr.getHeroPrb(HeroData.HEALER);
                    }
                    // The healer spawns at start, but moveToNewPlane immediately moves it to a
                    // fixed position.
                    healbotObj = ((GameObject) UnityEngine.Object.Instantiate(healbotPrb, start, base.transform.rotation));
                    healbot = ((Hero) healbotObj.GetComponent("Hero"));
                    healbot.initData(heroD);
                    heroHash.Add(0, healbot);
                }
                if (heroD.type == HeroData.MARINE)
                {
                    if (marinePrb == null)
                    {
                        marinePrb = CacheMgr.getHeroPrb(HeroData.MARINE);
                    }
                    priestObj = ((GameObject) UnityEngine.Object.Instantiate(marinePrb, new UnityEngine.Vector3(-550f, -100f, GData.objLayer), base.transform.rotation));
                    priest = ((Hero) priestObj.GetComponent("Hero"));
                    priest.initData(heroD);
                    heroHash.Add(1, priest);
                }
            }
        }
    }
    private void initInfo()
    {
        descriptionHash = new Hashtable();
        var xd = new XmlDocument();
        xd.LoadXml(description.text);
        XmlNodeList tutorialLs = xd.DocumentElement.GetElementsByTagName("tutorial");
        {
            for (int i = 0; i < tutorialLs.Count; i++)
            {
                XmlNode tutorialNode = tutorialLs[i];
                XmlNodeList nodeList = tutorialNode.ChildNodes;
                // An element without a type attribute, or an item without id or hero, makes the
                // attribute lookup return null, and reading Value then throws.
                string type = tutorialNode.Attributes["type"].Value;
                Hashtable tutorialHash = new Hashtable();
                {
                    for (int j = 0; j < nodeList.Count; j++)
                    {
                        XmlNode item = nodeList[j];
                        int id = UnityBuiltins.parseInt(item.Attributes["id"].Value);
                        string hero = item.Attributes["hero"].Value;
                        XmlNodeList storyNodeList = item.ChildNodes;
                        {
                            for (int k = 0; k < storyNodeList.Count; k++)
                            {
                                // A fresh table is made for each child, so each stored id holds
                                // exactly one hero-to-text pair.
                                Hashtable desH = new Hashtable();
                                XmlNode n = storyNodeList[k];
                                if ("description".Equals(n.Name))
                                {
                                    desH[hero] = n.InnerText;
                                    // A second description under the same item, or a repeated id
                                    // within a type, makes Add throw.
                                    tutorialHash.Add(id, desH);
                                }
                            }
                        }
                    }
                }
                // A repeated type attribute across tutorial elements makes this Add throw.
                descriptionHash.Add(type, tutorialHash);
            }
        }
    }
    /// <summary>
    /// The heroes were instantiated as separate objects rather than children, so they are destroyed
    /// here explicitly.
    /// </summary>
    public virtual void OnDestroy()
    {
        UnityEngine.Object.Destroy(healbotObj);
        UnityEngine.Object.Destroy(priestObj);
    }
    public virtual void Main()
    {
    }
}
