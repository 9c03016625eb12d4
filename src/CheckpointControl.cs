/*
 * Makes a level marker on the map respond to clicks and taps, deciding whether the level given by
 * type can be started and which scene to enter. Both OnMouseDown and the touch raycast in Update
 * end in fingerDownHandler. That handler sets GData.currentLevel to type+1 and checks the planet's
 * chapter list in MapMgr.mapManager for cleared earlier levels. It then fades into the battle
 * scene or the asset loading scene, or dispatches an energy message.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CheckpointControl : MonoBehaviour
{
	
    private GameObject obj;
    private Rect rect;
    public int type;
    private RaycastHit outHit;
    public virtual void  Awake ()
    {
		
    }
    public virtual void  Start ()
    {
		obj = (GameObject)MapMgr.planetObj[type];
		rect = GData.get2DRect(obj);
    }
    public virtual void  fingerDownHandler ()
    {
		print("this.type:"+type);
		GData.currentLevel = type+1;
		if(GData.currentLevel == 1){
			if(TutorialUI.instance.isInHireTutorial())
			{
			}
		}
	
		var planetKey = GData.currentPlanet;
	
		var chapterList = (ArrayList)MapMgr.mapManager[planetKey];
		bool isLock = false;
		// isLock ends true only if every earlier level is cleared, with index 7 exempt; for
		// example, type 3 with levels 0-2 cleared gives true, and any one of them uncleared gives
		// false.
		for (int i=0; i<type; i++) {
			var checkpoint = (Checkpoint)chapterList[i];
			if (checkpoint.getIsClear() != true && i!=7) {
				isLock = false;
				break;
			}else {
				isLock = true;	
			}
		}
	
		if (type == 0) isLock = true;
	
		// Same as type < chapterList.Count, so a marker beyond the list does nothing; when
		// isDifficultyReduce is not true the battle starts without any of the isLock checks.
		if (GData.currentLevel-1 < chapterList.Count ) {
			var checkpoint = MapMgr.getCheckpoint();
			if (MapMgr.isDifficultyReduce != true) {
				GotoProxy.fadeInScene(GotoProxy.BATTLESCENE); 
			}else {
				if (isLock){
					// A level not landed on yet asks for its fuel first (Energy).
					if (!checkpoint.getIsLock()) {
						MsgCenter.instance.dispatch(new Message(Energy.ENERGY_NULL, this));
						return;
					}
					if (!LevelMgr.checkLevelResource(GData.currentLevel,GData.currentPlanet)) {
						
						GData.isGotoBattleDLC = true;
						CacheMgr.instance.downloadHighPriorityRes();
						GotoProxy.fadeInScene(GotoProxy.LOADING_ASSETS);
					}else{
						GotoProxy.fadeInScene(GotoProxy.BATTLESCENE); 
					}
				}//if (isLock)
	
			}//if (MapMgr.isDifficultyReduce != true) 
	
		}//if (GData.currentLevel-1 < chapterList.Count ) 
    }
    public virtual void  OnMouseDown ()
    {
		fingerDownHandler ();
    }
    public virtual void  Update ()
    {
		if (Input.touchCount > 0) {
			Vector3 inPts; 
			Ray ray;
		
			if (Input.GetTouch (0).phase == TouchPhase.Began) { //click start
			
				inPts = Input.GetTouch (0).position;
				ray = Camera.main.ScreenPointToRay (inPts);
			
				if (Physics.Raycast (ray, out outHit)) {
					// Instance IDs are compared so that only the marker hit by the ray responds,
					// although every marker runs this raycast.
					if (( outHit.transform.gameObject).GetInstanceID() == gameObject.GetInstanceID()) {
						fingerDownHandler ();		
					}
				}			
			}		
		}
    }
}
