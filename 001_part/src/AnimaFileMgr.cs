using System.Collections;
using System.Xml;

/// <summary>
/// Reads the animation files. An act file gives each action its length in frames
/// (&lt;action name="Attack" frames="24"/&gt;); a bone file names the parts the actions move
/// (&lt;part name="head"/&gt;). The effect data holds the same two lists under eftAct and eftBone.
/// </summary>
[System.Serializable]
public class AnimaFileMgr
{
	// hero type (DRUID as DRUIDA and DRUIDB) -> (action name -> frames)
	[System.NonSerialized]
	public static Hashtable heroActHash = new Hashtable();
	// hero type -> part names
	[System.NonSerialized]
	public static Hashtable heroBoneHash = new Hashtable();
	// effect name -> frames
	[System.NonSerialized]
	public static Hashtable eftActHash = new Hashtable();
	[System.NonSerialized]
	public static ArrayList eftBoneList = new ArrayList();

	public static void initEftActData() {
		eftActHash = readActs(GData.getEftActXML());
	}

	public static void initEftBoneData() {
		eftBoneList = readParts(GData.getEftBoneXML());
	}

	public static void initHeroActData(string type, string xml) {
		heroActHash[type] = readActs(loadNodes(xml));
	}

	public static void initHeroBoneData(string type, string xml) {
		heroBoneHash[type] = readParts(loadNodes(xml));
	}

	// Frames of an action of a hero type; 0 when the files do not name it.
	public static int getActFrames(string type, string actName) {
		Hashtable acts = type == null ? null : (Hashtable)heroActHash[type];
		object frames = acts == null ? null : acts[actName];
		return frames == null ? 0 : (int)frames;
	}

	private static XmlNodeList loadNodes(string xml) {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);
		return doc.DocumentElement.ChildNodes;
	}

	private static Hashtable readActs(XmlNodeList nodes) {
		Hashtable acts = new Hashtable();
		foreach (XmlNode node in nodes) {
			if (node.NodeType == XmlNodeType.Element)
				acts[node.Attributes["name"].Value] = UnityScript.Lang.UnityBuiltins.parseInt(node.Attributes["frames"].Value);
		}
		return acts;
	}

	private static ArrayList readParts(XmlNodeList nodes) {
		ArrayList parts = new ArrayList();
		foreach (XmlNode node in nodes) {
			if (node.NodeType == XmlNodeType.Element)
				parts.Add(node.Attributes["name"].Value);
		}
		return parts;
	}
}
