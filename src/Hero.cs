using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A hero of the player's team, on the field or on a screen. Its values come from its HeroData and
/// equipment; it is known to HeroMgr by its type while alive.
/// </summary>
[Serializable]
public class Hero : Character
{
	public UIProgressBar hpBar;
	// Shown under the hero whose skills are on the skill slots.
	public GameObject lightCircel;

	// Attack shown on the armory screen.
	[NonSerialized]
	public int displayAtk;
	// Names of skills waiting for a target; the next drag casts the last one.
	[NonSerialized]
	public UnityScript.Lang.Array skContainer = new UnityScript.Lang.Array();

	private bool isListening;

	public override void Awake() {
		base.Awake();
		if (lightCircel != null)
			lightCircel.SetActiveRecursively(false);
	}

	public override void initData(CharacterData characterData) {
		base.initData(characterData);
		if (pieceAnima != null && string.IsNullOrEmpty(pieceAnima.animaType))
			pieceAnima.animaType = data.type == HeroData.DRUID ? HeroData.DRUID + "A" : data.type;
		if (!isListening) {
			isListening = true;
			MsgCenter.instance.addListener(MsgCenter.CONSUME_ITEM_RELIVE, onRelive);
		}
	}

	protected override void initProperty() {
		base.initProperty();
		displayAtk = realAtk;
	}

	// Attack and defense again after a change of equipment.
	public virtual void reCalctAtkAndDef() {
		realAtk = data.attack;
		realDef = data.defense;
		displayAtk = realAtk;
	}

	protected override void joinField() {
		HeroMgr.heroHash[data.type] = this;
	}

	protected override void leaveField() {
		HeroMgr.heroHash.Remove(data.type);
		LevelMgr.deadHeroes.Push(this);
	}

	// A relive pill names the type of the hero it brings back.
	public virtual void onRelive(Message msg) {
		if (isDead && data.type.Equals(msg.data))
			relive();
	}

	public virtual void OnDestroy() {
		if (isListening)
			MsgCenter.instance.removeListener(MsgCenter.CONSUME_ITEM_RELIVE, onRelive);
	}

	public virtual void move(Vector3 pos) {
		if (isDead)
			return;
		setTarget(null);
		movePos = new Vector3(pos.x, pos.y, transform.position.z);
		state = MOVE_STATE;
		playAnim(MOVE_ANIM);
	}

	public virtual void addHp(int num) {
		if (isDead)
			return;
		realHp += num;
		if (realHp > maxHp)
			realHp = maxHp;
		if (realHp <= 0) {
			realHp = 0;
			dead();
		}
	}

	public override void Update() {
		base.Update();
		if (hpBar != null && maxHp > 0)
			hpBar.Value = (float)realHp / maxHp;
	}

	// The weapon part shows the graphics of the weapon in hand.
	public virtual void changeWeapon(string graphicsID) {
		GameObject weapon = pieceAnima == null || pieceAnima.partList == null ? null : pieceAnima.partList["weapon"] as GameObject;
		if (weapon != null && weapon.renderer != null)
			weapon.renderer.material.mainTexture = (Texture)Resources.Load("weapons/" + graphicsID);
	}

	public virtual bool getIsDead() {
		return isDead;
	}

	public virtual bool getIsFreeze() {
		return abnormalState == ABNORMAL_NUM.FREEZE;
	}

	// The SkillData of the skills the hero takes into battle.
	public virtual ArrayList getSkillList() {
		return ((HeroData)data).skillListBattle;
	}

	public override string getTargetTagType() {
		return "Enemy";
	}

	// A tapped hero flashes its highlight.
	public virtual void selecting() {
		highLight();
		Invoke("cancelHighLight", 0.5f);
	}

	public virtual void showLightCircel() {
		foreach (DictionaryEntry entry in HeroMgr.heroHash) {
			Hero hero = (Hero)entry.Value;
			if (hero != this && hero.lightCircel != null)
				hero.lightCircel.SetActiveRecursively(false);
		}
		if (lightCircel != null)
			lightCircel.SetActiveRecursively(true);
	}
}
