/*
 * Drives one skill icon in a skill tree panel. init takes the panel's label, lock, highlight and
 * progress objects and places them relative to this icon; Update then sets them each frame from
 * skD.learnState, showing the lock, learning percentage and remaining time, or the selected look.
 * A tap, through OnMouseDown or a touch raycast, runs fingerDownHandler, which updates the panel,
 * keeps only one skill of a SkillToggle pair selected and shows either the learn button or the buy
 * chip. The statics isPositionChange and currentGameObject are shared by all icons.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SkillTreeIcon : MonoBehaviour
{
	public SkillTreeData skD;

	public string id;

	[HideInInspector]
	public PackedSprite spt;

	[HideInInspector]
	public Rect rect;

	[HideInInspector]
	public SkillTreePanel skilltp;

	public HeroData currentHeroData;

	public SpriteText SkillNameLable;

	public SpriteText SkillDescriptionLable;

	public GameObject lvLock;

	public GameObject highL;

	public GameObject progressLable;

	public SpriteText progressLableInfo;

	public int learnedSkillCount = 0;

	/// <summary>
	/// Set by getSkillsState when the hero's sixth skill is learned; decides which method the learn
	/// button invokes for skills numbered above 6.
	/// </summary>
	private bool isLearnedSecondSkill = false;

	private GameObject lastLearnTimeObj;

	private SpriteText lastLearnTime;

	private GameObject learnProgressBg;

	/// <summary>
	/// Objects that should not sit over the icon are moved to this point rather than disabled.
	/// </summary>
	private Vector3 moveOutPosition;

	[NonSerialized]
	public static bool isPositionChange = false;

	private RaycastHit outHit;

	private bool isUnLockSecondSkill = false;

	private bool isLearnedSkill2 = false;

	private bool isLearnedSkill3 = false;

	private bool isLearnedSkill4 = false;

	private bool isLearnedSkill5 = false;

	private Vector3 tempLearnBtnVec3;

	private SpriteText neededLv;

	[NonSerialized]
	public static GameObject currentGameObject;

	public GameObject tempGameObject;

	public GameObject openLearnPanelBtn;

	/// <summary>
	/// Adapts skillTutorialStep4 to the ICallable that TutorialUI.skillStep4_1 takes.
	/// </summary>
	private class TutorialStepCallable : Boo.Lang.ICallable
	{
		private readonly SkillTreeIcon icon;

		public TutorialStepCallable(SkillTreeIcon icon)
		{
			this.icon = icon;
		}

		public object Call(object[] args)
		{
			icon.skillTutorialStep4();
			return null;
		}
	}

	/// <summary>
	/// Sets the sprite to 77 by 77, raises the icon 8.6 units and sets the collider to 100 by 100.
	/// </summary>
	public void Awake()
	{
		moveOutPosition = new Vector3(1000, 0, 0);
		spt = (PackedSprite)gameObject.GetComponent(typeof(PackedSprite));
		spt.SetSize(77, 77);
		float raisedY = transform.position.y + 8.6f;
		Vector3 position = transform.position;
		position.y = raisedY;
		transform.position = position;
		BoxCollider boxCollider;
		boxCollider = ((BoxCollider)gameObject.collider);
		int colliderWidth;
		colliderWidth = 100;
		Vector3 widthSize;
		widthSize = boxCollider.size;
		widthSize.x = colliderWidth;
		boxCollider.size = widthSize;
		int colliderHeight;
		colliderHeight = 100;
		Vector3 heightSize;
		heightSize = boxCollider.size;
		heightSize.y = colliderHeight;
		boxCollider.size = heightSize;
	}

	public void init(HeroData heroData, SpriteText skillNameLabel, SpriteText skillDescriptionLabel, GameObject lockObj, GameObject progressLabelObj, GameObject highlightObj, GameObject learnTime, GameObject ProgressBg, GameObject learnPanelBtn, SkillTreePanel panel)
	{
		Vector3 boundsMin = gameObject.renderer.bounds.min;
		Vector3 boundsMax = gameObject.renderer.bounds.max;
		// Taken from the renderer's current bounds, so init has to run after the icon is placed;
		// changeRect repeats this after a move.
		rect = new Rect(boundsMin.x, boundsMin.y, boundsMax.x - boundsMin.x, boundsMax.y - boundsMin.y);
		lvLock = lockObj;
		learnProgressBg = ProgressBg;
		skilltp = panel;
		// Points the panel at this icon's data; across several icons the last one initialized wins
		// until a tap changes it.
		skilltp.currentSkillData = skD;
		currentHeroData = heroData;
		SkillNameLable = skillNameLabel;
		SkillDescriptionLable = skillDescriptionLabel;
		progressLable = progressLabelObj;
		highL = highlightObj;
		lastLearnTimeObj = learnTime;
		progressLableInfo = ((SpriteText)progressLable.GetComponent("SpriteText"));
		lastLearnTime = ((SpriteText)lastLearnTimeObj.GetComponent("SpriteText"));
		neededLv = ((SpriteText)lvLock.transform.Find("Lv").GetComponent("SpriteText"));
		neededLv.Text = "Lv:" + skD.unlockLv;
		openLearnPanelBtn = learnPanelBtn;
		progressLable.transform.position = new Vector3(this.transform.position.x + 25, this.transform.position.y + 20, this.transform.position.z - 30);
		tempLearnBtnVec3 = openLearnPanelBtn.transform.position;
		lastLearnTimeObj.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 15, this.transform.position.z - 30);
		// Together with the z - 30 above this puts the progress label 50 units nearer in z than
		// the icon, e.g. icon z 0 gives label z -50.
		float progressZ = progressLable.transform.position.z - 20;
		Vector3 progressPosition = progressLable.transform.position;
		progressPosition.z = progressZ;
		progressLable.transform.position = progressPosition;
		// The highlight sits on the icon, then shifts +10 in z, +1 in x and -1 in y.
		highL.transform.position = this.transform.position;
		float highlightZ = highL.transform.position.z + 10;
		Vector3 highlightPositionZ = highL.transform.position;
		highlightPositionZ.z = highlightZ;
		highL.transform.position = highlightPositionZ;
		float highlightX = highL.transform.position.x + 1;
		Vector3 highlightPositionX = highL.transform.position;
		highlightPositionX.x = highlightX;
		highL.transform.position = highlightPositionX;
		float highlightY = highL.transform.position.y - 1;
		Vector3 highlightPositionY = highL.transform.position;
		highlightPositionY.y = highlightY;
		highL.transform.position = highlightPositionY;
		spt.PlayAnim("enabled");
		// Not learned gives gray with no highlight; learned and selected gives the highlight;
		// learned but unselected gives gray.
		if (skD.learnState != SkillTreeData.LEARNED_STATE)
		{
			nolearn();
		}
		else if (skD.isSelected)
		{
			selected();
		}
		else
		{
			normal();
		}
		// A level-locked icon gets the lock placed over it and returns early, so the learning
		// progress background is never placed for it.
		if (!skD.isUnlock(currentHeroData))
		{
			lvLock.transform.position = transform.position;
			float lockedY = lvLock.transform.position.y + 2;
			Vector3 lockedPositionY = lvLock.transform.position;
			lockedPositionY.y = lockedY;
			lvLock.transform.position = lockedPositionY;
			float lockedZ = lvLock.transform.position.z - 10;
			Vector3 lockedPositionZ = lvLock.transform.position;
			lockedPositionZ.z = lockedZ;
			lvLock.transform.position = lockedPositionZ;
			return;
		}
		if (skD.learnState == SkillTreeData.NO_LEARN_STATE)
		{
			lvLock.transform.position = transform.position;
			float lockY = lvLock.transform.position.y + 2;
			Vector3 lockPositionY = lvLock.transform.position;
			lockPositionY.y = lockY;
			lvLock.transform.position = lockPositionY;
			float lockZ = lvLock.transform.position.z - 10;
			Vector3 lockPositionZ = lvLock.transform.position;
			lockPositionZ.z = lockZ;
			lvLock.transform.position = lockPositionZ;
		}
		if (skD.learnState == SkillTreeData.LEARNING_STATE)
		{
			learnProgressBg.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 20);
		}
	}

	/// <summary>
	/// Adds or removes skD.name in passiveList or skillList depending on isPassive; the Contains
	/// checks keep each name at most once, then the visuals follow.
	/// </summary>
	public void selectionHandler(bool isSelected)
	{
		if (isSelected)
		{
			if (skD.isPassive)
			{
				if (!currentHeroData.passiveList.Contains(skD.name))
				{
					currentHeroData.passiveList.Add(skD.name);
				}
			}
			else if (!currentHeroData.skillList.Contains(skD.name))
			{
				currentHeroData.skillList.Add(skD.name);
			}
			selected();
		}
		else
		{
			if (skD.isPassive)
			{
				if (currentHeroData.passiveList.Contains(skD.name))
				{
					currentHeroData.passiveList.Remove(skD.name);
				}
			}
			else if (currentHeroData.skillList.Contains(skD.name))
			{
				currentHeroData.skillList.Remove(skD.name);
			}
			normal();
		}
	}

	public void selected()
	{
		// Only icons of the panel's current hero touch the highlight object.
		if (currentHeroData.Equals(SkillTreePanel.currentHeroData))
		{
			highL.renderer.enabled = true;
		}
		// _GrayFactor is 0 for the selected look and 1 in normal and nolearn.
		renderer.material.SetFloat("_GrayFactor", 0);
	}

	public void normal()
	{
		if (currentHeroData.Equals(SkillTreePanel.currentHeroData))
		{
			highL.renderer.enabled = false;
		}
		renderer.material.SetFloat("_GrayFactor", 1);
	}

	public void nolearn()
	{
		renderer.material.SetFloat("_GrayFactor", 1);
		highL.renderer.enabled = false;
	}

	public void changeRect()
	{
		Vector3 boundsMin = gameObject.renderer.bounds.min;
		Vector3 boundsMax = gameObject.renderer.bounds.max;
		rect = new Rect(boundsMin.x, boundsMin.y, boundsMax.x - boundsMin.x, boundsMax.y - boundsMin.y);
	}

	/// <summary>
	/// Scans the hero skill sets for the current hero type and reads the icon at index 5 of the
	/// icons array, the sixth skill. That index is the one used to decide isLearnedSecondSkill and
	/// the panel's secondSkillData.
	/// </summary>
	private void getSkillsState()
	{
		GameObject heroSkillsObject = null;
		HeroSkills heroSkills = null;
		IEnumerator enumerator = skilltp.HeroSkillsArray.GetEnumerator();
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				// Elements of the untyped array go through the Boo runtime coercion before the
				// GameObject cast.
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(GameObject));
			}
			heroSkillsObject = (GameObject)current;
			heroSkills = (HeroSkills)heroSkillsObject.GetComponent("HeroSkills");
			if (heroSkills.type == currentHeroData.type)
			{
				for (int i = 0; i < heroSkills.icons.Length; i++)
				{
					// Only index 5 is read; every hero skill set of the matching type overwrites
					// secondSkillData in turn.
					if (i == 5)
					{
						GameObject iconObject = heroSkills.icons[i];
						SkillTreeIcon icon = (SkillTreeIcon)iconObject.GetComponent("SkillTreeIcon");
						skilltp.secondSkillData = icon.skD;
						if (icon.skD.learnState == SkillTreeData.LEARNED_STATE)
						{
							isLearnedSecondSkill = true;
						}
					}
				}
			}
		}
	}

	public void fingerDownHandler()
	{
		Transform parentTransform = null;
		skilltp.currentSkillData = skD;
		skilltp.showCurrentSkillsIcon();
		skilltp.currentSkillsIconPalyAnim(skD.name);
		this.getSkillsState();
		currentGameObject = gameObject;
		skilltp.saveSkillTreeIconGameObject();
		// These three ids move both labels 20 units above their saved positions; any other id puts
		// them back.
		if (skD.id == "WIZARD6" || skD.id == "MARINE11" || skD.id == "MARINE6")
		{
			if (!isPositionChange)
			{
				isPositionChange = true;
				SkillDescriptionLable.transform.position = new Vector3(skilltp.saveSkillInfoPlaneVc3_description.x, skilltp.saveSkillInfoPlaneVc3_description.y + 20, skilltp.saveSkillInfoPlaneVc3_description.z);
				SkillNameLable.transform.position = new Vector3(skilltp.saveSkillInfoPlaneVc3_name.x, skilltp.saveSkillInfoPlaneVc3_name.y + 20, skilltp.saveSkillInfoPlaneVc3_name.z);
			}
		}
		else
		{
			isPositionChange = false;
			SkillDescriptionLable.transform.position = skilltp.saveSkillInfoPlaneVc3_description;
			SkillNameLable.transform.position = skilltp.saveSkillInfoPlaneVc3_name;
		}
		// A learned skill becomes selected and its SkillToggle partner, if also learned, is
		// deselected, so at most one of the pair is selected.
		if (skD.learnState == SkillTreeData.LEARNED_STATE)
		{
			SkillTreeIcon otherIcon = null;
			parentTransform = transform.parent;
			// The toggle lookup runs only when the icon has a parent and that parent's grandparent
			// exists.
			if (parentTransform != null && parentTransform.parent.parent != null)
			{
				SkillToggle toggle = (SkillToggle)parentTransform.gameObject.GetComponent("SkillToggle");
				if (gameObject.Equals(toggle.firstSkill))
				{
					otherIcon = (SkillTreeIcon)toggle.secondSkill.GetComponent("SkillTreeIcon");
				}
				else
				{
					otherIcon = (SkillTreeIcon)toggle.firstSkill.GetComponent("SkillTreeIcon");
				}
				if (otherIcon.skD.learnState == SkillTreeData.LEARNED_STATE)
				{
					otherIcon.selectionHandler(false);
					otherIcon.skD.isSelected = false;
				}
			}
			progressLableInfo.Text = string.Empty;
			lastLearnTime.Text = string.Empty;
			selectionHandler(true);
			skD.isSelected = true;
			skilltp.learnSkillPanelInfo.closePanel();
			HideLearnBtn();
			skilltp.buyChip.transform.position = moveOutPosition;
		}
		else if (skD.learnState == SkillTreeData.NO_LEARN_STATE)
		{
			UIButton learnButton = (UIButton)openLearnPanelBtn.GetComponent("UIButton");
			int skillNumber = default(int);
			try
			{
				// The skill number is read from the last two characters of the id; "MARINE11"
				// gives 11, while "WIZARD6" fails on "D6" and falls back to the last character,
				// giving 6.
				skillNumber = int.Parse(skD.id.Substring(skD.id.Length - 2));
			}
			catch (Exception)
			{
				skillNumber = int.Parse(skD.id.Substring(skD.id.Length - 1));
			}
			// Skills numbered up to 6 always open the learn panel; higher ones open it only once
			// the sixth skill is learned, otherwise the button calls openLearnDescription.
			if (skillNumber <= 6)
			{
				ShowLearnBtn();
				learnButton.methodToInvoke = "openLearnPanelBtnInvoke";
			}
			else
			{
				ShowLearnBtn();
				if (isLearnedSecondSkill)
				{
					learnButton.methodToInvoke = "openLearnPanelBtnInvoke";
				}
				else
				{
					learnButton.methodToInvoke = "openLearnDescription";
				}
			}
			learnedSkillCount = 0;
			skilltp.buyChip.transform.position = moveOutPosition;
			if (TutorialUI.instance.isInSkillTutorial())
			{
				TutorialUI.instance.skillStep4_1(new TutorialStepCallable(this));
			}
		}
		else
		{
			skilltp.buyChip_credits.Text = skD.credits + string.Empty;
			HideLearnBtn();
			skilltp.buyChip.transform.position = openLearnPanelBtn.transform.position;
		}
		SkillNameLable.Text = skD.name;
		SkillDescriptionLable.Text = skD.description;
	}

	public void skillTutorialStep4()
	{
		TutorialUI tutorial = TutorialUI.instance;
		UnityScript.Lang.Array buttons = new UnityScript.Lang.Array();
		buttons.Push(openLearnPanelBtn);
		UnityScript.Lang.Array positions = new UnityScript.Lang.Array();
		// The tutorial pointer is placed 140 units left of the learn button.
		positions.Push(new Vector2(openLearnPanelBtn.transform.position.x - 140, openLearnPanelBtn.transform.position.y));
		tutorial.skillStep4_2(buttons, positions);
	}

	public void ShowLearnBtn()
	{
		// Both the renderer and the object's active flag change together, so show and hide fully
		// switch the button on or off.
		openLearnPanelBtn.renderer.enabled = true;
		openLearnPanelBtn.active = true;
	}

	public void HideLearnBtn()
	{
		openLearnPanelBtn.renderer.enabled = false;
		openLearnPanelBtn.active = false;
	}

	public void OnMouseDown()
	{
		fingerDownHandler();
	}

	private TimeSpan getHourTime(long seconds)
	{
		// The seconds are cast to int; as text 3725 reads as 01:02:05.
		return new TimeSpan(0, 0, (int)seconds);
	}

	/// <summary>
	/// Marks this icon selected, unconditionally deselects its SkillToggle partner, then lets the
	/// panel check achievements.
	/// </summary>
	public void getSelected()
	{
		skD.isSelected = true;
		selectionHandler(true);
		Transform parentTransform = null;
		Transform grandParentTransform = null;
		if (gameObject != null)
		{
			parentTransform = gameObject.transform.parent;
			grandParentTransform = parentTransform.transform.parent;
		}
		if (grandParentTransform != null && grandParentTransform.transform.parent != null)
		{
			SkillToggle toggle = (SkillToggle)parentTransform.transform.gameObject.GetComponent("SkillToggle");
			SkillTreeIcon secondIcon = (SkillTreeIcon)toggle.secondSkill.GetComponent("SkillTreeIcon");
			SkillTreeIcon firstIcon = (SkillTreeIcon)toggle.firstSkill.GetComponent("SkillTreeIcon");
			if (gameObject.Equals(toggle.firstSkill))
			{
				secondIcon.skD.isSelected = false;
				secondIcon.selectionHandler(false);
			}
			else
			{
				firstIcon.skD.isSelected = false;
				firstIcon.selectionHandler(false);
			}
			tempGameObject = null;
		}
		skilltp.checkSkillAchievements();
	}

	public void Update()
	{
		// Time since learning began, in the same units as skD.learnTime.
		long elapsed = GData.getSystemCurrentTime() - skD.startLearnTime;
		string progressText = null;
		string remainingText = null;
		Vector3 progressBgPosition = default(Vector3);
		Vector3 lockPosition = default(Vector3);
		int state = skD.learnState;
		if (state == SkillTreeData.NO_LEARN_STATE)
		{
			progressText = string.Empty;
			remainingText = string.Empty;
			progressBgPosition = moveOutPosition;
			float lockX = this.transform.position.x;
			float lockY = this.transform.position.y + 2;
			Vector3 iconPosition = this.transform.position;
			lockPosition = new Vector3(lockX, lockY, iconPosition.z - 10);
		}
		else if (state == SkillTreeData.LEARNING_STATE)
		{
			if (skD.learnTime > elapsed)
			{
				// Integer division: learnTime 200 and elapsed 50 give "25%".
				progressText = (elapsed * 100 / skD.learnTime) + "%";
				remainingText = string.Empty + this.getHourTime(skD.learnTime - elapsed);
				float bgX = this.transform.position.x;
				float bgY = this.transform.position.y;
				Vector3 iconPosition = this.transform.position;
				progressBgPosition = new Vector3(bgX, bgY, iconPosition.z - 20);
				lockPosition = moveOutPosition;
			}
			else
			{
				// When time runs out the state becomes learned and getSelected makes this skill
				// the selected one of its pair.
				skD.learnState = SkillTreeData.LEARNED_STATE;
				this.normal();
				progressText = string.Empty;
				remainingText = string.Empty;
				progressBgPosition = moveOutPosition;
				getSelected();
				skilltp.buyChip.transform.position = moveOutPosition;
			}
		}
		else if (state == SkillTreeData.LEARNED_STATE)
		{
			if (skD.isSelected)
			{
				selected();
			}
			else
			{
				normal();
			}
			progressText = string.Empty;
			remainingText = string.Empty;
			progressBgPosition = moveOutPosition;
			lockPosition = moveOutPosition;
		}
		// Only icons of the panel's current hero write the labels and move the progress and lock
		// objects; other heroes' icons leave them alone.
		if (currentHeroData.Equals(SkillTreePanel.currentHeroData))
		{
			progressLableInfo.Text = progressText;
			lastLearnTime.Text = remainingText;
			learnProgressBg.transform.position = progressBgPosition;
			lvLock.transform.position = lockPosition;
		}
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Vector2 touchPosition = Input.GetTouch(0).position;
			Ray ray = Camera.main.ScreenPointToRay(touchPosition);
			// Touch path beside OnMouseDown: the handler runs only when the raycast's first hit is
			// this very object.
			if (Physics.Raycast(ray, out outHit) && outHit.transform.gameObject.GetInstanceID() == gameObject.GetInstanceID())
			{
				this.fingerDownHandler();
			}
		}
	}

	public void Main()
	{
	}
}
