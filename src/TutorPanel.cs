/*
 * Shows incoming mentor requests one at a time and reports the player's answers to the server.
 * initTutorWindow stores the list, applies accepted entries to heroes and picks a start offset.
 * showRequest then renders the entry at currentRequestOffset, with accept and decline buttons for
 * a pending ("2") entry or an ok button for an accepted ("1") one. Each button handler advances
 * the offset by one and renders again; accept and decline first post the answer through postResult
 * and the postToServer coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorPanel : MonoBehaviour
{
    public SpriteText singleTutorText;
    public SpriteText multiTutorText;
    public SpriteText multiTutorName;
    public System.Collections.IList tutorList;
    [HideInInspector] public int currentRequestOffset;
    [HideInInspector] public int requestCount;
    public GameObject accept, decline, ok;
    /// <summary>
    /// Walks the whole mentor list once: every entry marked "1" (accepted) hires a teacher for the
    /// matching hero and saves it, and the first "2" (pending) entry becomes the starting offset.
    /// </summary>
    public virtual void  initTutorWindow (System.Collections.IList tutors)
    {
		currentRequestOffset = 0;
		tutorList = tutors;


		
		for (int i = 0; i < tutorList.Count; i++) {
			System.Collections.IDictionary t = tutorList[i] as System.Collections.IDictionary;
			if (object.Equals(t["accept"], "1")) {
				for( int j = 0; j < UserInfo.heroDataList.length; j++)
				{
					HeroData heroData = UserInfo.heroDataList[j] as HeroData;
					if(object.Equals(heroData.type, t["heroType"]))
					{
						heroData.hireTeacher();
						UserInfo.instance.saveHeroData(heroData);
						Debug.Log("you have a teacher.  save this heroData"+t["heroType"]);
						break;
					}
				}			
			}
			else if( object.Equals(t["accept"], "2")){
				// An offset of 0 stands for "not set yet" unless entry 0 is pending itself; if no
				// entry is pending, display starts at index 0 whatever its state.
				if(currentRequestOffset == 0 && !object.Equals((tutorList[0] as System.Collections.IDictionary)["accept"], "2")){
					currentRequestOffset = i;
				}
			}
		}
		
		// Display state is reset before rendering, and both tutor texts are hidden afterwards,
		// since showRequest only touches multiTutorName and the buttons.
		requestCount=0;
		multiTutorName.Text = string.Empty;
		showRequest();
		multiTutorText.Hide (true);
		singleTutorText.Hide (true);
    }
    public virtual void  showRequest ()
    {

		// Past the list end every button is hidden. An entry whose accept value is neither "1" nor
		// "2" leaves the text and buttons from the previous render unchanged.
		if (currentRequestOffset < tutorList.Count ) {

			System.Collections.IDictionary t = tutorList [currentRequestOffset] as System.Collections.IDictionary;

			if (object.Equals(t ["accept"], "2")) {
				multiTutorName.Text = t ["name"] + " want you for his Technomancer research!";
				accept.SetActiveRecursively (true);
				decline.SetActiveRecursively (true);
				ok.SetActiveRecursively (false);
			} else if (object.Equals(t ["accept"], "1")) {
				multiTutorName.Text = t ["name"] + " accepted your request to be your Technomancer researcher!";
				accept.SetActiveRecursively (false);
				decline.SetActiveRecursively (false);
				ok.SetActiveRecursively (true);
			}
		} else {
						multiTutorName.Text = "No more Technomancer research request for now!";
						accept.SetActiveRecursively (false);
						decline.SetActiveRecursively (false);
						ok.SetActiveRecursively (false);
				}
    }
    //0:decline
    //1:accept
    public virtual void postResult(int result)
    {

	
		// Builds a form with action acceptResearch and a JSON data field holding uid, tid and
		// accept, for example accept 1 for an accepted request.
		var url = ServerProxy.url + "sw2/dataDev2.php";
		
		var form = new WWWForm();
		form.AddField("action", "acceptResearch");
		System.Collections.IDictionary data = new System.Collections.Hashtable();
		data.Add("uid", UserInfo.instance.getID() + "");
		
		
		// tid is added only while the offset is inside the list; past the end the post carries
		// just uid and accept.
		if (currentRequestOffset < tutorList.Count ) {
			System.Collections.IDictionary t = tutorList[currentRequestOffset] as  System.Collections.IDictionary;
			string tid = t["id"] as string;
			data.Add("tid", UnityScript.Lang.UnityBuiltins.parseInt(tid));
		}
		data.Add("accept", result);
		form.AddField("data",  Json.Serialize( data));
		
		// The reply changes no state here, and by the time it arrives the caller has already moved
		// the offset on.
		StartCoroutine(postToServer( url, form,delegate(bool success, string serverData) {
				if (success) { 
				}
			}) );
    }
    /// <summary>
    /// Calls callback once: (false, null) when the request has an error, otherwise (true, response
    /// text).
    /// </summary>
    public  virtual IEnumerator postToServer(string url, WWWForm form, System.Action<bool, string> callback)
    {
		
		var w = new WWW(url, form);
		yield return w;
		if (w.error != null) {
			Debug.Log(w.error);	
			callback(false, null);
		} else {
			Debug.Log("w.text: "+ w.text);
			callback(true, w.text);
		}

    }
    public virtual void  acceptRequest ()
    {
		// postResult must run before the increment, because it reads the tid of the entry at
		// currentRequestOffset.
		postResult(1);
		currentRequestOffset++;
		showRequest();

    }
    public virtual void  declineRequest ()
    {
		postResult(0);
		currentRequestOffset++;
		showRequest();
    }
    public virtual void  ackTutorGet ()
    {
		currentRequestOffset++;
		showRequest();

    }
    /// <summary>
    /// Scans forward from the entry after the current one for the next pending ("2") entry, and
    /// returns tutorList.Count when none remains, which showRequest treats as the end.
    /// </summary>
    public virtual int  nextRequestOffset ()
    {
		int index = currentRequestOffset + 1; //current offset has been handled
		for (; index < tutorList.Count ; index ++) {
			System.Collections.IDictionary request = tutorList [index] as  System.Collections.IDictionary ;
			if (object.Equals(request ["accept"], "2")) {
				return index;
			}		
		}
		
		return tutorList.Count;
    }
    public virtual void  Start ()
    {
    }
    public virtual void  Update ()
    {
    }
}
