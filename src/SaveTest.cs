/*
 * Holds a static heroObj array shared by all instances. Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class SaveTest : MonoBehaviour {
	[System.NonSerialized]
	static public UnityScript.Lang.Array heroObj;

	public virtual void Update (){
	}
}
