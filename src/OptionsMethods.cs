/*
 * Button handlers that open feedback mail, a survey page and a store page by URL, plus a Start
 * that shifts gameCenterButton 10000 units away.
 */
using UnityEngine;
public class OptionsMethods:MonoBehaviour {
	
	public GameObject gameCenterButton;
	public virtual void  mail_feedback (){
		Application.OpenURL(GData.feedbackMail());
	}
	
	public virtual void  mail_reportBug (){
		string subject="Bug%20report%3A%20Sci-Fi%20Heroes";
		string body=string.Empty;
		// Keeps only the recipient from feedbackMail by dropping any mailto: prefix and query,
		// then appends its own already-encoded subject.
		Application.OpenURL("mailto:"+GData.feedbackMail().Replace("mailto:","").Split('?')[0]+"?subject="+subject);
	}
	
	public virtual void  safari_survey (){
		
		Application.OpenURL(GData.surveyURL());
	}
	
	public virtual void  safari_rate (){
		 Application.OpenURL("market://details?id=com.example.scifiheroes");
	}
	
	public virtual void  Start (){
		gameCenterButton.transform.position+=new Vector3(10000,10000,0);
	}
	
	
	public virtual void  Update (){
	}
	
	public virtual void  Main (){
	}
}
