using UnityEngine;

/* 
 * this class is to intialize the game when user 
 * launch the app
 */	
public class OpeningAnima:MonoBehaviour {
	
	
	/// <summary>
	/// Every launch goes straight on to load the static data scene.
	/// </summary>
	public virtual void  Start (){
		GotoProxy.gotoScene("initStaticData");
		
	}
	
	
	public virtual void  Main (){
	}
}
