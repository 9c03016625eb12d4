using UnityEngine;

/// <summary>
/// The difficulty controls of the planet map: a button showing the difficulty played, shown only
/// once a harder difficulty is open, and the list of difficulties to choose from.
/// </summary>
[System.Serializable]
public class difficultyButtonMethods : MonoBehaviour {
	public static string[] DIFFICULTY_NAMES = new string[] { "Normal", "Nova", "SuperNova" };

	public GameObject difficultyButton;
	public SpriteText currentDifficultyText;
	// One a difficulty, from Normal.
	public GameObject[] difficultySelections = new GameObject[0];

	public virtual void Start() {
		setCurrentDifficultyText();
		showDifficultyObjects(true);
	}

	public virtual void showDifficultyObjects(bool isShow) {
		difficultyButton.SetActiveRecursively(isShow && difficultyManager.maxDifficulty > 1);
		hideDifficultySelections();
	}

	public virtual void setCurrentDifficultyText() {
		currentDifficultyText.Text = DIFFICULTY_NAMES[GData.difLevel - 1];
	}

	public virtual void hideDifficultySelections() {
		foreach (GameObject selection in difficultySelections)
			selection.SetActiveRecursively(false);
	}
}
