using System;
using UnityEngine;

/// <summary>
/// An enemy on the field, known to EnemyMgr while alive.
/// </summary>
[Serializable]
public class Enemy : Character
{
	private string enemyKey;

	protected override void joinField() {
		if (enemyKey == null)
			enemyKey = data.type + GetInstanceID();
		EnemyMgr.enemyHash[enemyKey] = this;
	}

	protected override void leaveField() {
		EnemyMgr.enemyHash.Remove(enemyKey);
	}

	// A stunned enemy gets up after two seconds; a dead one is removed after three.
	protected override void AnimaPlayEnd(string animName) {
		base.AnimaPlayEnd(animName);
		if (animName != DEATH_ANIM)
			return;
		if (abnormalState == ABNORMAL_NUM.STUN)
			Invoke("stunToNormal", 2f);
		else
			Invoke("destroyThis", 3f);
	}
}
