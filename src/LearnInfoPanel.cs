using UnityEngine;

/// <summary>
/// The panel that offers to learn the chosen skill over time or at once. It is shown at the place
/// it has in the scene and hidden off screen, as the other panels of the skill screen.
/// </summary>
[System.Serializable]
public class LearnInfoPanel : MonoBehaviour {
	public UIButton learnBtnInfo;
	public UIButton fastLearnBtnInfo;
	public SpriteText learnlableInfo;

	private Vector3 openPosition;

	public virtual void Awake() {
		openPosition = transform.localPosition;
		closePanel();
	}

	public virtual void openPanel() {
		transform.localPosition = openPosition;
		// The skill tutorial's last step.
		if (TutorialUI.instance.isInSkillTutorial())
			TutorialUI.instance.skillStep5_1();
	}

	public virtual void closePanel() {
		transform.localPosition = new Vector3(1000, 1000, 1000);
	}
}
