using UnityEngine;

[System.Serializable]
public class ButtonConext : MonoBehaviour {
	// The object this button acts for, given by the screen that owns the button.
	[System.NonSerialized]
	public GameObject reference;

	public virtual void setReference(GameObject obj) {
		reference = obj;
	}
}
