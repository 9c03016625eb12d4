/*
 * A hidden gesture that toggles a staging flag stored in PlayerPrefs. Update polls touches. A
 * press held longer than 3 time units that begins and ends on colliderA sets one flag, and the
 * same on colliderB sets the other, in either order and in separate touches. Once both are set,
 * the flag flips, cached xml, txt and json files are deleted and a restart hint appears; the
 * static shouldCheck then stops all checking for the rest of the run.
 */
using UnityEngine;

public class StagingSwitch:MonoBehaviour {
	

	public GameObject colliderA;
	public GameObject colliderB;
	
	[HideInInspector]
	public GameObject colliderHit;
	[HideInInspector]
	public int touchBeganTime;
	[HideInInspector]
	public RaycastHit outHit;
	
	/// <summary>
	/// Static, so after one switch no instance checks again, even in a reloaded scene.
	/// </summary>
	static private bool shouldCheck=true;
	private bool colliderAEnabled;
	private bool colliderBEnabled;
	public SpriteText restartString;
	
	public virtual void  showRestartHint (){
		restartString.Text="Please restart game";
		
	}
	
	public virtual void  deleteAllXML (){
		// Looks only at top-level files in persistent storage; names match by substring anywhere,
		// not by extension.
		var dir=new System.IO.DirectoryInfo(Application.persistentDataPath);
		System.IO.FileInfo[] info=dir.GetFiles();
		for(int i=0;i<info.Length;i++){
			var filename=info[i].Name;
			if(filename.Contains("xml")||filename.Contains("txt")||filename.Contains("json"))
				System.IO.File.Delete(Application.persistentDataPath+"/"+filename);
		}
	}
	
	public virtual void  enableStaging (){
		PlayerPrefs.SetInt("isStagingEnvironment",1);
		deleteAllXML();
	}
	
	public virtual void  disableStaging (){
		PlayerPrefs.SetInt("isStagingEnvironment",0);
		deleteAllXML();
	}
	
	public virtual void  switchStaging (){
		
		if(stagingEnvironment())
			disableStaging();
		else
			enableStaging();
		
		showRestartHint();
	}
	
	static public bool  stagingEnvironment (){
		
		// A missing key counts as 0, so the default is not staging.
		return PlayerPrefs.GetInt("isStagingEnvironment",0)==1;
	}
	public virtual void  Start (){
	}
	
	public virtual void  detectTouch (){
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase==TouchPhase.Began){
				touchBeganTime=(GData.getSystemCurrentTime());
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

				if ( Physics.Raycast( ray, out outHit ) && outHit.transform==colliderA.transform) {
					 colliderHit=colliderA;	
				}else if ( Physics.Raycast( ray, out outHit ) && outHit.transform==colliderB.transform) {
					 colliderHit=colliderB;
				}else{	
					colliderHit=null; 
				}
			}
		}
		
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase==TouchPhase.Ended){
				//when time is long enough, consider as press
				if(GData.getSystemCurrentTime()-touchBeganTime>3){
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

					if ( Physics.Raycast( ray, out outHit ) && outHit.transform==colliderA.transform ) {
						if(colliderHit==colliderA){
							colliderAEnabled=true;
						}
									
					}else if ( Physics.Raycast( ray, out outHit ) && outHit.transform==colliderB.transform ) {
							if(colliderHit==colliderB){
								colliderBEnabled=true;		
							}
					}else
					{
						colliderHit=null;
					}
				}else{
					// A short touch clears the start time and the remembered collider; flags
					// already set stay set.
					colliderHit=null;
					 touchBeganTime=0;
				}
			}
			
		}
	}
	
	public virtual void  Update (){
		if(shouldCheck){
			detectTouch();
			if(colliderAEnabled&&colliderBEnabled){
				switchStaging();
				shouldCheck=false;
			}
		
		}
		
		
		
		
		
	}
	public virtual void  Main (){
	}
}
