/*
 * Acts as the touch target for one raid path. A hit stores raidPath in
 * RaidManager.currentRaidPath, then branches on raid state. While creating a raid, the friend list
 * switches to partner choice. If the player already joined, only a log line is written. While
 * trying the current raid, the path starts only if its entry is a Hashtable holding this user's
 * name and a completeTime of "progress". Otherwise the path starts when its entry equals -1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RaidPathSelection : MonoBehaviour
{
	
	public string raidPath ;
	public FriendList flist ;
	public RaidManager rm ;
	[HideInInspector]
	public RaycastHit outHit ;
	
	// Use this for initialization
	public virtual void  Start (){}
	// Update is called once per frame
	public virtual void  Update ()
	{
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				  if(Physics.Raycast(ray,out outHit)){
					if(outHit.transform == this.gameObject.transform){
						Debug.Log("path "+raidPath+" selected") ;
						// The path is stored even in branches that start nothing.
						RaidManager.currentRaidPath = raidPath ;
						if(RaidManager.isCreatingRaid){
							flist.choosePartnerMode() ;
						}
						else if(RaidManager.participatedCurrentRaid()){
							Debug.Log("you've already had one path") ;
						}
						else if(RaidManager.tryingCurrentRaidPath()){
							// Entries are looked up as "path" plus raidPath. An entry equal to -1
							// is never cast to Hashtable.
							if(!object.Equals(RaidManager.currentRaidInfo["path"+raidPath], -1)){
								Hashtable hash = (Hashtable)RaidManager.currentRaidInfo["path"+raidPath];
							    if(object.Equals(hash["name"], UserInfo.instance.getUserName()) && object.Equals(hash["completeTime"], "progress"))
								     RaidManager.beginPath() ;
								else
									Debug.Log("not your path") ;
							}
							else
								Debug.Log("not your path") ;
						}
						else if(object.Equals(RaidManager.currentRaidInfo["path"+raidPath], -1)){
							RaidManager.beginPath() ;
						}
					}
				}
			}
		}
	}
}
