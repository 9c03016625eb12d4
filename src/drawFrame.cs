using UnityEngine;

/// <summary>
/// A frame drawn around an item: resetSize gives it back the size it has in the scene.
/// </summary>
[System.Serializable]
public class drawFrame : MonoBehaviour {
	private Vector3 size;

	public virtual void Awake() {
		size = transform.localScale;
	}

	public virtual void resetSize() {
		transform.localScale = size;
	}
}
