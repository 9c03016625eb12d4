/*
 * Provides the HUD button for the resurrection item. A touch (in Update) or a mouse click (in
 * OnMouseDown) spends one item, pops a hero from LevelMgr.deadHeroes and dispatches
 * CONSUME_ITEM_RELIVE with that hero's type as data. It also advances the resurrection tutorial
 * when that tutorial is active. The icon is hidden when the count reaches 0.
 */
using UnityEngine;

[System.Serializable]
public class HUDItemIconRL : MonoBehaviour
{
	public SpriteText reliveTxt;
	public PackedSprite reliveSpt;
	
	public  virtual void OnMouseDown()
	{
		// A touch is handled in Update; this takes the mouse alone.
		if(Input.touchCount == 0)
			onConsumeReliveItem();

	}
	public virtual void  onConsumeReliveItem (){
		
		// After the battle ends, or with no dead heroes, it returns before any item is spent.
		if(GData.isBattleEnd)
			return;
        if( LevelMgr.deadHeroes == null || LevelMgr.deadHeroes.length <= 0 )
			return ;
		// The count and icon state are updated before the hero is popped and the message sent.
		UserInfo.instance.consumeReliveCount(1);
		reliveTxt.Text = ""+UserInfo.instance.getRelive();
		setreliveSptState();
		Hero hero = (Hero)LevelMgr.deadHeroes.pop() ;
		Message msg = new Message(MsgCenter.CONSUME_ITEM_RELIVE , this );
		msg.data = hero.data.type ;
		MsgCenter.instance.dispatch(msg);
		if (TutorialUI.instance.isInReserrectionTutorial())
		{
			TutorialUI.instance.resurrectionStep3();
		}
	}
	
	public virtual void  setreliveSptState (){
		if(UserInfo.instance.getRelive() > 0)
		{
			this.gameObject.SetActiveRecursively(true);
		}
		else
		{
			this.gameObject.SetActiveRecursively(false);
		}
	}
	
	
	public virtual void  Awake (){
		reliveTxt.text = ""+UserInfo.instance.getRelive();
		setreliveSptState();
		
	}
	public virtual void  Start (){
		
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// Only the first touch, in its Began phase, is tested against this object's collider.
		if(Input.touchCount > 0){
		    if(Input.GetTouch(0).phase == TouchPhase.Began){
				Vector2 touchPos = Input.GetTouch(0).position;
			
			    Ray ray = Camera.main.ScreenPointToRay(touchPos);
				RaycastHit outHit = new RaycastHit();
				if (Physics.Raycast(ray, out outHit))
				{
			       	if(outHit.transform.gameObject == this.gameObject)
			       	{
					     onConsumeReliveItem();
			       	}
					
				}
			}
		}
	}
	
	public virtual void  OnDestroy (){
	}
}
