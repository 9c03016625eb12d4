using UnityEngine;

/// <summary>
/// The prompts of the skill screen: a message with OK, a question with Yes and No (Yes goes to the
/// merchant for more Coins or Credits, or buys the skill being learned), and the congratulation
/// for a learned skill. Shown at its place in the scene, hidden off screen.
/// </summary>
[System.Serializable]
public class PromptPanel : MonoBehaviour {
	public SpriteText infoTxt;
	public UIButton okBtn;
	public UIButton yesBtn;
	public UIButton noBtn;

	// The skill the prompt is about.
	[System.NonSerialized]
	public string skName;

	private bool isGotoMerchant;
	private string type;
	private Vector3 openPosition;

	public virtual void Awake() {
		okBtn.scriptWithMethodToInvoke = this;
		okBtn.methodToInvoke = "close";
		yesBtn.scriptWithMethodToInvoke = this;
		yesBtn.methodToInvoke = "yesHandler";
		noBtn.scriptWithMethodToInvoke = this;
		noBtn.methodToInvoke = "close";
		openPosition = transform.localPosition;
		close();
	}

	public virtual void create(string info) {
		show(info, true);
	}

	// type is "Coins" or "Credits", what the merchant should offer.
	public virtual void createTwoBtn(string info, bool isGotoMerchant, string type) {
		this.isGotoMerchant = isGotoMerchant;
		this.type = type;
		show(info, false);
	}

	public virtual void intoCongratulationPlane() {
		show("Congratulations! You have learned " + skName, true);
	}

	private void show(string info, bool isOneBtn) {
		infoTxt.Text = info;
		okBtn.Hide(!isOneBtn);
		yesBtn.Hide(isOneBtn);
		noBtn.Hide(isOneBtn);
		transform.localPosition = openPosition;
	}

	public virtual void close() {
		transform.localPosition = new Vector3(1000, 1000, 1000);
	}

	public virtual void yesHandler() {
		// Closed first: buying may open the prompt again with its outcome.
		close();
		if (isGotoMerchant) {
			GData.gotoMerchants(type == "Coins" ? MerchantsManager.BUY_COINS : MerchantsManager.BUY_CREDITS);
			return;
		}
		for (Transform t = transform; t != null; t = t.parent) {
			SkillTreePanel skillTree = (SkillTreePanel)t.GetComponent(typeof(SkillTreePanel));
			if (skillTree != null) {
				skillTree.fastLearnBtnInvoke();
				return;
			}
		}
	}
}
