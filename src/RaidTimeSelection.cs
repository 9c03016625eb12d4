/*
 * Touching this object stores raidTime in RaidManager.timeLimit and switches the friend list to
 * path selection. Only the first touch, in its Began phase, is tested.
 */
using UnityEngine;

[System.Serializable]
public class RaidTimeSelection : MonoBehaviour
{
	
	
	public int raidTime;
	private Rect rect;
	
	public FriendList Flist;
    
	
	// Use this for initialization
	public virtual void  Start (){}
	
	[HideInInspector]
	public RaycastHit outHit ;
	// Update is called once per frame
	public virtual void  Update ()
	{
		if(Input.touchCount > 0){
		    if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				  if(Physics.Raycast(ray,out outHit)){
					if(outHit.transform == this.gameObject.transform){
						Debug.Log(raidTime+" hours raid selected") ;
						RaidManager.timeLimit = raidTime ;
						Flist.setPathSelectMode() ;
					}
				}
			}
		}
	}
}
