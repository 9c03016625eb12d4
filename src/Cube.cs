/*
 * Component holding a public integer type; its lifecycle hooks do nothing.
 */
using UnityEngine;

public class Cube:MonoBehaviour {
	
	public int type;
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  Main (){
	}
}
