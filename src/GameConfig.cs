/*
 * Parses a manifest XML that names the game's data files and their versions, storing each as a
 * name and version pair, along with a base data address and a set of sale image entries. init must
 * run first; it fills the pairs, collects the sale entries into a list and then calls randomImage,
 * which copies one randomly chosen entry into saleImage. randomImage can be called again later to
 * pick a new entry from the same list.
 */
using System;
using System.Collections;
using System.Xml;
using Boo.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class GameConfig
{
    /// <summary>
    /// Slot 0 holds the file name and slot 1 its version, both filled by init; the same layout
    /// applies to the two-slot arrays that follow.
    /// </summary>
    [NonSerialized]
    public static string[] gameData = new string[2];

    [NonSerialized]
    public static string[] heroSkill = new string[2];

    [NonSerialized]
    public static string[] news = new string[2];

    [NonSerialized]
    public static string[] dlc = new string[2];

    [NonSerialized]
    public static string[] levelconfig = new string[2];

    [NonSerialized]
    public static string[] dialogue = new string[2];

    [NonSerialized]
    public static string[] sale = new string[2];

    /// <summary>
    /// Slots 0, 1 and 3 are the chosen entry's name, version and item id, and slot 2 is the raw
    /// isShow value of the saleImages element.
    /// </summary>
    [NonSerialized]
    public static string[] saleImage = new string[4];

    [NonSerialized]
    public static string dataUrl;

    /// <summary>
    /// Sale entries, each a Hash with the keys name, ver and itemID, rebuilt by every init call.
    /// </summary>
    [NonSerialized]
    private static Array list;

    /// <summary>
    /// Every listed element and each of its attributes is required; a missing one throws partway
    /// through, leaving the fields read before it already updated.
    /// </summary>
    public static void init(string xmlStr)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(xmlStr);
        XmlNode xmlNode = xmlDocument.DocumentElement["gameData"];
        gameData[0] = xmlNode.Attributes["name"].Value;
        gameData[1] = xmlNode.Attributes["version"].Value;
        xmlNode = xmlDocument.DocumentElement["heroSkill"];
        heroSkill[0] = xmlNode.Attributes["name"].Value;
        heroSkill[1] = xmlNode.Attributes["version"].Value;
        xmlNode = xmlDocument.DocumentElement["news"];
        news[0] = xmlNode.Attributes["name"].Value;
        news[1] = xmlNode.Attributes["version"].Value;
        // The dlc pair is read from the element named dlc_Android.
        xmlNode = xmlDocument.DocumentElement["dlc_Android"];
        dlc[0] = xmlNode.Attributes["name"].Value;
        dlc[1] = xmlNode.Attributes["version"].Value;
        xmlNode = xmlDocument.DocumentElement["levelconfig"];
        levelconfig[0] = xmlNode.Attributes["name"].Value;
        levelconfig[1] = xmlNode.Attributes["version"].Value;
        xmlNode = xmlDocument.DocumentElement["dialogue"];
        dialogue[0] = xmlNode.Attributes["name"].Value;
        dialogue[1] = xmlNode.Attributes["version"].Value;
        xmlNode = xmlDocument.DocumentElement["sale"];
        sale[0] = xmlNode.Attributes["name"].Value;
        sale[1] = xmlNode.Attributes["version"].Value;
        xmlNode = xmlDocument.DocumentElement["url"];
        dataUrl = xmlNode.Attributes["value"].Value;
        XmlNode xmlNode2 = xmlDocument.DocumentElement["saleImages"];
        XmlNodeList childNodes = xmlDocument.DocumentElement["saleImages"].ChildNodes;
        string value = xmlNode2.Attributes["isShow"].Value;
        list = new Array();
        saleImage[2] = value;
        for (int i = 0; i < childNodes.Count; i++)
        {
            XmlNode xmlNode3 = childNodes[i];
            // The test is on the group's isShow value, not on each entry: when it is empty, no
            // entries are collected and randomImage leaves slots 0, 1 and 3 unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                Hash hash = new Hash();
                hash.Add("name", xmlNode3.Attributes["name"].Value);
                hash.Add("ver", xmlNode3.Attributes["version"].Value);
                hash.Add("itemID", xmlNode3.Attributes["targetMerchandiseID"].Value);
                list[i] = hash;
            }
        }
        randomImage();
    }

    /// <summary>
    /// Picks one entry uniformly and copies its name, version and item id into slots 0, 1 and 3;
    /// slot 2 is left alone. For example, with 3 entries, the index is 0, 1 or 2. Does nothing when
    /// the list is empty.
    /// </summary>
    public static void randomImage()
    {
        if (list != null && list.length > 0)
        {
            object obj = list[UnityEngine.Random.Range(0, list.length)];
            if (!(obj is Hashtable))
            {
                // Coerce converts a stored value to the expected type when it is not one already,
                // so the casts below receive a Hashtable and strings.
                obj = RuntimeServices.Coerce(obj, typeof(Hashtable));
            }
            Hashtable hashtable = (Hashtable)obj;
            object obj2 = hashtable["name"];
            if (!(obj2 is string))
            {
                obj2 = RuntimeServices.Coerce(obj2, typeof(string));
            }
            saleImage[0] = (string)obj2;
            object obj3 = hashtable["ver"];
            if (!(obj3 is string))
            {
                obj3 = RuntimeServices.Coerce(obj3, typeof(string));
            }
            saleImage[1] = (string)obj3;
            object obj4 = hashtable["itemID"];
            if (!(obj4 is string))
            {
                obj4 = RuntimeServices.Coerce(obj4, typeof(string));
            }
            saleImage[3] = (string)obj4;
        }
    }

    public static void toString()
    {
    }
}
