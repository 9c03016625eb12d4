/*
 * Runs the startup sequence: initializes saves and difficulty, sets platform and screen-shape
 * flags, starts a tracking session and object if none exist, marks new users, then loads the
 * asset-loading scene.
 */
using UnityEngine;
using System;

[System.Serializable]
public class InitStaticData : MonoBehaviour
{
	public GameObject trackPrb;
   	public virtual void Start () {
   		SaveGameManager.instance().init();
   		difficultyManager.loadDifficultySettings();

        GData.isTouch4 = false;
   		//track plat...
   		TrackDMgr.plat = "Android";
        //set android screen w:h ratio...

        Resolution resolution = Screen.currentResolution;
        float tempWidth = resolution.width;
        float tempHeight = resolution.height;

        float ratio = tempHeight/tempWidth;
		Debug.Log ("android screen w/h ratio: "+ratio);
        // Inverting a ratio below 1 gives long side over short side whatever the orientation. For
        // example, 960x640 gives 1.5, which is above 1.333, so isPhone is set, but not above 1.5,
        // so isiPhone5 is false. Lower ratios leave both flags untouched.
        if(ratio < 1){ ratio = 1f / ratio; }
        if (ratio > (0.75f/0.5625f)){
	        GData.isPhone = true;
	        if (ratio > 1.5f){
	        	GData.isiPhone5 = true;

	        }else{
				GData.isiPhone5 = false;
			}
        }

		Debug.Log("ANDROID_ID: " + SystemInfo.deviceUniqueIdentifier);
   		
   		if(TrackDMgr.session.Length < 1)
   			TrackDMgr.session = (System.DateTime.Now.Ticks / 10000) + "";
   		if(!TrackDMgr.instance){
   			Instantiate(trackPrb);
   		}

		if(!InitHomeScreen.isLoggedIn())
			InitHomeScreen.isNewUser = true;
		GotoProxy.gotoScene(GotoProxy.LOADING_ASSETS);
   	}
   	
   	public virtual void Update () {}
}
