/*
 * Loads skill definitions from an XML string into one shared instance with three tables: lib keyed
 * by skill name, nameLib mapping generated ids to display or function names, and skDList mapping
 * the same ids to SkillTreeData learn-state records. setList parses only while a table is still
 * empty, and resetList always reparses; both go through xmlToList. resetSkDList returns every
 * record to its starting learn state, so skDList must be filled first.
 */
using System;
using System.Collections;
using System.Xml;
using UnityScript.Lang;

[Serializable]
public class SkillLib
{
	public Hashtable lib;
	public Hashtable skDList;
	public Hashtable nameLib; //此hashtable用于存储<id,name>键值对
	
	[NonSerialized]
	public static SkillLib instance = new SkillLib();
	
	private SkillLib() {
		lib = new Hashtable();
		skDList = new Hashtable();
		nameLib = new Hashtable();
	}

	public virtual void setList(String skillList) {
		// Parsing is skipped once both tables hold entries, so repeated calls do not redo the
		// work.
		if(lib.Count == 0 || skDList.Count == 0)
		xmlToList(skillList);
	}
	
	public virtual void resetList(String skillList) {
		// Reparsing overwrites entries under the same keys but does not remove ids or names that
		// the new XML lacks.
		xmlToList(skillList);
	}
	
	public virtual void resetSkDList() {
		// Only each record's fields change, not the table itself, so iterating over Keys here is
		// allowed.
		foreach(String id in skDList.Keys) {
			SkillTreeData skillTreeData = (SkillTreeData)skDList[id];
			// The whole reset stops at the first null entry, leaving any later records unchanged.
			if(skillTreeData == null) return;
			String skillId = skillTreeData.id;
			// The first skill of each of these eight types starts learned and selected; every
			// other skill goes back to not learned.
			if(skillId == ("HEALER1") || skillId == ("MARINE1")|| skillId == ("TANK1")|| skillId == ("TRAINER1")|| skillId == ("PRIEST1")|| skillId == ("WIZARD1")|| skillId ==("COWBOY1")|| skillId == ("DRUID1")){
				skillTreeData.isSelected = true;
				skillTreeData.learnState = SkillTreeData.LEARNED_STATE;
			}
			else {
				skillTreeData.isSelected = false;
				skillTreeData.learnState = SkillTreeData.NO_LEARN_STATE;
			}
		}
	}
	
	public virtual void xmlToList (String skillList) {
		XmlDocument doc = new XmlDocument();
	    doc.LoadXml(skillList);
	    
		// Each heroSkills element is one skill type, and its type attribute becomes the prefix of
		// its children's ids.
		XmlNodeList heroSkill = doc.DocumentElement.GetElementsByTagName("heroSkills");
		for(int i = 0; i < heroSkill.Count; i++) {
			
			XmlNode skillType = heroSkill[i];
			XmlNodeList skill = skillType.ChildNodes;
			String stype = skillType.Attributes["type"].Value;
			for(int j = 0; j < skill.Count; j++) {
				
				XmlNode skillX = skill[j];
				// If any of these attributes is missing, the indexer gives null and reading Value
				// throws.
				var skillname = skillX.Attributes["name"].Value;
				var skillunlocklv = UnityBuiltins.parseInt(skillX.Attributes["level"].Value);
				var skillispassive = "true".Equals(skillX.Attributes["isPassive"].Value);
				var skillcoins = UnityBuiltins.parseInt(skillX.Attributes["buyCoins"].Value);
				var skillcredits = UnityBuiltins.parseInt(skillX.Attributes["buyCredits"].Value);
				long skilllearntime = UnityBuiltins.parseInt(skillX.Attributes["learnTime"].Value);
				int p_coolDown = UnityBuiltins.parseInt(skillX.Attributes["coolDown"].Value);
				String desc = null;
				Hashtable tag = new Hashtable();
				String effect = null;
				int num = 0;
				Boolean isper = false;
				XmlNodeList detail = skillX.ChildNodes;

				
				// A later child with the same name overwrites values from an earlier one; fields
				// of a number child land in the tag table.
				for(int k=0; k<detail.Count;k++) {
					var skilldata = detail[k];
					if("description".Equals(skilldata.Name))
						desc = skilldata.InnerText;
					if("effect".Equals(skilldata.Name)){
						effect = skilldata.Attributes["name"].Value;
						num = UnityBuiltins.parseInt(skilldata.Attributes["num"].Value);
						isper = "true".Equals(skilldata.Attributes["isPer"].Value);
					}
					if("number".Equals(skilldata.Name)){
						tag["AOENum"] = UnityBuiltins.parseInt(skilldata.Attributes["AOENum"].Value);
						tag["AOERadius"] = UnityBuiltins.parseInt(skilldata.Attributes["AOERadius"].Value);
						tag["time"] = UnityBuiltins.parseInt(skilldata.Attributes["time"].Value);
						tag["atk"] = UnityBuiltins.parseInt(skilldata.Attributes["atk"].Value);
						tag["def"] = UnityBuiltins.parseInt(skilldata.Attributes["def"].Value);
						tag["aspd"] = UnityBuiltins.parseInt(skilldata.Attributes["aspd"].Value);
						tag["mspd"] = UnityBuiltins.parseInt(skilldata.Attributes["mspd"].Value);
					}
				}

				// The id is the type plus the 1-based child position, so type "HEALER" and the
				// third child give "HEALER3".
				var s_skillid = stype+(j+1);
				if(skillispassive) {
					// Passive entries keep effect data, and active ones keep functionName,
					// cooldown and the number table; a repeated skill name overwrites the earlier
					// entry.
					lib[skillname] = new Hashtable() { {"id",s_skillid}, {"name", skillname}, {"passive", skillispassive}, {"eft", effect}, {"num", num}, {"isPer", isper} };
					nameLib[s_skillid] = skillname;
				} else {
					lib[skillname] = new Hashtable() { {"id",s_skillid}, {"name", skillX.Attributes["functionName"].Value}, {"passive", skillispassive} , {"cooldown", p_coolDown} , {"number", tag}};
					nameLib[s_skillid] = skillX.Attributes["functionName"].Value;
					
				}
				skDList[s_skillid] = new SkillTreeData(skillunlocklv, skillname, s_skillid, desc, skillcoins, skillcredits, skilllearntime, skillispassive);
			}
		}
	}

	
}
