/*
 * Builds the team screen when Start runs. It plays background music and places a prefab for each
 * selected hero at stand points above four name labels. It fills those labels with name and level,
 * then slides four menu buttons in from the right. All five buttons stay disabled until the last
 * slide finishes and onButtonStateComplete turns them back on. Spawned avatars are destroyed on
 * disable, and HeroMgr.clear runs on destroy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class yourTeam : MonoBehaviour
{
	public GameObject changeTeamBtn;
	public GameObject trainSkillsBtn;
	public GameObject gearBtn;
	public GameObject merchantBtn;
	public GameObject backBtn;

	public GameObject heroName_first;
	public GameObject heroName_second;
	public GameObject heroName_third;
	public GameObject heroName_fourth;

	public GameObject heroLv_first;
	public GameObject heroLv_second;
	public GameObject heroLv_third;
	public GameObject heroLv_fourth;

	/// <summary>
	/// Four stand points, indexed by how many heroes have been placed so far.
	/// </summary>
	private Vector3[] positions;
	/// <summary>
	/// Holds only the most recently spawned hero.
	/// </summary>
	private GameObject obj;

	[HideInInspector]
	public ArrayList avatars;

	public void Awake()
	{
		// Disabling here keeps the buttons dead before Start begins their slide-in.
		changeTeamBgButtonState(false);
	}

	public void Start()
	{
		MusicManager.playBgMusic("bg_hero_ui");
		getStandPosition();
		// Must run after getStandPosition, because it reads positions.
		getSelectedHeroes();
		teamBgBtnAnima();
		// The coroutine runs on CacheMgr.instance, so its lifetime follows that object rather than
		// this screen.
		if (GData.isTouch4)
			CacheMgr.instance.StartCoroutine(CacheMgr.instance.downLoadVideo(GData.hasNetwork()));
	}

	public void OnEnable()
	{
	}

	/// <summary>
	/// avatars is only created once a selected hero is found, so with no selected hero it is still
	/// null here and there is nothing to destroy.
	/// </summary>
	public void OnDisable()
	{
		for (int i = 0; avatars != null && i < avatars.Count; ++i)
		{
			GameObject go = (GameObject)avatars[i];
			GameObject.Destroy(go);
		}
	}

	public void getStandPosition()
	{
		// Each stand point sits 65 units above its label, so a label at (100, 200, 0) gives (100,
		// 265, 0).
		positions = new Vector3[] { new Vector3(heroName_first.transform.position.x, heroName_first.transform.position.y + 65, heroName_first.transform.position.z)
					, new Vector3(heroName_second.transform.position.x, heroName_second.transform.position.y + 65, heroName_second.transform.position.z)
					, new Vector3(heroName_third.transform.position.x, heroName_third.transform.position.y + 65, heroName_third.transform.position.z)
					, new Vector3(heroName_fourth.transform.position.x, heroName_fourth.transform.position.y + 65, heroName_fourth.transform.position.z) };
	}

	//获得已选中 属性
	public void getSelectedHeroes()
	{
		int count = 0;
		for (int i = 0; i < UserInfo.heroDataList.length; ++i)
		{
			HeroData heroData = (HeroData)UserInfo.heroDataList[i];
			if (heroData.isSelect == false)
			{
				continue;
			}

			// Spawned far off to the side, then moved onto a stand point only if a slot is free.
			obj = (GameObject)GameObject.Instantiate(CacheMgr.getHeroPrb(heroData.type), new Vector3(2000, 0, 0), transform.rotation);
			if (avatars == null) avatars = new ArrayList();
			avatars.Add(obj);

			// count advances only for placed heroes, so slots fill in the order selected heroes
			// appear in heroDataList.
			if (count < positions.Length && obj != null)
			{
				obj.transform.position = positions[count];
				Hero hero = (Hero)obj.GetComponent("Hero");
				hero.initData(heroData);

				// The scale is applied to hero.model, not to the spawned root object.
				if (heroData.type == HeroData.HEALER)//治疗师，头大，尺寸变化
					hero.model.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
				else
					hero.model.transform.localScale = new Vector3(0.8f, 0.8f, 1f);

				showHeroName(heroData, count);

				count++;
			}
		}
	}

	public void showHeroName(HeroData heroData, int count)
	{
		// Counts outside 0 to 3 update no label; getSelectedHeroes only passes 0 to 3.
		switch (count)
		{
			case 0:
				getText(heroName_first, getHeroName(heroData.nickName));
				getText(heroLv_first, "Level: " + heroData.lv);
				break;
			case 1:
				getText(heroName_second, getHeroName(heroData.nickName));
				getText(heroLv_second, "Level: " + heroData.lv);
				break;
			case 2:
				getText(heroName_third, getHeroName(heroData.nickName));
				getText(heroLv_third, "Level: " + heroData.lv);
				break;
			case 3:
				getText(heroName_fourth, getHeroName(heroData.nickName));
				getText(heroLv_fourth, "Level: " + heroData.lv);
				break;
		}
	}


	public void getText(GameObject textObj, string text)
	{
		SpriteText sp = (SpriteText)textObj.GetComponent("SpriteText");
		sp.Text = text;
	}

	//名字的分行显示
	public string getHeroName(string name)
	{
		// Only the first space splits the name: "Sir John Smith" becomes "Sir" and "John Smith" on
		// two lines.
		int spaceIndex = name.IndexOf(" ");
		if (spaceIndex < 0)
			return name;

		string firstHalf = name.Substring(0, spaceIndex);
		string secondHalf = name.Substring(spaceIndex + 1);
		return firstHalf + "\n" + secondHalf;
	}

	public void teamBgBtnAnima()
	{
		// Locks the buttons for the length of the animation, whether or not Awake already did.
		changeTeamBgButtonState(false);

		// MoveFrom starts each button 700 units to the right and moves it back to where it stands
		// now.
		Vector3 value1 = new Vector3(changeTeamBtn.transform.position.x + 700, changeTeamBtn.transform.position.y, changeTeamBtn.transform.position.z);
		Vector3 value2 = new Vector3(trainSkillsBtn.transform.position.x + 700, trainSkillsBtn.transform.position.y, trainSkillsBtn.transform.position.z);
		Vector3 value3 = new Vector3(gearBtn.transform.position.x + 700, gearBtn.transform.position.y, gearBtn.transform.position.z);
		Vector3 value4 = new Vector3(merchantBtn.transform.position.x + 700, merchantBtn.transform.position.y, merchantBtn.transform.position.z);

		// The delays are staggered by 0.25 s. At speed 600, each 700-unit move takes about 1.17 s,
		// so the merchant button lands at about 2.17 s.
		iTween.MoveFrom(changeTeamBtn, iTween.Hash("position", value1
		                                         , "speed", 600
		                                         , "delay", 0.25f));
		iTween.MoveFrom(trainSkillsBtn, iTween.Hash("position", value2
		                                         , "speed", 600
		                                         , "delay", 0.5f));
		iTween.MoveFrom(gearBtn, iTween.Hash("position", value3
		                                         , "speed", 600
		                                         , "delay", 0.75f));
		// Only this tween has a completion callback; with the longest delay and the same distance
		// and speed, it finishes last.
		iTween.MoveFrom(merchantBtn, iTween.Hash("position", value4
		                                         , "speed", 600
		                                         , "delay", 1f
		                                         , "onComplete", "onButtonStateComplete"
		                                         , "onCompleteTarget", this.gameObject));
	}

	public void changeTeamBgButtonState(bool state)
	{
		// backBtn is included here even though it is not animated.
		UIButton btn = null;

		btn = (UIButton)changeTeamBtn.GetComponent("UIButton");
		btn.controlIsEnabled = state;
		btn = (UIButton)trainSkillsBtn.GetComponent("UIButton");
		btn.controlIsEnabled = state;
		btn = (UIButton)gearBtn.GetComponent("UIButton");
		btn.controlIsEnabled = state;
		btn = (UIButton)merchantBtn.GetComponent("UIButton");
		btn.controlIsEnabled = state;
		btn = (UIButton)backBtn.GetComponent("UIButton");
		btn.controlIsEnabled = state;
	}

	public void onButtonStateComplete()
	{
		if (TutorialUI.instance.isInHireTutorial())
		{
		}
		if (TutorialUI.instance.isInFightTutorial())
		{
		}

		// Re-enables all five buttons, including back.
		changeTeamBgButtonState(true);
	}

	public void OnDestroy()
	{
		HeroMgr.clear();
	}
}
