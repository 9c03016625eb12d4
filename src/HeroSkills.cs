using UnityEngine;

[System.Serializable]
public class HeroSkills : MonoBehaviour {
	// The hero type whose skill tree this panel holds, and its skill icons in slot order.
	public string type;
	public GameObject[] icons;
}
