using System;
using UnityEngine;

/// <summary>
/// The healer hero: its swing heals the hero it is sent to by its attack value.
/// </summary>
[Serializable]
public class Healer : Hero
{
	// True while the player holds a finger on the healer; it waits meanwhile.
	[NonSerialized]
	public bool isDown;

	public override void Update() {
		if (!isDown)
			base.Update();
	}

	public virtual void startHeal(GameObject obj) {
		moveToTarget(obj);
	}

	public virtual void stopMoving() {
		if (state != MOVE_STATE)
			return;
		movePos = transform.position;
		state = IDLE_STATE;
		playAnim(MOVE_ANIM);
		if (pieceAnima != null)
			pieceAnima.pauseAnima();
	}

	public override void atkAnimaScript() {
		Hero other = target == null ? null : (Hero)target.GetComponent(typeof(Hero));
		if (other != null && !other.isDead)
			other.addHp(realAtk);
	}

	public override string getTargetTagType() {
		return "Player";
	}
}
