/*
 * Mirrors this object and its two labels on x, depending on which side of world x = 0 it is on,
 * and checks this every frame.
 */
using UnityEngine;
using System;
[Serializable]
public class tempSL : MonoBehaviour {

 public Transform names;

 public Transform explain;

 public void Update () {
  // Above zero, everything has scale x 1 and both labels sit at local x -374; only the x parts of
  // scale and position change, and y and z are kept.
  if (this.transform.position.x > 0){
   var thisScale=this.transform.localScale;
   thisScale.x=1;
   this.transform.localScale=thisScale;
   var namesScale=names.localScale;
   namesScale.x=1;
   names.localScale=namesScale;
   var explainScale=explain.localScale;
   explainScale.x=1;
   explain.localScale=explainScale;
   var namesPos=names.localPosition;
   namesPos.x=-374;
   names.localPosition=namesPos;
   var explainPos=explain.localPosition;
   explainPos.x=-374;
   explain.localPosition=explainPos;
  	}
  else if (this.transform.position.x <= 0){
   // At x of zero or less the object is flipped to -1 on x; the labels are flipped back and moved to
   // local x 80.
   var thisScale=this.transform.localScale;
   thisScale.x=-1;
   this.transform.localScale=thisScale;
   var namesScale=names.localScale;
   namesScale.x=-1;
   names.localScale=namesScale;
   var explainScale=explain.localScale;
   explainScale.x=-1;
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
