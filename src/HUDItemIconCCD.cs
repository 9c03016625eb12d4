/*
 * Provides the HUD button for the clear-cooldown item. Awake shows the item count and registers
 * two MsgCenter listeners wrapped in MessageCallable. OnDestroy removes them using new wrappers.
 * skillCDNum is static, so all instances share it, and both consuming the item and destroying the
 * icon reset it to 0. Each frame, Update hit-tests the first touch and calls clearCDHandler only
 * when the player owns the item, the battle is still running and skillCDNum is positive. It then
 * refreshes the icon's visibility.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HUDItemIconCCD : MonoBehaviour
{
	public SpriteText clearCDTxt;
	public PackedSprite clearCDSpt;
	private Rect rect;
	public Boo.Lang.ICallable clearCDHandler;
	
	[NonSerialized]
	public static int skillCDNum;
	
	/// <summary>
	/// Adapts an Action&lt;Message&gt; to Boo.Lang.ICallable. Call passes the first argument as a
	/// Message, or null when no argument is given or it is not a Message.
	/// </summary>
	private class MessageCallable : Boo.Lang.ICallable
	{
		private readonly Action<Message> handler;
		
		public MessageCallable ( Action<Message> handler ){
			this.handler = handler;
		}
		
		public object Call ( object[] args ){
			handler(args != null && args.Length > 0 ? args[0] as Message : null);
			return null;
		}
		
		/// <summary>
		/// Two wrappers are equal when their delegates are equal. So the new wrapper made in
		/// OnDestroy equals the one registered in Awake for the same method on the same instance.
		/// </summary>
		public override bool Equals ( object obj ){
			MessageCallable other = obj as MessageCallable;
			return other != null && object.Equals(other.handler, handler);
		}
		
		public override int GetHashCode (){
			return handler.GetHashCode();
		}
	}
	
	/// <summary>
	/// Only reads skillCDNum: a positive value sets _GrayFactor to 0, and zero or less sets it to
	/// 1.
	/// </summary>
	public virtual void  addSkillCDNum ( Message msg  ){
		if(skillCDNum > 0)
		{
			Debug.Log("skillCDNum > 0 : "+skillCDNum);
			clearCDSpt.gameObject.renderer.material.SetFloat ("_GrayFactor",0);
			
		}
		else
		{
			clearCDSpt.gameObject.renderer.material.SetFloat ("_GrayFactor",1);
		}
		
	}
	
	public virtual void  onConsumeClearCDItem ( Message msg  ){
		skillCDNum = 0;
		UserInfo.instance.consumeClearCDCount(1);
		
		clearCDTxt.Text = ""+UserInfo.instance.getClearCD();
		setClearCDSptState();
		
	}
	
	/// <summary>
	/// The whole icon is hidden once the player has no items left. After the battle ends,
	/// _GrayFactor is forced to 1.
	/// </summary>
	public virtual void  setClearCDSptState (){
		if(UserInfo.instance.getClearCD() > 0)
		{
			this.gameObject.SetActiveRecursively(true);
		}
		else
		{
			this.gameObject.SetActiveRecursively(false);
		}
		if(GData.isBattleEnd)
			clearCDSpt.gameObject.renderer.material.SetFloat ("_GrayFactor",1);
	}
	
	public virtual void  Awake (){
		clearCDTxt.text = ""+UserInfo.instance.getClearCD();
		MsgCenter.instance.addListener(MsgCenter.CONSUME_ITEM_CLEARCD , new MessageCallable(onConsumeClearCDItem));
		MsgCenter.instance.addListener(MsgCenter.SKILL_CD_UPDATE ,new MessageCallable(addSkillCDNum));
		Vector3 min = clearCDSpt.renderer.bounds.min;
		Vector3 max = clearCDSpt.renderer.bounds.max;
		rect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		
		
	}
	
	public virtual void  Start (){
		clearCDSpt.gameObject.renderer.material.SetFloat ("_GrayFactor",1);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		if(Input.touchCount > 0){
		    if(Input.GetTouch(0).phase == TouchPhase.Began){
				Vector2 touchPos = Input.GetTouch(0).position;
			
			    Ray ray = Camera.main.ScreenPointToRay(touchPos);
				RaycastHit outHit = new RaycastHit();
				if (Physics.Raycast(ray, out outHit))
				{
			       	if(outHit.transform.gameObject == this.gameObject)
			       	{
					    // All three conditions must hold, so a tap while no cooldown is pending
					    // does nothing.
					    if(UserInfo.instance.getClearCD() > 0 && !GData.isBattleEnd && skillCDNum>0)
							clearCDHandler.Call( new object[0] );
			       	}
					
				}
			}
		}
		
		
		// Runs every frame, whether or not there was a touch.
		setClearCDSptState();
	}
	
	public virtual void  OnDestroy (){
		skillCDNum = 0;
		MsgCenter.instance.removeListener(MsgCenter.CONSUME_ITEM_CLEARCD , new MessageCallable(onConsumeClearCDItem));
		MsgCenter.instance.removeListener(MsgCenter.SKILL_CD_UPDATE ,new MessageCallable(addSkillCDNum));
		
	}
}
