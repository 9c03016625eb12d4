using UnityEngine;

/// <summary>
/// The look of the planet alert (prefab "widgets/PlaneView"): its text and its two buttons.
/// </summary>
[System.Serializable]
public class PlaneView : MonoBehaviour {
	public SpriteText infoTxt;
	public UIButton okBtn;
	public UIButton closeBtn;
}
