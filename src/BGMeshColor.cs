using UnityEngine;

/// <summary>
/// A background tinted from topColor at its top to bottomColor at its bottom.
/// </summary>
[System.Serializable]
public class BGMeshColor : MonoBehaviour {
	public Color32 topColor = new Color32(255, 255, 255, 255);
	public Color32 bottomColor = new Color32(255, 255, 255, 255);

	public virtual void resetColor(Color32 top, Color32 bottom) {
		topColor = top;
		bottomColor = bottom;
		setColor();
	}

	public virtual void setColor() {
		renderer.material.SetColor("_TopColor", topColor);
		renderer.material.SetColor("_BottomColor", bottomColor);
	}
}
