/*
 * Builds a table of enemy stats keyed by enemy type from an XML node list supplied by GData,
 * parsing each node's attributes into a Hash of numbers. The single instance is created by the
 * static lib field when the class initialises, so the XML is read once. The static string fields
 * hold type names that callers can use as keys into the table.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public class EnemyDataLib : Hashtable
{
  /// <summary>
  /// Private, so lib is the only instance this class creates; every entry is filled in here and
  /// nothing else in the class adds or removes entries.
  /// </summary>
  private EnemyDataLib()
  {
    System.Xml.XmlNodeList enemiesXml = GData.getEnemiesXML();
    int index = 0;
    while (index < enemiesXml.Count)
    {
      System.Xml.XmlNode xmlNode = enemiesXml[index];
      // The Attributes indexer yields null for an absent attribute, so a node missing any of these
      // eleven attributes makes .Value throw and stops the whole table from being built.
      string type = xmlNode.Attributes["type"].Value;
      string atkText = xmlNode.Attributes["atk"].Value;
      string defText = xmlNode.Attributes["def"].Value;
      string hpText = xmlNode.Attributes["hp"].Value;
      string mspdText = xmlNode.Attributes["mspd"].Value;
      string aspdText = xmlNode.Attributes["aspd"].Value;
      string cstkText = xmlNode.Attributes["cstk"].Value;
      string evdText = xmlNode.Attributes["evd"].Value;
      string stkText = xmlNode.Attributes["stk"].Value;
      string dropCoinsText = xmlNode.Attributes["dropCoins"].Value;
      string dropExpText = xmlNode.Attributes["dropExp"].Value;
      // Assigning by key means a later node with the same type replaces an earlier one rather than
      // adding a second entry. aspd is kept as a float and every other stat as an int; "type" is
      // also stored inside the entry so a looked-up Hash carries its own key.
      this[type] = new Hash()
      {
        {
          "type",
          type
        },
        {
          "hp",
          UnityBuiltins.parseInt(hpText)
        },
        {
          "mspd",
          UnityBuiltins.parseInt(mspdText)
        },
        {
          "aspd",
          UnityBuiltins.parseFloat(aspdText)
        },
        {
          "atk",
          UnityBuiltins.parseInt(atkText)
        },
        {
          "def",
          UnityBuiltins.parseInt(defText)
        },
        {
          "cstk",
          UnityBuiltins.parseInt(cstkText)
        },
        {
          "evd",
          UnityBuiltins.parseInt(evdText)
        },
        {
          "stk",
          UnityBuiltins.parseInt(stkText)
        },
        {
          "dropCoins",
          UnityBuiltins.parseInt(dropCoinsText)
        },
        {
          "dropExp",
          UnityBuiltins.parseInt(dropExpText)
        }
      };
      ++index;
    }
  }
  [NonSerialized]
  public static string FSB = "FireSalamanderB";
  [NonSerialized]
  public static string FSR = "FireSalamanderR";
  [NonSerialized]
  public static string FD = "FlyingDrone";
  [NonSerialized]
  public static string FD2 = "FlyingDrone2";
  [NonSerialized]
  public static string MR = "MetalRover";
  [NonSerialized]
  public static string WOA = "WormA";
  [NonSerialized]
  public static string WOB = "WormB";
  [NonSerialized]
  public static string SHB = "SandHunterB";
  [NonSerialized]
  public static string SGB = "SnowGnomeB";
  [NonSerialized]
  public static string RMB = "RobotMechB";
  [NonSerialized]
  public static string TPA = "TrooperA";
  [NonSerialized]
  public static string TPB = "TrooperB";
  [NonSerialized]
  public static string SW = "SnowWizard";
  [NonSerialized]
  public static string FW = "FireWizard";
  [NonSerialized]
  public static string RMA = "RobotMechA";
  [NonSerialized]
  public static string SHA = "SandHunterA";
  [NonSerialized]
  public static string SGA = "SnowGnomeA";
  [NonSerialized]
  public static string YE = "Yeti";
  [NonSerialized]
  public static string SR = "SalamanderRider";
  [NonSerialized]
  public static string LM = "LargeMech";
  [NonSerialized]
  public static string LQ = "LocustQueen";
  [NonSerialized]
  public static string EGB = "EmpireGeneralB";
  [NonSerialized]
  public static string FG = "FreezeGuy";
  [NonSerialized]
  public static string EH = "EnemyHealer";
  [NonSerialized]
  public static string CR = "CanonRider";
  [NonSerialized]
  public static string TR = "TontonRider";
  [NonSerialized]
  public static string TC = "TheCoward";
  [NonSerialized]
  public static string DG = "Doppelgangers";
  [NonSerialized]
  public static string CP = "CheapShot";
  [NonSerialized]
  public static string MB = "Mindbender";
  [NonSerialized]
  public static string FR = "FlamingRock";
  [NonSerialized]
  public static string WR = "WyvernRider";
  /// <summary>
  /// Static initialisers run in textual order, so the name fields above are assigned before this
  /// constructor runs.
  /// </summary>
  [NonSerialized]
  public static EnemyDataLib lib = new EnemyDataLib();
}
