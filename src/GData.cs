/*
 * Holds game-wide static state shared across scenes: navigation flags, level and raid settings,
 * in-app purchase identifiers and values read from server-supplied XML. Two parsed documents, the
 * main game data and the effect data, are each loaded once by setXmlData and setEftXmlData. The
 * element getters hand out child node lists from them, so those setters must run before any
 * getter. The news XML is kept as raw text by setDefeatStr and is parsed again on every call by
 * the text and link readers, most of which fall back to built-in defaults when the text or an
 * element is missing. The remaining methods are small helpers for bounds, ellipse tests, clock
 * values, random chance and network reachability.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;

[Serializable]
public class GData : MonoBehaviour
{
    [NonSerialized]
    public static int CURRENT_GAME_VERSION = 2;

    [NonSerialized]
    public static int objLayer = -50;

    [NonSerialized]
    public static int lineLayer = -1;

    [NonSerialized]
    public static string currentPlanet;

    [NonSerialized]
    public static int currentLevel = 1;

    [NonSerialized]
    public static int firstCompleteLevel = -1;

    [NonSerialized]
    public static bool isRaidBattle;

    /// <summary>
    /// Maps each of the four planet name strings below to a float multiplier; it stays empty until
    /// setRaidModifier finds its element.
    /// </summary>
    [NonSerialized]
    public static Hashtable raidModifier = new Hashtable();

    /// <summary>
    /// Multipliers indexed 0 for normal, 1 for nightmare and 2 for hell; all zero until
    /// setDifModifier runs, which fills every slot on each call.
    /// </summary>
    [NonSerialized]
    public static float[] difficultyModifier = new float[3];

    /// <summary>
    /// These four strings are the keys that setRaidModifier writes into raidModifier, so changing
    /// one changes the key used.
    /// </summary>
    [NonSerialized]
    public static string FIRE = "FIRE PLANET";

    [NonSerialized]
    public static string ICE = "ICE PLANET";

    [NonSerialized]
    public static string TECH = "TECH PLANET";

    [NonSerialized]
    public static string ASTEROID = "ASTEROID PLANET";

    [NonSerialized]
    public static bool isPhone;

    [NonSerialized]
    public static bool isTouch4;

    [NonSerialized]
    public static bool isiPhone5;

    [NonSerialized]
    public static bool isiOS;

    [NonSerialized]
    public static bool paused;

    [NonSerialized]
    public static string PRD_ID = "com.zalnolix.scifiheroes";

    /// <summary>
    /// In-app purchase identifiers; being static but not readonly, any code can reassign them at
    /// run time.
    /// </summary>
    [NonSerialized]
    public static string IAP_CREDITS_10 = "credits1";

    [NonSerialized]
    public static string IAP_CREDITS_25 = "credits2";

    [NonSerialized]
    public static string IAP_CREDITS_65 = "credits3";

    [NonSerialized]
    public static string IAP_CREDITS_150 = "credits4";

    [NonSerialized]
    public static string IAP_COINS_1000 = "credits5";

    [NonSerialized]
    public static string IAP_CREDITS_300 = "credits6";

    [NonSerialized]
    public static string IAP_CREDITS_780 = "2999";

    [NonSerialized]
    public static string IAP_CREDITS_1350_DISCOUNT = "3999";

    [NonSerialized]
    public static string IAP_CREDITS_1350 = "4999";

    [NonSerialized]
    public static string IAP_CREDITS_2240 = "7999";

    [NonSerialized]
    public static string IAP_CREDITS_3000 = "9999";

    [NonSerialized]
    public static string IAP_FUEL_10 = "getFuel10";

    [NonSerialized]
    public static string IAP_RELIVE = "getPotionRelive";

    [NonSerialized]
    public static string IAP_CLEAR_CD = "getPotionClearCD";

    [NonSerialized]
    public static bool loggedInAsGuest = false;

    [NonSerialized]
    public static bool isBuying = false;

    [NonSerialized]
    public static bool isBattleEnd = true;

    /// <summary>
    /// Parsed main game data, written once by setXmlData and read by the data getters below, of
    /// which only initRewardInfo checks it for null.
    /// </summary>
    [NonSerialized]
    private static XmlDocument xmlData;

    /// <summary>
    /// Parsed effect data, written once by setEftXmlData and read only by getEftActXML and
    /// getEftBoneXML.
    /// </summary>
    [NonSerialized]
    private static XmlDocument eftXmlData;

    /// <summary>
    /// Raw news XML text; each reader parses it again on every call, so a new value from
    /// setDefeatStr applies at the next read.
    /// </summary>
    [NonSerialized]
    private static string newsXmlStr;

    [NonSerialized]
    public static int difLevel = 1;

    [NonSerialized]
    public static int entryMarchantsType = MerchantsManager.NORMAL;

    /// <summary>
    /// Becomes true only when setXmlData parses successfully on its first call; nothing here resets
    /// it.
    /// </summary>
    [NonSerialized]
    private static bool gameDataIsReady;

    [NonSerialized]
    public static bool jumpingToRaidlist;

    [NonSerialized]
    public static bool jumpingToHostRaid;

    [NonSerialized]
    public static bool isEnding;
    [NonSerialized]
    public static bool shouldUnlockNextLevel;

    [NonSerialized]
    public static bool isGotoBattleDLC;

    [NonSerialized]
    public static string entryMarchantsFromScene;

    [NonSerialized]
    public static bool isRedirectToMarchants;

    [NonSerialized]
    public static string prevSceneName;

    [NonSerialized]
    public static bool shouldShowRaidButtons;

    [NonSerialized]
    public static string rewardType;

    [NonSerialized]
    public static int rewardNum;

    /// <summary>
    /// Records the shop type, the redirect flag and the scene to return to, then loads and fades
    /// into the merchant scene, in that order.
    /// </summary>
    public static void gotoMerchants(int type)
    {
        entryMarchantsType = type;
        isRedirectToMarchants = true;
        entryMarchantsFromScene = GotoProxy.getSceneName();
        // From the battle scene or the map, the return scene is stored as the map and the
        // battleship back flag is set, so a battle is never recorded as the origin.
        if (entryMarchantsFromScene == GotoProxy.BATTLESCENE || entryMarchantsFromScene == GotoProxy.MAP)
        {
            BattleShipBtnScript.isBack = true;
            entryMarchantsFromScene = GotoProxy.MAP;
        }
        CacheMgr.loadScene(GotoProxy.MERCHANT);
        GotoProxy.fadeInScene(GotoProxy.MERCHANT);
    }

    /// <summary>
    /// Only the first call loads; later calls are ignored even with different text. The document is
    /// assigned before parsing, so if LoadXml throws, the field is already non-null, later calls
    /// skip loading and the ready flag stays false.
    /// </summary>
    public static void setXmlData(string txtAst)
    {
        if (xmlData == null)
        {
            xmlData = new XmlDocument();
            xmlData.LoadXml(txtAst);
            gameDataIsReady = true;
        }
    }

    public static bool getGameDataIsReady()
    {
        return gameDataIsReady;
    }

    /// <summary>
    /// Stores the whole news XML text, which the news, link, invite and defeat readers below all
    /// parse.
    /// </summary>
    public static void setDefeatStr(string xmlStr)
    {
        newsXmlStr = xmlStr;
    }

    /// <summary>
    /// Unlike the other news readers this has no fallback: it needs the news text set and an
    /// fbInviteText element with a child node. The print only logs the text.
    /// </summary>
    public static string FBMessageString()
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(newsXmlStr);
        XmlNode firstChild = xmlDocument.DocumentElement["fbInviteText"].FirstChild;
        if (firstChild.InnerText != null)
        {
            print(firstChild.InnerText);
        }
        return firstChild.InnerText;
    }

    /// <summary>
    /// Reads the string attribute of dailyRewardString, or a built-in message when the element is
    /// absent; once the element exists, the attribute is required. Needs setXmlData first.
    /// </summary>
    public static string dailyRewardString()
    {
        XmlNode xmlNode = xmlData.DocumentElement["dailyRewardString"];
        string result;
        if (xmlNode != null)
        {
            string value = xmlNode.Attributes["string"].Value;
            result = value;
        }
        else
        {
            result = "You just earned 1 free Credit! Come back every day for more rewards!";
        }
        return result;
    }

    public static int dailyRewardAmount()
    {
        XmlNode xmlNode = xmlData.DocumentElement["dailyRewardAmount"];
        int result;
        if (xmlNode != null)
        {
            string value = xmlNode.Attributes["num"].Value;
            // Parsed with int.Parse, so num 3 gives 3 and a non-numeric value throws; a missing
            // element gives 1.
            int num = int.Parse(value);
            result = num;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Falls back to the default link when the news text is empty, when surveyURL is absent, or
    /// when it has no child node; otherwise returns the child's inner text.
    /// </summary>
    public static string surveyURL()
    {
        XmlDocument xmlDocument = new XmlDocument();
        string result;
        if (!string.IsNullOrEmpty(newsXmlStr))
        {
            xmlDocument.LoadXml(newsXmlStr);
            XmlNode firstChild = null;
            if (xmlDocument.DocumentElement["surveyURL"] != null)
            {
                firstChild = xmlDocument.DocumentElement["surveyURL"].FirstChild;
            }
            if (firstChild == null)
            {
                return "http://www.game-site.example";
            }
            if (firstChild.InnerText != null)
            {
                print(firstChild.InnerText);
            }
            result = firstChild.InnerText;
        }
        else
        {
            result = "http://www.game-site.example";
        }
        return result;
    }

    /// <summary>
    /// Same pattern as surveyURL but reading feedbackMail: any missing piece drops through to the
    /// default mail link after the block.
    /// </summary>
    public static string feedbackMail()
    {
        string result;
        if (!string.IsNullOrEmpty(newsXmlStr))
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(newsXmlStr);
            XmlNode xmlNode = null;
            if (xmlDocument.DocumentElement["feedbackMail"] != null)
            {
                xmlNode = xmlDocument.DocumentElement["feedbackMail"].FirstChild;
            }
            if (xmlNode != null)
            {
                if (xmlNode.InnerText != null)
                {
                    print(xmlNode.InnerText);
                }
                result = xmlNode.InnerText;
                return result;
            }
        }
        result = "mailto:feedback@game-support.example?subject=Feedback: Sci-Fi Heroes";
        return result;
    }

    /// <summary>
    /// Same pattern again, reading appStoreRateURL, with its own default link.
    /// </summary>
    public static string appStoreURL()
    {
        string result;
        if (!string.IsNullOrEmpty(newsXmlStr))
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(newsXmlStr);
            XmlNode xmlNode = null;
            if (xmlDocument.DocumentElement["appStoreRateURL"] != null)
            {
                xmlNode = xmlDocument.DocumentElement["appStoreRateURL"].FirstChild;
            }
            if (xmlNode != null)
            {
                if (xmlNode.InnerText != null)
                {
                    print(xmlNode.InnerText);
                }
                result = xmlNode.InnerText;
                return result;
            }
        }
        result = "http://beta.studio.example/";
        return result;
    }

    /// <summary>
    /// Returns the child nodes of defeatTxt from a fresh parse; the news text and that element must
    /// both exist.
    /// </summary>
    public static XmlNodeList getDefeatStr()
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(newsXmlStr);
        return xmlDocument.DocumentElement["defeatTxt"].ChildNodes;
    }

    /// <summary>
    /// Returns the first child's text when the news element has isShow equal to 1, null for any
    /// other isShow value, and a welcome line when no news text is stored. The news element and its
    /// isShow attribute are required once text is stored.
    /// </summary>
    public static string getNewsString()
    {
        XmlDocument xmlDocument = new XmlDocument();
        string result;
        if (!string.IsNullOrEmpty(newsXmlStr))
        {
            xmlDocument.LoadXml(newsXmlStr);
            XmlNode xmlNode = xmlDocument.DocumentElement["news"];
            string value = xmlNode.Attributes["isShow"].Value;
            // The optional merchandiseID and newsURL attributes are pushed into NewsBar before
            // isShow is checked, so hidden news still updates them; for example, isShow 0 with
            // merchandiseID 12 sets NewsBar.merchandiseID to 12 and returns null.
            if (xmlNode.Attributes["merchandiseID"] != null)
            {
                string value2 = xmlNode.Attributes["merchandiseID"].Value;
                NewsBar.merchandiseID = int.Parse(value2);
            }
            if (xmlNode.Attributes["newsURL"] != null)
            {
                NewsBar.newsUrl = xmlNode.Attributes["newsURL"].Value;
            }
            if (value == "1")
            {
                XmlNode firstChild = xmlNode.FirstChild;
                if (firstChild.InnerText != null)
                {
                    print(firstChild.InnerText);
                    result = firstChild.InnerText;
                }
                else
                {
                    result = "Welcome to Sci-Fi Heroes!";
                }
            }
            else
            {
                result = null;
            }
        }
        else
        {
            result = "Welcome to Sci-Fi Heroes!";
        }
        return result;
    }

    /// <summary>
    /// The first call wins, as with setXmlData, but no ready flag is kept for this document.
    /// </summary>
    public static void setEftXmlData(string txtAst)
    {
        if (eftXmlData == null)
        {
            eftXmlData = new XmlDocument();
            eftXmlData.LoadXml(txtAst);
        }
    }

    /// <summary>
    /// When the element exists, all four attributes are required. When it's absent, the table is
    /// left as it was. The values are read with a dot as the decimal separator, whatever the
    /// device's culture.
    /// </summary>
    public static void setRaidModifier()
    {
        XmlNode xmlNode = xmlData.DocumentElement["raidModifier"];
        if (xmlNode != null)
        {
            string value = xmlNode.Attributes["fire"].Value;
            string value2 = xmlNode.Attributes["ice"].Value;
            string value3 = xmlNode.Attributes["tech"].Value;
            string value4 = xmlNode.Attributes["asteroid"].Value;
            raidModifier[FIRE] = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            raidModifier[ICE] = float.Parse(value2, System.Globalization.CultureInfo.InvariantCulture);
            raidModifier[TECH] = float.Parse(value3, System.Globalization.CultureInfo.InvariantCulture);
            raidModifier[ASTEROID] = float.Parse(value4, System.Globalization.CultureInfo.InvariantCulture);
            Debug.Log("raidModifier:" + raidModifier);
        }
    }

    /// <summary>
    /// Defaults are written before the lookup, so every call resets the slots and a missing element
    /// leaves 1, 1.7 and 3.2. When present, all three attributes are required and parsed with a dot
    /// decimal, so hell 4.5 puts 4.5 in slot 2.
    /// </summary>
    public static void setDifModifier()
    {
        XmlNode xmlNode = xmlData.DocumentElement["difficultyModifier"];
        difficultyModifier[0] = 1f;
        difficultyModifier[1] = 1.7f;
        difficultyModifier[2] = 3.2f;
        if (xmlNode != null && xmlNode != null)
        {
            difficultyModifier[0] = float.Parse(xmlNode.Attributes["normal"].Value, System.Globalization.CultureInfo.InvariantCulture);
            difficultyModifier[1] = float.Parse(xmlNode.Attributes["nightmare"].Value, System.Globalization.CultureInfo.InvariantCulture);
            difficultyModifier[2] = float.Parse(xmlNode.Attributes["hell"].Value, System.Globalization.CultureInfo.InvariantCulture);
            Debug.Log("dif modifiers: normal=" + difficultyModifier[0] + ", nightmare: " + difficultyModifier[1] + ", hell: " + difficultyModifier[2] + ".");
        }
    }

    /// <summary>
    /// The only main-data reader that accepts an unloaded document; without the document or the
    /// facebookReward element, rewardType and rewardNum keep their current values, null and 0 at
    /// start.
    /// </summary>
    public static void initRewardInfo()
    {
        if (xmlData != null)
        {
            XmlNode xmlNode = xmlData.DocumentElement["facebookReward"];
            if (xmlNode != null)
            {
                rewardType = xmlNode.Attributes["type"].Value;
                rewardNum = int.Parse(xmlNode.Attributes["num"].Value);
            }
        }
    }

    /// <summary>
    /// Each getter from here returns the child nodes of one named element of the main data;
    /// setXmlData must have run and the element must exist.
    /// </summary>
    public static XmlNodeList getHeroXML()
    {
        return xmlData.DocumentElement["heroData"].ChildNodes;
    }

    public static XmlNodeList getCoinsXML()
    {
        return xmlData.DocumentElement["coins"].ChildNodes;
    }

    public static XmlNodeList getCreditsXML()
    {
        return xmlData.DocumentElement["credits"].ChildNodes;
    }

    public static XmlNodeList getExpListXML()
    {
        return xmlData.DocumentElement["expList"].ChildNodes;
    }

    public static XmlNodeList getReliveCountXML()
    {
        return xmlData.DocumentElement["reliveCount"].ChildNodes;
    }

    public static XmlNodeList getClearCDCountXML()
    {
        return xmlData.DocumentElement["clearCDCount"].ChildNodes;
    }

    public static XmlNodeList getFuelXML()
    {
        return xmlData.DocumentElement["fuel"].ChildNodes;
    }

    public static XmlNodeList getBoxKeyXML()
    {
        return xmlData.DocumentElement["boxKey"].ChildNodes;
    }

    public static XmlNodeList getBoxCountXML()
    {
        return xmlData.DocumentElement["boxCount"].ChildNodes;
    }

    /// <summary>
    /// These two read the effect document instead, so setEftXmlData must have run first.
    /// </summary>
    public static XmlNodeList getEftActXML()
    {
        return eftXmlData.DocumentElement["eftAct"].ChildNodes;
    }

    public static XmlNodeList getEftBoneXML()
    {
        return eftXmlData.DocumentElement["eftBone"].ChildNodes;
    }

    public static XmlNodeList getEnemiesXML()
    {
        return xmlData.DocumentElement["enemies"].ChildNodes;
    }

    public static XmlNodeList getEquipXML()
    {
        return xmlData.DocumentElement["items"].ChildNodes;
    }

    /// <summary>
    /// Takes the renderer's world bounds and drops z; a min of (1,2) and a max of (4,6) give a rect
    /// at (1,2) sized 3 by 4. The object needs a renderer.
    /// </summary>
    public static Rect get2DRect(GameObject obj)
    {
        Vector3 min = obj.renderer.bounds.min;
        Vector3 max = obj.renderer.bounds.max;
        return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }

    /// <summary>
    /// Tests whether a point lies inside or on an ellipse centred on the origin with the given
    /// half-widths.
    /// </summary>
    public static bool isInOval(float xRadius, float yRadius, Vector2 vc2)
    {
        int result;
        // Points beyond the horizontal radius are outside at once, which also keeps the square
        // root argument from going negative.
        if (Mathf.Abs(vc2.x) <= xRadius)
        {
            float num = (1f - vc2.x * vc2.x / (xRadius * xRadius)) * (yRadius * yRadius);
            // At this x the ellipse's half-height is yRadius times sqrt(1 - x²/xRadius²); with
            // radii 2 and 1 and the point (1, 0.8) that is about 0.866, so the point is inside.
            float num2 = Mathf.Sqrt((1f - vc2.x * vc2.x / (xRadius * xRadius)) * (yRadius * yRadius));
            result = ((Mathf.Abs(vc2.y) <= Mathf.Abs(num2)) ? 1 : 0);
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Builds a seconds count from local month, day, hour, minute and second, counting each month
    /// as 30 days and ignoring the year; 5 March 10:20:30 gives 7776000 + 432000 + 36000 + 1200 +
    /// 30 = 8245230. The largest value, near 33.9 million, fits in an int, and values drop back
    /// when a new year starts.
    /// </summary>
    public static int getSystemCurrentTime()
    {
        DateTime now = DateTime.Now;
        return now.Month * 30 * 24 * 3600 + now.Day * 24 * 3600 + now.Hour * 3600 + now.Minute * 60 + now.Second;
    }

    /// <summary>
    /// Ticks are 100-nanosecond units, so dividing by 10000 gives milliseconds and by 1000 more
    /// gives whole seconds of local time since the start of year 1, truncated.
    /// </summary>
    public static long getSystemCurrentTiker()
    {
        return DateTime.Now.Ticks / 10000L / 1000L;
    }

    /// <summary>
    /// Random.value lies in [0, 1], so with chanceValue 30 and per 100 this is true about 30
    /// percent of the time. With a positive per, a chanceValue of zero or less never succeeds and
    /// one above per always does.
    /// </summary>
    public static bool computeChance(int chanceValue, int per)
    {
        return UnityEngine.Random.value * per < chanceValue;
    }

    /// <summary>
    /// Counts any reachability other than NotReachable, carrier data or local network alike, as
    /// having a network.
    /// </summary>
    public static bool hasNetwork()
    {
        int result;
        if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }
}
