using System.Collections;
using System.Xml;

/// <summary>
/// Reads the animation files. An act file gives each action its length in frames
/// (&lt;action name="Attack" frames="24"/&gt;) and its root the frames a second (fps); a bone file
/// names the parts the actions move (&lt;part name="head"/&gt;). The effect data holds the same two
/// lists under eftAct and eftBone.
/// </summary>
[System.Serializable]
public class AnimaFileMgr
{
	// hero type (DRUID as DRUIDA and DRUIDB) -> (action name -> frames)
	[System.NonSerialized]
	public static Hashtable heroActHash = new Hashtable();
	// hero type -> frames a second
	[System.NonSerialized]
	public static Hashtable heroFpsHash = new Hashtable();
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
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);
		XmlAttribute fps = doc.DocumentElement.Attributes["fps"];
		if (fps != null)
			heroFpsHash[type] = UnityScript.Lang.UnityBuiltins.parseFloat(fps.Value);
		heroActHash[type] = readActs(doc.DocumentElement.ChildNodes);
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

	// Frames a second of a hero type's actions; 0 when its file does not say.
	public static float getFps(string type) {
		object fps = type == null ? null : heroFpsHash[type];
		return fps == null ? 0 : (float)fps;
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
