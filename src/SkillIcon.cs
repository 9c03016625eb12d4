using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A skill slot of the battle HUD: shows the selected hero's skill and its cooldown in seconds,
/// and on a tap, while clickable and ready, calls the battle's slot handler. Keeps
/// HUDItemIconCCD.skillCDNum, the shown skills cooling down, and the skills used in the battle.
/// </summary>
[Serializable]
public class SkillIcon : MonoBehaviour
{
	public SpriteText cdTxt;

	[NonSerialized]
	public bool clk;

	[NonSerialized]
	private static ArrayList skillUser = new ArrayList();

	private SkillData data;
	private bool cooling;
	private BattleBg handlerScript;
	private string handlerName;

	public virtual void Awake() {
		skillUser.Clear();
	}

	// Names of the skills cast from the slots in this battle.
	public static ArrayList getSkillUser() {
		return skillUser;
	}

	public virtual void buildSkill(SkillData skill) {
		data = skill;
		cooling = data.cdTime > 0;
		if (cooling)
			HUDItemIconCCD.skillCDNum++;
		renderer.material.mainTexture = Resources.Load("skillIcons/" + skill.skillName) as Texture;
		showCD();
	}

	public virtual void clearData() {
		data = null;
		clk = false;
		cooling = false;
		showCD();
	}

	public virtual void clickHandler(BattleBg script, string method) {
		handlerScript = script;
		handlerName = method;
		UIButton button = (UIButton)GetComponent(typeof(UIButton));
		if (button != null) {
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "onClick";
		}
	}

	public virtual void onClick() {
		if (!clk || data == null || data.cdTime > 0 || handlerScript == null || GData.paused)
			return;
		skillUser.Add(data.skillName);
		handlerScript.SendMessage(handlerName, null);
	}

	public virtual void Update() {
		if (data == null)
			return;
		bool now = data.cdTime > 0;
		if (now != cooling) {
			cooling = now;
			HUDItemIconCCD.skillCDNum += now ? 1 : HUDItemIconCCD.skillCDNum > 0 ? -1 : 0;
			MsgCenter.instance.dispatch(new Message(MsgCenter.SKILL_CD_UPDATE, this));
		}
		showCD();
	}

	private void showCD() {
		cdTxt.Text = data != null && data.cdTime > 0 ? "" + Math.Ceiling(data.cdTime) : "";
	}
}
