/*
 * Runs the slide-out navigation bar and keeps a scene history for going back. One toggle button
 * alternates between showNavButtons and hideNavButtons. Each of those moves the bar and disables
 * the toggle until its completion method re-enables it, points it at the opposite call and sets
 * the arrow. Home, Fight, Team and Store load their scene only if it isn't already current, and
 * the last three also record it in the static history that backNavigatingSence pops.
 */
using UnityEngine;
using System.Collections;

/*
 * navigation menu handle navigating between major sences
 * Necessary knowledge:
 * ARROW ROTATION z=180 => expand
 * 
 * ITween.Method Arguments:
 * target: object
 * name of method to call, required
 * hashtable arguments, required
 */
 

	public class NavMenu : MonoBehaviour{
	
		public GameObject navButtons;
		public GameObject navArrow;
		public UIButton switchButton;
		static public string previousScene;
		/// <summary>
		/// Static history shared by all instances and kept across scene loads; oldest first, newest
		/// last, each name held once.
		/// </summary>
		static public ArrayList senceList;
		
		/// <summary>
		/// A name already listed is moved to the end rather than added twice, e.g. [A, B, C] with B
		/// gives [A, C, B].
		/// </summary>
		static public void  SenceStack ( string senceName   ){
			if ( senceList == null ){
				senceList = new ArrayList();
				
			}
			
			if (senceList.Contains(senceName)){
				senceList.Remove(senceName);
				senceList.Add(senceName);
			}else{
				senceList.Add(senceName);
			}
			
			
			


		}
		
		/// <summary>
		/// With fewer than two entries it falls back to the main menu and leaves the list alone.
		/// Otherwise it loads the second-to-last scene and drops the last, so [A, C, B] loads C and
		/// leaves [A, C]. Removing by value hits the last entry because SenceStack keeps names
		/// unique.
		/// </summary>
		static public void  backNavigatingSence (){
			if (senceList==null || senceList.Count<2)
			{
				GotoProxy.fadeInScene(GotoProxy.MAIN_MENU);
				return;
			}
			string prevScene=((string)senceList[senceList.Count-2]);
			int i=senceList.Count-1;
			GotoProxy.fadeInScene(prevScene);	
			senceList.Remove(senceList[i]);
			
		
		}
		
		/// <summary>
		/// Logs the history with a caller tag, or that there is none.
		/// </summary>
		static public void  test ( string type  ){
			if (senceList==null){Debug.Log("senceList is null");return;}
			for (int i=0;i<senceList.Count;i++)
			{
				Debug.Log(type+"-----senceList:"+senceList[i]);
			}
		}
		
		public virtual void  navToHome (){
			
			string currentScene=GotoProxy.getSceneName();
			if( currentScene != GotoProxy.MAIN_MENU )
				GotoProxy.fadeInScene(GotoProxy.MAIN_MENU);
		}
		
		public virtual void  navToFight (){
			string currentScene=GotoProxy.getSceneName();
			if(currentScene!=GotoProxy.MAP)
			{
				SenceStack(GotoProxy.MAP);
				GotoProxy.fadeInScene(GotoProxy.MAP);
			}
			
			
		}
		
		public virtual void  navToTeam (){
			string currentScene=GotoProxy.getSceneName();
			if(currentScene!=GotoProxy.COMBINED_ARMORY)
			{
				SenceStack(GotoProxy.COMBINED_ARMORY);
				GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
			}
			
		}
		
		public virtual void  navToStore (){
			string currentScene=GotoProxy.getSceneName();
			if( currentScene!=GotoProxy.MERCHANT){
				SenceStack(GotoProxy.MERCHANT);
				GotoProxy.fadeInScene(GotoProxy.MERCHANT);
			}
			
		}
		
		/// <summary>
		/// Guests go to login instead; the friend list loads without a current-scene check and is
		/// not added to the history.
		/// </summary>
		public virtual void  navToRaid (){
			if (GData.loggedInAsGuest) {
				InitHomeScreen.jumpToFBLogin();
			} else {
				GotoProxy.fadeInScene(GotoProxy.FRIEND_LIST);
			}
		}
		
		public virtual void  navToRaids (){
		}
		
		/// <summary>
		/// Raid availability is refreshed except on the friend list. Off the map the bar tweens 340
		/// units down in world space over 0.15 s; on the map it snaps to local y -326 and completes
		/// at once.
		/// </summary>
		public virtual void  showNavButtons (){
			string currentScene=GotoProxy.getSceneName();
			if( currentScene != GotoProxy.FRIEND_LIST )ShowOrHideRaidButton();
			Vector3 showNavPosition=new Vector3();
			if(currentScene!=GotoProxy.MAP){
				showNavPosition=transform.position+new Vector3(0,- 340,0);
				iTween.MoveTo(gameObject,iTween.Hash("position",showNavPosition,"easetype","easeInOutQuad",
								"oncomplete","showNavComplete","oncompletetarget",gameObject,
								"time",0.15f));
				switchButton.controlIsEnabled=false;
			}else
			{
				float yForMapBackYellowOutline=-326;
				Vector3 localPosition=transform.localPosition;
				localPosition.y=yForMapBackYellowOutline;
				transform.localPosition=localPosition;
				showNavComplete();
			}
			
			
		}
		
		/// <summary>
		/// Mirror of showNavButtons: 340 units up when off the map, or an instant snap to local y
		/// 100 on it.
		/// </summary>
		public virtual void  hideNavButtons (){
			Vector3 hideNavPosition=new Vector3();
			
			
			if(GotoProxy.getSceneName()!=GotoProxy.MAP){
				hideNavPosition=transform.position+new Vector3(0,340,0);
				iTween.MoveTo(gameObject,iTween.Hash("position",hideNavPosition,"easetype","easeInOutQuad",
								"oncomplete","hideNavComplete","oncompletetarget",gameObject,
								"time",0.15f));
				switchButton.controlIsEnabled=false;
			}else
			{
				
				float yForMapCockpitVerticalHolderMain=100;
				Vector3 localPosition=transform.localPosition;
				localPosition.y=yForMapCockpitVerticalHolderMain;
				transform.localPosition=localPosition;
				hideNavComplete();
			}
			
			
		}
		
		/// <summary>
		/// Darkens to 0.2 grey only the button for the loaded scene and leaves its collider on;
		/// other scenes change nothing.
		/// </summary>
		private void  hideCurrentSceneButton (){
			string currentScene=Application.loadedLevelName;
			if(currentScene==GotoProxy.COMBINED_ARMORY){
				navButtons.transform.Find("Equip").gameObject.renderer.material.SetColor("_Color", new Color(0.2f,0.2f,0.2f,1));
			}
			else if(currentScene==GotoProxy.MAP){ 
				navButtons.transform.Find("Fight").gameObject.renderer.material.SetColor("_Color", new Color(0.2f,0.2f,0.2f,1));
			}
			else if(currentScene==GotoProxy.MERCHANT){ 
				navButtons.transform.Find("Store").renderer.material.SetColor("_Color", new Color(0.2f,0.2f,0.2f,1));
			}
			else if(currentScene==GotoProxy.FRIEND_LIST){ 
				navButtons.transform.Find("Raid").renderer.material.SetColor("_Color", new Color(0.2f,0.2f,0.2f,1));
			}
		
			
			
		}
		
		private void  showNavComplete (){
			switchButton.controlIsEnabled=true;
			switchButton.methodToInvoke="hideNavButtons";
			if(navArrow){
				var rotation=navArrow.transform.rotation;
				rotation.z=0;
				navArrow.transform.rotation=rotation;
			}
		}
		
		private void  hideNavComplete (){
			switchButton.controlIsEnabled=true;
			switchButton.methodToInvoke="showNavButtons";
			if(navArrow){
				var rotation=navArrow.transform.rotation;
				rotation.z=180;
				navArrow.transform.rotation=rotation;
			}
		}
		
		/// <summary>
		/// Begins in the hidden state, so the first toggle press calls showNavButtons.
		/// </summary>
		public virtual void  Start (){
			switchButton.methodToInvoke="showNavButtons";
			if(navArrow){
				var rotation=navArrow.transform.rotation;
				rotation.z=180;
				navArrow.transform.rotation=rotation;
			}
			hideCurrentSceneButton();
			
		}
		
		/// <summary>
		/// Without network, Raid is dimmed to 0.2 and its collider disabled so taps can't hit it;
		/// with network it is 0.5 grey and active again.
		/// </summary>
		public virtual void  ShowOrHideRaidButton (){
			
			var navRaidButtonTransform=navButtons.transform.Find("Raid");
			if(!GData.hasNetwork()){
				navRaidButtonTransform.renderer.material.SetColor("_Color", new Color(0.2f,0.2f,0.2f,1));
				navRaidButtonTransform.collider.enabled=false;
			}
			else{
				navRaidButtonTransform.renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,1));
				navRaidButtonTransform.collider.enabled=true;
			}
		}
		
		public virtual void  tutorial (){
			if (TutorialUI.instance.isInFightTutorial()){

			}
		}
		
		public virtual void  Main (){
		}
	}
