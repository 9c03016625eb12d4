using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Casts the heroes' active skills and counts their cooldowns down. A skill is found in SkillLib by
/// its functionName; its numbers say how much damage (atk) it deals to how many foes (AOENum)
/// within AOERadius of the caster's target, or of the caster when it has none.
/// </summary>
[Serializable]
public class SkillManager : MonoBehaviour
{
	// True when the skill was queued on the hero and is now cast on the object it was dragged onto.
	[NonSerialized]
	public static bool isPop;

	// args: the battle background, the casting hero and its target (may be null).
	public virtual void callSkill(string skillName, UnityScript.Lang.Array args) {
		BattleBg.canUseSkill = true;
		Hero hero = (Hero)((GameObject)args[1]).GetComponent(typeof(Hero));
		GameObject target = args[2] as GameObject;
		SkillData skill = null;
		foreach (SkillData sd in hero.getSkillList()) {
			if (sd.skillName == skillName)
				skill = sd;
		}
		Hashtable number = getNumber(skillName);
		// The tutorial runs with isBattleEnd set (as BattleBg's handlers allow), and its lesson casts at once: no drag can take a waiting skill there.
		bool tutorial = TutorialBattleBg.getIsTutorial();
		if (skill == null || number == null || skill.cdTime > 0 || hero.isDead || GData.isBattleEnd && !tutorial)
			return;
		// With no target yet, the skill waits on the hero for the next drag.
		if (target == null && !isPop && !tutorial) {
			hero.skContainer.Push(skillName);
			return;
		}
		Vector3 center = (target != null ? target : hero.gameObject).transform.position;
		int count = Convert.ToInt32(number["AOENum"]);
		float radius = Convert.ToSingle(number["AOERadius"]);
		// The target itself is hit first.
		ArrayList foes = new ArrayList();
		foreach (Enemy enemy in new ArrayList(EnemyMgr.enemyHash.Values)) {
			if (enemy != null && !enemy.isDead && distance(enemy.transform.position, center) <= radius)
				foes.Insert(enemy.gameObject == target ? 0 : foes.Count, enemy);
		}
		for (int i = 0; i < foes.Count && i < count; i++)
			((Enemy)foes[i]).hurt(Convert.ToInt32(number["atk"]), hero.gameObject);
		skill.cdTime = skill.coolDown;
		hero.cast();
	}

	private static Hashtable getNumber(string skillName) {
		foreach (Hashtable sk in SkillLib.instance.lib.Values) {
			if (!(bool)sk["passive"] && (string)sk["name"] == skillName)
				return sk["number"] as Hashtable;
		}
		return null;
	}

	private static float distance(Vector3 a, Vector3 b) {
		return Vector2.Distance(new Vector2(a.x, a.y), new Vector2(b.x, b.y));
	}

	public virtual void Update() {
		foreach (Hero hero in new ArrayList(HeroMgr.heroHash.Values)) {
			if (hero == null)
				continue;
			foreach (SkillData sd in hero.getSkillList()) {
				if (sd.cdTime > 0)
					sd.cdTime = sd.cdTime > Time.deltaTime ? sd.cdTime - Time.deltaTime : 0;
			}
		}
	}
}
