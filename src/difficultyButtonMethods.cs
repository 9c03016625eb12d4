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

	// The difficulty button opens the choice of the difficulties unlocked so far.
	public virtual void showDifficultySelections() {
		for (int i = 0; i < difficultySelections.Length; i++)
			difficultySelections[i].SetActiveRecursively(i < difficultyManager.maxDifficulty);
	}

	public virtual void selectNormal() { selectDifficulty(1); }
	public virtual void selectNova() { selectDifficulty(2); }
	public virtual void selectSuperNova() { selectDifficulty(3); }

	// Below the highest difficulty every planet is open (MapMgr.getPlaneIco); the planet icons follow.
	private void selectDifficulty(int level) {
		GData.difLevel = level;
		setCurrentDifficultyText();
		hideDifficultySelections();
		MapMgr.getPlaneIco();
		MsgCenter.instance.dispatch(new Message(MsgCenter.PLANE_STATUS_UPDATE, this));
	}

	public virtual void hideDifficultySelections() {
		foreach (GameObject selection in difficultySelections)
			selection.SetActiveRecursively(false);
	}
}
