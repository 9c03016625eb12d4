/*
 * Enemy whose death plays the death animation, stops its tweens, disables its collider and
 * dispatches a hero-dead message carrying its data type.
 */
using UnityEngine;

[System.Serializable]
public class enemyPriest : Enemy {
	
	public bool isInvincible=false;
	public bool isRebound=false;
	
	public override void Awake(){
		base.Awake();
		
		atkAnimKeyFrame = 12;		
	}	
	override protected	void dead() {
		// Guard makes repeated death calls no-ops, so the message is dispatched only once.
		if(isDead) return;
		// Cancels an attack in progress before switching to the dead state.
		if(state==ATK_STATE)cancelAtk();		
		if(stunEft)Destroy(stunEft);
		state=DEAD_STATE;
		isDead=true;
		data.isDead=true;
		playAnim(Character.DEATH_ANIM);	
		iTween.Stop(this.gameObject);
		this.gameObject.collider.enabled=false;
		
		characterDeadMsg();				
		
	}
	
	public override void atkAnimaScript() {
		MusicManager.playEffectMusic("atk_enemy");
		base.atkAnimaScript();
		
	}
	
	override protected void characterDeadMsg() {
		Message msg = new Message(MsgCenter.COPY_HERO_DEAD, this);		
		msg.data =data.type;		
		MsgCenter.instance.dispatch(msg);				
	}
}
