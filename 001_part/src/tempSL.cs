using UnityEngine;
using System;
[Serializable]
public class tempSL : MonoBehaviour {

 public Transform names;

 public Transform explain;

 /// <summary>
 /// Mirrors this object horizontally by screen side and moves both labels so their text stays
 /// readable.
 /// </summary>
 public void Update () {
  // Right of the world origin the object keeps normal scale and both labels sit at local x -374.
  if (this.transform.position.x > 0){
   var scale=1;
   var thisScale=this.transform.localScale;
   thisScale.x=scale;
   this.transform.localScale=thisScale;
   var scales=1;
   var namesScale=names.localScale;
   namesScale.x=scales;
   names.localScale=namesScale;
   var scaless=1;
   var explainScale=explain.localScale;
   explainScale.x=scaless;
   explain.localScale=explainScale;
   var scalesss=-374;
   var namesPos=names.localPosition;
   namesPos.x=scalesss;
   names.localPosition=namesPos;
   var scaleessss=-374;
   var explainPos=explain.localPosition;
   explainPos.x=scaleessss;
   explain.localPosition=explainPos;
  	}
  else if (this.transform.position.x <= 0){
   // At x of zero or less the object is flipped to -1 on x; the labels are flipped back and moved to
   // local x 80.
   var scaless=-1;
   var thisScale=this.transform.localScale;
   thisScale.x=scaless;
   this.transform.localScale=thisScale;
   var namesScale=names.localScale;
   namesScale.x=scaless;
   names.localScale=namesScale;
   var explainScale=explain.localScale;
   explainScale.x=scaless;
   explain.localScale=explainScale;
   
   var namesPos=this.names.localPosition;
   namesPos.x=80;
   this.names.localPosition=namesPos;
   
   var explainPos=this.explain.localPosition;
   explainPos.x=80;
   this.explain.localPosition=explainPos;
   } 
  }
}
