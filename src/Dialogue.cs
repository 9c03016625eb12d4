using UnityEngine;

/// <summary>
/// The tutorial's dialogue box; the speaker's portrait sits on the left or the right.
/// </summary>
[System.Serializable]
public class Dialogue : MonoBehaviour
{
	/// <summary>
	/// The dialogue text the loading scene fetched.
	/// </summary>
	[System.NonSerialized]
	public static string dialogueInfo = string.Empty;

	public GameObject portrait;

	public void left() {
		setSide(-1);
	}

	public void right() {
		setSide(1);
	}

	private void setSide(float side) {
		Vector3 position = portrait.transform.localPosition;
		position.x = side * Mathf.Abs(position.x);
		portrait.transform.localPosition = position;
	}
}
