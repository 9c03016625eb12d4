using UnityEngine;

/// <summary>
/// The in-game debug console; its view is shown and hidden from the pause menu.
/// </summary>
[System.Serializable]
public class ConsoleObj : MonoBehaviour
{
	[System.NonSerialized]
	public static ConsoleObj instance;

	public GameObject view;

	public void Awake() {
		instance = this;
	}

	public void toggleView() {
		view.SetActiveRecursively(!view.active);
	}
}
