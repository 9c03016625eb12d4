/*
 * Drives in-game tutorials from a single shared instance. A state string names the active
 * tutorial, and PlayerPrefs keys record which tutorials have started, so isShowTutorial stops
 * offering them. Scene code calls the numbered step methods in order. Steps show Alert dialogs,
 * highlight objects by placing a black mask and moving the objects between it and the camera, and
 * spawn bouncing arrows at given points. Each step clears the mask and arrows of the step before
 * it, and the skill sequence passes objects between steps through the shared objArr and posZ
 * arrays.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TutorialUI
{
    public static TutorialUI instance = new TutorialUI();
    public static string HIRE = "HIRE_TUTORIAL";
    public static string SKILL = "SKILL_TUTORIAL";
    public static string FIGHT = "FIGHT_TUTORIAL";
    public static string CHANCEBOX = "CHANCEBOX_TUTORIAL";
    public static string BOX_KEY = "BOX_KEY";
    public static string FUEL = "FUEL_TUTORIAL";
    public static string RAID = "RAID_TUTORIAL";
    public static string EQUIP = "EQUIP_TUTORIAL";
    public static string USE_RESURRECTION = "RESURRECTION_TUTORIAL";
    
    /// <summary>
    /// Names the active tutorial, or is empty when none is active. The is...Tutorial checks compare
    /// against it, and each sequence's final step resets it to empty.
    /// </summary>
    private string state = "";
    private int step = 1;
    private int maxStep = 1;
    
	/// <summary>
	/// Holds the arrows spawned by the latest arrowPointsTo or arrowPointsTo1 call. Each call
	/// replaces the list, so clearPreStepArrows only reaches that latest batch.
	/// </summary>
	private Array preArrowAry = new Array();
	/// <summary>
	/// clearBlackMask and clearBlackMask1 destroy only the mask held here, which is the one from
	/// the latest highlight call.
	/// </summary>
	private GameObject preBlackmask;

	private GameObject preObj;
	
	/// <summary>
	/// objArr holds the objects raised by the latest highlight call, and posZ holds their original
	/// local z values at matching indices. clearBlackMask1 reads them pairwise to put each object
	/// back.
	/// </summary>
	private Array objArr = new Array();
	private Array posZ = new Array();

	/// <summary>
	/// The constructor is private, so the static instance is the only one and holds all tutorial
	/// state.
	/// </summary>
	private TutorialUI()
	{
	}

	//Tutorial User Interface...
	public void useUITtrl()
	{
		// Enables the tutorial system as a whole. needUITtrl checks only that this key exists, so
		// any stored value counts.
		PlayerPrefs.SetString("TutorialUI", "1");
	}

	public bool needUITtrl()
	{
		return PlayerPrefs.HasKey("TutorialUI");
	}

    public bool isShowTutorial(string tutorialType)
    {
        Debug.Log("??>>>needUITtrl() :" + needUITtrl());
        // Returns true only when the tutorial system is enabled and this tutorial's key has not
        // been written. The start methods and showDialog(type, tip) write such keys, after which
        // this returns false for that type.
        return needUITtrl() && !PlayerPrefs.HasKey(tutorialType);
    }

    public bool isInReserrectionTutorial()
    {
        return state.Equals(USE_RESURRECTION);
    }
    public void startResurrectionTutorial()
    {
        state = USE_RESURRECTION;
        step = 1;
        maxStep = 2;
        // Writing the key at start makes isShowTutorial(USE_RESURRECTION) false from now on.
        PlayerPrefs.SetInt(USE_RESURRECTION, 1);
    }
    public void resurrectionStep1(Boo.Lang.ICallable func)
    {
        showDialog("What just happened? One of your characters died! Touch the red Resurrection Pill icon at the top of the screen to bring him back to life!", func);
    }
    public void resurrectionStep2(Array vc2Ary)
    {
        // Direction 0 places each arrow above its point, pointing down.
        arrowPointsTo(0, vc2Ary);
    }
    public void resurrectionStep3()
    {
        clearPreStepArrows(); //clear prev tips...
        state = "";
    }

    public bool isInSkillTutorial()
    {
        return state.Equals(SKILL);
    }

    public void startSkillTutorial()
    {
        // CombinedArmoryManager.Start reads this state to open the skill panel instead of the
        // armory.
        state = SKILL;
        step = 1;
        maxStep = 9;
        PlayerPrefs.SetInt(SKILL, 1);		
    }

    // select character skill...
    public void skillStep1(Boo.Lang.ICallable func)
    {
        showDialog("One of your characters just reached level 5!  You can now learn a new skill in the Train Skills menu in the Your Team screen!", func);
        TrackDMgr.instance.fueStep(34, "gotoSkillScene");
    }

    public void skillStep2_1()
    {
        showDialog("Congrats! Looks like you've mastered skill learning on your own. Go out there already and fight your way through the outer space!");
        // Clearing state here ends the skill tutorial at this step.
        state = "";
    }
    
    public void skillStep3_1(System.Action func)
    {
        showDialog("You can now choose between two of this character's passive skills.  Tap one.", new Callback(func));
        TrackDMgr.instance.fueStep(35, "select skill");
    }
    public void skillStep3_2(Array objAry, Array vc2Ary)
    {
        // Raises the given objects in front of a mask at camera z + 100 and points direction-3
        // arrows at each point. skillStep4_1 and skillStep4_2 act only if exactly two objects were
        // passed here.
        highLightObj1(objAry);
        arrowPointsTo(3, vc2Ary);
    }
    public void skillStep4_1(Boo.Lang.ICallable func)
    {
        TrackDMgr.instance.fueStep(36, "click learn button");
        // The length check passes only after skillStep3_2 has highlighted two objects and before
        // skillStep4_2 adds a third, so a repeated call does nothing. clearBlackMask1 restores the
        // objects' z but leaves objArr filled, which skillStep4_2 relies on.
        if(objArr.length == 2){
    		clearBlackMask1();
    		clearPreStepArrows(); //clear prev tips...
    		
    		showDialog("Now click \"Learn\" on the skill you want.", func);
        }
    }
    public void skillStep4_2(Array objAry, Array vc2Ary)
    {
    	if(objArr.length == 2){
       		// Moves the last element of objAry onto objArr, giving three objects. objArr is the
       		// same array highLightObj1 received, so the caller's array grows too. highLightObj1
       		// then records fresh z values for all three; the first two were already restored in
       		// skillStep4_1.
       		objArr.Push(objAry.Pop() );
           	highLightObj1(objArr);
	        arrowPointsTo(1, vc2Ary);
    	}
    }
	public void skillStep5_1()
    {
        TrackDMgr.instance.fueStep(37, "click train or implant", true);
		// Restores every object raised in skillStep4_2 before the arrays are emptied below. If
		// this ran after Clear, the objects would stay at the raised z.
		clearBlackMask1();
		clearPreStepArrows(); //clear prev tips...
		
    	showDialog("Here you can choose to train the skill over time, or learn it instantly!");
        state = "";
        // Clear empties the same Array instance the caller passed to the highlight calls.
        objArr.Clear();
        posZ.Clear();
    }
    
    ////////////////////////
    // hire this hero...
    ////////////////////////
    public bool isInHireTutorial()
    {
        // Returns false in every case, whatever startHireTutorial stored in state.
        return false;
    }

    public bool isInFightTutorial()
    {
        return state.Equals(FIGHT);
    }

    public void startHireTutorial()
    {
        state = HIRE;
        step = 1;
        maxStep = 5;
        PlayerPrefs.SetInt(HIRE, 1);
    }

    public void showHireTutorial()
    {
        // The call that finds step at 5 ends the hire tutorial, and step still increments to 6.
        // After startHireTutorial, this is the fifth call.
        if (step == 5)
            state = "";
        step++;
    }
	////////////////////////////
	// highlight game object..
	////////////////////////////
	public void highLightObj1(Array objAry)
	{
		// Keeps a reference to the caller's array, not a copy, so later Push or Clear on objArr
		// affects that array.
		objArr = objAry;
		GameObject blackMask = Resources.Load("widgets/blackMask") as GameObject;
		GameObject blackmask = Object.Instantiate(blackMask) as GameObject;
		
		// The mask sits 100 units past the camera's z, and each object below is set 2 units before
		// it, at camera z + 98, which is between camera and mask. For example, a camera at z -100
		// puts the mask at 0 and the objects at -2.
		float tarZ = Camera.mainCamera.transform.position.z + 100;
		Vector3 tarPos = blackmask.transform.position;
		tarPos.z = tarZ;
		blackmask.transform.position = tarPos;
		preBlackmask = blackmask;
		
		posZ.Clear();
		for(int i=0; i<objAry.length; i++){
			GameObject obj = (GameObject)objAry[i];
			// Local z is saved but world z is changed. clearBlackMask1 writes the saved value back
			// as local z, so posZ indices must match objArr.
			posZ.Push(obj.transform.localPosition.z);
		
	        float para = blackmask.transform.position.z - 2;
	        Vector3 tar = obj.transform.position;
	        tar.z = para;
	        obj.transform.position = tar;
		}
	}
	////////////////////////////
	// highlight game object..
	////////////////////////////
	public void highLightObj(Array objAry)
	{
		objArr = objAry;
		GameObject blackMask = Resources.Load("widgets/blackMask") as GameObject;
		GameObject blackmask = Object.Instantiate(blackMask) as GameObject;
		
		// Works like highLightObj1, but the mask is only 10 units past the camera, so objects land
		// at camera z + 8.
		float tarZ = Camera.mainCamera.transform.position.z + 10;	
		Vector3 tarPos = blackmask.transform.position;
		tarPos.z = tarZ;
		blackmask.transform.position = tarPos;
		preBlackmask = blackmask;
		
		posZ.Clear();
		for(int i=0; i<objAry.length; i++){
			GameObject obj = (GameObject)objAry[i];
			posZ.Push(obj.transform.localPosition.z);
		
	        float para = blackmask.transform.position.z - 2;
	        Vector3 tar = obj.transform.position;
	        tar.z = para;
	        obj.transform.position = tar;
		}
	}
	////////////////////////////
	// arrow direction...
	// 0 : From Up to Down
	// 1 : From Left to Right
	// 2 : From Down to Up
	// 3 : From Right to Left
	////////////////////////////
	public void arrowPointsTo(int dir, Array vc2Ary)
	{
    	// Replacing the list leaves arrows from an earlier call out of clearPreStepArrows' reach.
    	preArrowAry = new Array();
		for(int i=0; i<vc2Ary.length; i++){
			GameObject tutorialArrow = Resources.Load("widgets/tutorialArrow") as GameObject;
			GameObject arrow = Object.Instantiate(tutorialArrow) as GameObject;

			preArrowAry.Push(arrow);

			// Each entry must be a boxed Vector2; any other type makes this cast throw.
			Vector2 vc2 = (Vector2)vc2Ary[i];
	        if(dir == 0){
	            arrow.transform.eulerAngles = new Vector3(0,0,90);
		        float X = vc2.x;
		        Vector3 posX = arrow.transform.position;
	            posX.x = X;
	            arrow.transform.position = posX;

	            // For example, point (100, 200) gives an arrow rotated 90 degrees at (100, 240),
	            // tweened toward y 200 over 0.5 seconds. The other directions start 40 units to
	            // the left (1), below (2) or right (3) and tween back along x or y to the point.
	            float Y = vc2.y + 40;
	            Vector3 posY = arrow.transform.position;
	            posY.y = Y;
	            arrow.transform.position = posY;
	            
				iTween.MoveTo(arrow, iTween.Hash("y", vc2.y, "time", 0.5f, "LoopType", "pingPong", "easetype", "linear"));
	            
	        }else if(dir == 1){
	            arrow.transform.eulerAngles = new Vector3(0,0,0);
	            
		        float X = vc2.x - 40;
		        Vector3 posX = arrow.transform.position;
	            posX.x = X;
	            arrow.transform.position = posX;

	            float Y = vc2.y;
	            Vector3 posY = arrow.transform.position;
	            posY.y = Y;
	            arrow.transform.position = posY;
	            
				iTween.MoveTo(arrow, iTween.Hash("x", vc2.x, "time", 0.5f, "LoopType", "pingPong", "easetype", "linear"));
				
	        }else if(dir == 2){
	            arrow.transform.eulerAngles = new Vector3(0,0,-90);

		        float X = vc2.x;
		        Vector3 posX = arrow.transform.position;
	            posX.x = X;
	            arrow.transform.position = posX;

	            float Y = vc2.y - 40;
	            Vector3 posY = arrow.transform.position;
	            posY.y = Y;
	            arrow.transform.position = posY;
	        iTween.MoveTo(arrow, iTween.Hash("y", vc2.y, "time", 0.5f, "LoopType", "pingPong", "easetype", "linear"));
	            
	        }else{//3 could be use...
	            arrow.transform.eulerAngles = new Vector3(0,0,180);

		        float X = vc2.x + 40;
		        Vector3 posX = arrow.transform.position;
	            posX.x = X;
	            arrow.transform.position = posX;

	            float Y = vc2.y;
	            Vector3 posY = arrow.transform.position;
	            posY.y = Y;
	            arrow.transform.position = posY;
	        iTween.MoveTo(arrow, iTween.Hash("x", vc2.x, "time", 0.5f, "LoopType", "pingPong", "easetype", "linear"));
	            
	        }
	        
	        // Arrows sit at camera z + 8. That is nearer than both masks (+10 and +100) and at the
	        // same z as objects raised by highLightObj.
	        float M = Camera.mainCamera.transform.position.z + 8;
	        Vector3 tar = arrow.transform.position;
	        tar.z = M;
	        arrow.transform.position = tar;
		}
    }
	public void arrowPointsTo1(int dir, Array vc2Ary)
	{
    	// Lays out arrows like arrowPointsTo, but entries are Vector3 and each arrow's z comes
    	// from its point's z instead of the camera.
    	preArrowAry = new Array();
		for(int i=0; i<vc2Ary.length; i++){
			GameObject tutorialArrow = Resources.Load("widgets/tutorialArrow") as GameObject;
			GameObject arrow = Object.Instantiate(tutorialArrow) as GameObject;

			preArrowAry.Push(arrow);

			Vector3 vc2 = (Vector3)vc2Ary[i];
	        if(dir == 0){
	            arrow.transform.eulerAngles = new Vector3(0,0,90);
		        float X = vc2.x;
		        Vector3 posX = arrow.transform.position;
	            posX.x = X;
	            arrow.transform.position = posX;

	            float Y = vc2.y + 40;
	            Vector3 posY = arrow.transform.position;
	            posY.y = Y;
	            arrow.transform.position = posY;
	            
				iTween.MoveTo(arrow, iTween.Hash("y", vc2.y, "time", 0.5f, "LoopType", "pingPong", "easetype", "linear"));
	        }else if(dir == 1){
	            arrow.transform.eulerAngles = new Vector3(0,0,0);
	            
		        float X = vc2.x - 40;
		        Vector3 posX = arrow.transform.position;
	            posX.x = X;
	            arrow.transform.position = posX;

	            float Y = vc2.y;
	            Vector3 posY = arrow.transform.position;
	            posY.y = Y;
	            arrow.transform.position = posY;
	            
				iTween.MoveTo(arrow, iTween.Hash("x", vc2.x, "time", 0.5f, "LoopType", "pingPong", "easetype", "linear"));
	        }else if(dir == 2){
	            arrow.transform.eulerAngles = new Vector3(0,0,-90);

		        float X = vc2.x;
		        Vector3 posX = arrow.transform.position;
	            posX.x = X;
	            arrow.transform.position = posX;

	            float Y = vc2.y - 40;
	            Vector3 posY = arrow.transform.position;
	            posY.y = Y;
	            arrow.transform.position = posY;
	        	iTween.MoveTo(arrow, iTween.Hash("y", vc2.y, "time", 0.5f, "LoopType", "pingPong", "easetype", "linear"));
	        }else{//3 could be use...
	            arrow.transform.eulerAngles = new Vector3(0,0,180);

		        float X = vc2.x + 40;
		        Vector3 posX = arrow.transform.position;
	            posX.x = X;
	            arrow.transform.position = posX;

	            float Y = vc2.y;
	            Vector3 posY = arrow.transform.position;
	            posY.y = Y;
	            arrow.transform.position = posY;
	        	iTween.MoveTo(arrow, iTween.Hash("x", vc2.x, "time", 0.5f, "LoopType", "pingPong", "easetype", "linear"));
	        }
            
	        // A point whose x is exactly -548 gets an arrow scaled to 0.3 on x and y; z scale is
	        // unchanged.
	        if(vc2.x == -548){
	        	float a = 0.3f;
	        	Vector3 vec3 = arrow.transform.localScale;
	        	vec3.x = a;
	        	arrow.transform.localScale = vec3;

	        	float b = 0.3f;
	        	Vector3 vec31 = arrow.transform.localScale;
	        	vec31.y = b;
	        	arrow.transform.localScale = vec31;
	        }
	        float M = vc2.z;
	        Vector3 tar = arrow.transform.position;
	        tar.z = M;
	        arrow.transform.position = tar;
		}
    }

	private void clearBlackMask()
	{
		// Unity's bool test is false for a destroyed object, so a mask that is already gone is
		// skipped.
		if(preBlackmask){
			Object.Destroy(preBlackmask);
		}
	}
	private void clearBlackMask1()
	{
		if(preBlackmask){
			Object.Destroy(preBlackmask);
		}
		// Restores each highlighted object's saved local z by index. The highlight methods fill
		// posZ from the same array they store in objArr, so the lengths match.
		for(int i=0; i<objArr.length; i++){
			GameObject obj = (GameObject)objArr[i];
			float posZ = (float)this.posZ[i];
	        Vector3 tar = obj.transform.localPosition;
	        tar.z = posZ;
	        obj.transform.localPosition = tar;
		}
	}
	////////////////////////
	// clear arrows...
	////////////////////////
	private void clearPreStepArrows()
	{
        // Arrows already destroyed test false and are skipped. The list itself is not emptied and
        // keeps its entries until the next arrowPointsTo or arrowPointsTo1 call replaces it.
        for(int i=0; i<preArrowAry.length; i++){
        	GameObject arrow = (GameObject)preArrowAry[i];
        	if(arrow)
	        	Object.Destroy(arrow);
        }
	}
	/////////////////////
	//dialog的内容显示
	/////////////////////
	public void showDialog(string tip, Boo.Lang.ICallable func)
	{
	    Alert.show(tip, func, 1);
	}
	public void showDialog(string tip)
	{
	    Alert.show(tip);
	}
	public void showDialog(string type, string tip)
	{
		// Marks this tutorial type as seen before showing the dialog, so isShowTutorial(type)
		// becomes false.
		PlayerPrefs.SetInt(type, 1);
	    Alert.show(tip);
	}
}
