/*
 * Shows a news line taken from GData and acts on a tap, where the static merchandiseID and newsUrl
 * choose between a merchant page and a URL. The bar can slide in to a device-specific x over 0.5 s
 * or jump out to x = -900.
 */
using UnityEngine;
public class NewsBar:MonoBehaviour {
	
	public SpriteText newsText;
	static public string newsUrl=string.Empty;
	static public int merchandiseID;
	public BGMeshColor bg;
	

	
	
	private void  showNews (){
		
		Vector3 showPosition=transform.position;
		if(GData.isiPhone5)
			showPosition.x=-284;
		else if(GData.isPhone)
			showPosition.x=-187;
		else
			showPosition.x=-141;
		iTween.MoveTo(gameObject,iTween.Hash("position",showPosition,"easetype","easeInOutQuad",
											"time",0.5f));
	}
	
	private void  hideNews (){
		int differenceXForNewsBarToDisappear=-900;
		Vector3 hidePosition=gameObject.transform.position;

		hidePosition.x=differenceXForNewsBarToDisappear;
		gameObject.transform.position=hidePosition;
	}
	
	private void  setNewsText (){
		newsText.Text = GData.getNewsString();
	}
	
	public virtual void  Start (){
		if(bg)bg.setColor();
		setNewsText();
	}
	
	
	public virtual void  Update (){
	}
	
	public virtual void  execNewsRequest (){
		Debug.Log("id: "+merchandiseID+"");
		Debug.Log("url: "+newsUrl+"");
		// A nonzero ID wins over the URL; with ID 0 and an empty URL nothing happens.
		if(merchandiseID!=0)
			GData.gotoMerchants(merchandiseID);
		else if(newsUrl!=string.Empty)
			Application.OpenURL(newsUrl);

		
	}
	
	public virtual void  Main (){
	}
}
