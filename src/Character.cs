using System;
using UnityEngine;

/// <summary>
/// A hero or an enemy on the field. It walks to a point, or chases its target and attacks it once
/// in range: each swing plays "Attack" and hits at atkAnimKeyFrame. It dies when its hp runs out.
/// </summary>
[Serializable]
public class Character : MonoBehaviour
{
	public enum ABNORMAL_NUM { NORMAL, STUN, FREEZE }

	public const string IDLE_STATE = "IDLE_STATE";
	public const string MOVE_STATE = "MOVE_STATE";
	public const string ATK_STATE = "ATK_STATE";
	public const string DEAD_STATE = "DEAD_STATE";
	// Casting a skill: the character stands still for CAST_TIME seconds.
	public const string CAST_STATE = "CAST_STATE";
	const float CAST_TIME = 0.5f;
	public const string MOVE_ANIM = "Move";
	public const string ATTACK_ANIM = "Attack";
	public const string DEATH_ANIM = "Death";

	// Reach of a character whose data gives no range.
	public static float MELEE_RANGE = 80f;

	public GameObject model;
	public PieceAnimation pieceAnima;
	// Shown while the character is the target under the player's finger.
	public GameObject highLightObj;
	// The frame of "Attack" that hits; 0 or past the end hits on the last frame.
	public int atkAnimKeyFrame;

	[NonSerialized]
	public CharacterData data;
	[NonSerialized]
	public ABNORMAL_NUM abnormalState = ABNORMAL_NUM.NORMAL;
	[NonSerialized]
	public GameObject stunEft;
	[NonSerialized]
	public string state = IDLE_STATE;
	[NonSerialized]
	public bool isDead;
	[NonSerialized]
	public bool isEnlarged;
	[NonSerialized]
	public bool isPlayAtkAnim;
	[NonSerialized]
	public int realHp;
	[NonSerialized]
	public int realAtk;
	[NonSerialized]
	public int realDef;
	// Chance of a double hit, in percent.
	[NonSerialized]
	public int realCStk;
	// Walking speed, in units a second.
	[NonSerialized]
	public float realMspd;

	protected int maxHp;
	// Seconds between two swings.
	protected float realAspd;
	protected float atkRange = MELEE_RANGE;
	protected GameObject target;
	protected Vector3 movePos;
	private float atkCD;
	private float castLeft;
	private bool onField;

	public virtual void Awake() {
		if (pieceAnima != null)
			pieceAnima.character = this;
		cancelHighLight();
	}

	public virtual void initData(CharacterData characterData) {
		data = characterData;
		data.isDead = false;
		isDead = false;
		initProperty();
		realHp = maxHp;
		state = IDLE_STATE;
		standStill();
		if (!onField) {
			onField = true;
			joinField();
		}
	}

	// Sets the real values from data.
	protected virtual void initProperty() {
		maxHp = data.maxHp;
		realAtk = data.attack;
		realDef = data.defense;
		realCStk = data.cstk;
		realMspd = data.moveSpeed;
		realAspd = data.attackSpeed;
		if (data.range > 0)
			atkRange = data.range;
	}

	// Enters the list of characters on the field; leaveField leaves it.
	protected virtual void joinField() {
	}

	protected virtual void leaveField() {
	}

	public virtual void Update() {
		if (data == null)
			return;
		if (isDead) {
			// Leaving here also covers subclasses whose dead() does not call this one.
			if (onField) {
				onField = false;
				leaveField();
			}
			return;
		}
		if (abnormalState != ABNORMAL_NUM.NORMAL)
			return;
		if (atkCD > 0)
			atkCD -= Time.deltaTime;
		if (state == CAST_STATE) {
			castLeft -= Time.deltaTime;
			if (castLeft > 0)
				return;
			state = IDLE_STATE;
		}
		if (target != null) {
			fight();
		}
		else if (state == MOVE_STATE && moveStep(movePos)) {
			state = IDLE_STATE;
			standStill();
		}
	}

	private void fight() {
		Character other = (Character)target.GetComponent(typeof(Character));
		if (other == null || other.isDead) {
			setTarget(null);
			standStill();
			return;
		}
		Vector3 pos = transform.position;
		Vector3 targetPos = target.transform.position;
		float dx = targetPos.x - pos.x;
		float dy = targetPos.y - pos.y;
		if (Mathf.Sqrt(dx * dx + dy * dy) > atkRange) {
			// A swing already started is finished before chasing on.
			if (isPlayAtkAnim)
				return;
			if (state != MOVE_STATE) {
				state = MOVE_STATE;
				playAnim(MOVE_ANIM);
			}
			moveStep(targetPos);
		}
		else {
			state = ATK_STATE;
			if (!isPlayAtkAnim && atkCD <= 0) {
				atkCD = realAspd;
				isPlayAtkAnim = true;
				playAnim(ATTACK_ANIM);
			}
		}
	}

	// Walks towards dest on x and y; true once there.
	private bool moveStep(Vector3 dest) {
		Vector3 pos = transform.position;
		float dx = dest.x - pos.x;
		float dy = dest.y - pos.y;
		float dist = Mathf.Sqrt(dx * dx + dy * dy);
		float step = realMspd * Time.deltaTime;
		if (dist <= step) {
			transform.position = new Vector3(dest.x, dest.y, pos.z);
			return true;
		}
		transform.position = new Vector3(pos.x + dx / dist * step, pos.y + dy / dist * step, pos.z);
		return false;
	}

	// The first frame of Move is the standing pose.
	private void standStill() {
		playAnim(MOVE_ANIM);
		if (pieceAnima != null)
			pieceAnima.pauseAnima();
	}

	public virtual void playAnim(string animName) {
		if (pieceAnima != null)
			pieceAnima.playAnima(animName);
	}

	// Called by pieceAnima on each frame of an action.
	public virtual void animaFrame(string animName, int frame, int frameCount) {
		int hitFrame = atkAnimKeyFrame > 0 && atkAnimKeyFrame < frameCount ? atkAnimKeyFrame : frameCount;
		if (animName == ATTACK_ANIM && isPlayAtkAnim && frame == hitFrame)
			atkAnimaScript();
	}

	// Called by pieceAnima when an action other than Move ends.
	public virtual void animaEnd(string animName) {
		AnimaPlayEnd(animName);
	}

	protected virtual void AnimaPlayEnd(string animName) {
		if (animName == ATTACK_ANIM) {
			isPlayAtkAnim = false;
			standStill();
		}
		else if (animName == DEATH_ANIM && pieceAnima != null) {
			pieceAnima.pauseAnima();
		}
	}

	// The hit of a swing: the target loses atk minus its def, at least 1, doubled on a critical.
	public virtual void atkAnimaScript() {
		Character other = target == null ? null : (Character)target.GetComponent(typeof(Character));
		if (other == null || other.isDead)
			return;
		int damage = realAtk - other.realDef;
		if (damage < 1)
			damage = 1;
		if (UnityEngine.Random.Range(0, 100) < realCStk)
			damage *= 2;
		other.hurt(damage, gameObject);
	}

	public virtual void hurt(int damage, GameObject attacker) {
		if (isDead)
			return;
		realHp -= damage;
		// An idle character strikes back at whoever hits it, if that is its kind of target.
		if (target == null && state == IDLE_STATE && attacker != null && attacker.tag == getTargetTagType())
			setTarget(attacker);
		if (realHp <= 0) {
			realHp = 0;
			dead();
		}
	}

	protected virtual void dead() {
		if (isDead)
			return;
		if (state == ATK_STATE)
			cancelAtk();
		if (stunEft)
			Destroy(stunEft);
		target = null;
		state = DEAD_STATE;
		isDead = true;
		data.isDead = true;
		playAnim(DEATH_ANIM);
		iTween.Stop(gameObject);
		if (gameObject.collider)
			gameObject.collider.enabled = false;
		characterDeadMsg();
	}

	protected virtual void characterDeadMsg() {
		MsgCenter.instance.dispatch(new Message(MsgCenter.FALL_DOWN, this));
	}

	// Back on the field with full hp.
	public virtual void relive() {
		isDead = false;
		data.isDead = false;
		realHp = maxHp;
		abnormalState = ABNORMAL_NUM.NORMAL;
		target = null;
		isPlayAtkAnim = false;
		state = IDLE_STATE;
		if (gameObject.collider)
			gameObject.collider.enabled = true;
		standStill();
		if (!onField) {
			onField = true;
			joinField();
		}
	}

	// Run by name once a stun (shown with the Death action) is over.
	public virtual void stunToNormal() {
		abnormalState = ABNORMAL_NUM.NORMAL;
		if (stunEft)
			Destroy(stunEft);
		if (isDead)
			relive();
		else
			standStill();
	}

	// Run by name a while after the Death action.
	public virtual void destroyThis() {
		Destroy(gameObject);
	}

	public virtual void cast() {
		cancelAtk();
		state = CAST_STATE;
		castLeft = CAST_TIME;
	}

	public virtual void cancelAtk() {
		if (isPlayAtkAnim) {
			isPlayAtkAnim = false;
			standStill();
		}
		if (state == ATK_STATE)
			state = IDLE_STATE;
	}

	// The tag of what this character attacks.
	public virtual string getTargetTagType() {
		return "Player";
	}

	public virtual void setTarget(GameObject obj) {
		if (obj == null)
			cancelAtk();
		target = obj;
	}

	public virtual GameObject getTarget() {
		return target;
	}

	public virtual void moveToTarget(GameObject obj) {
		setTarget(obj);
		if (isDead)
			return;
		cancelAtk();
		state = MOVE_STATE;
		playAnim(MOVE_ANIM);
	}

	public virtual string getState() {
		return state;
	}

	public virtual void highLight() {
		if (highLightObj != null)
			highLightObj.SetActiveRecursively(true);
	}

	public virtual void cancelHighLight() {
		if (highLightObj != null)
			highLightObj.SetActiveRecursively(false);
	}
}
