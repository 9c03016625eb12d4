using UnityEngine;

public static partial class Scenes
{
	// UserInfo.heroDataList's order; the hero lists show the heroes in it.
	static readonly string[] heroListOrder = { "MARINE", "HEALER", "TANK", "WIZARD", "COWBOY", "TRAINER", "PRIEST", "DRUID" };

	// The heroes' prefabs: the hire popups and team slots (hireHeroes/hireHeroes), and the skill tree's overlays.
	static void Heroes()
	{
		Prefab("hireHeroes/heroName", g => Add(g, "SpriteText"));
		Prefab("hireHeroes/hireHeroes", g => {
			// A prefab holds no scene list: HeroIconArmy gives it the one it finds. Kept inactive, as nothing here is set.
			GameObject list = Child(g, "heroListPanel", "HeroListPanel"), hia = Child(list, "currentHIA", "HeroIconArmy");
			list.active = false;
			HireHeroes(Add(g, "TeamDragManager"), list.GetComponent("HeroListPanel"), hia.GetComponent("HeroIconArmy"));
		});
		Prefab("skillTree/Lock", g => Child(g, "Lv", "SpriteText"));
		Prefab("skillTree/progressLable", g => Add(g, "SpriteText"));
		Prefab("skillTree/learnTime", g => Add(g, "SpriteText"));
		Prefab("skillTree/highL", g => { });
		Prefab("skillTree/learnProgressBg", g => { });
	}

	// COMBINED_ARMORY: the skills ("S") and edit-team ("E") sub-screens, kept hidden until CombinedArmoryManager shows one.
	static void HeroesObjects()
	{
		GameObject m = Host.SceneObjects().Find(o => o.GetComponent("CombinedArmoryManager") != null) ?? Obj("CombinedArmoryManager", "CombinedArmoryManager");
		GameObject skill = Obj("skillObjects", null), team = Obj("editTeamObjects", null);
		Set(m.GetComponent("CombinedArmoryManager"), "skillObjects", skill, "editTeamObjects", team);
		SkillScreen(skill);
		Set(HeroList(team), "isEditTeamScene", true);
		Child(team, "EditTeamBtnScript", "EditTeamBtnScript");
		skill.active = team.active = false;
	}

	// The team slots and the hire popups of TeamDragManager, for the hero list whose icons it serves.
	static void HireHeroes(Component t, Component list, Component icon)
	{
		GameObject g = t.gameObject;
		// The four slots where TeamDragManager puts the avatars; far along z, so any nearer collider takes a tap first.
		int[] x = { -287, -92, 105, 309 };
		for (int i = 0; i < 4; i++) {
			Set(t, "collider" + i, Box(Child(g, "collider" + i, null, x[i], -172, 500), 180, 200, 10));
		}
		GameObject d = Child(g, "classDescriptionObjects", null), c = Child(g, "charPurchaseConfirmObjects", null);
		GameObject s = Child(g, "purchaseSuccessObjects", null), p = Child(g, "cashPromptObjects", null);
		Set(t, "classDescriptionObjects", d, "classNameText", Label(d, "classNameText"), "classDescriptionText", Label(d, "classDescriptionText"),
			"charPriceBtnText", Label(d, "charPriceBtnText"), "hireCurrentButton", Button(d, "hireCurrentButton", t, "enterPurchaseConfirmationState"),
			"nextHiredButton", Button(d, "nextHiredButton", t, "showNextHiredHero"), "prevHiredButton", Button(d, "prevHiredButton", t, "showPreviousHiredHero"),
			"hireCoinIcon", Child(d, "hireCoinIcon", "PackedSprite").GetComponent("PackedSprite"), "hireCreditIcon", Child(d, "hireCreditIcon", "PackedSprite").GetComponent("PackedSprite"),
			"hireCreditBG", Child(d, "hireCreditBG", "PackedSprite").GetComponent("PackedSprite"));
		Button(d, "closeDescriptionBtn", t, "closeCharDescriptionWindow");
		Set(t, "charPurchaseConfirmObjects", c, "charPurchasePromptText", Label(c, "charPurchasePromptText"), "noBtn", Button(c, "hireNoBtn", t, "declinePurchase").gameObject);
		Button(c, "hireYesBtn", t, "confirmPurchase");
		Set(t, "purchaseSuccessObjects", s, "purchaseFinishPrompt", Label(s, "purchaseFinishPrompt"));
		Button(s, "purchaseSuccessOkBtn", t, "dismissPurchaseSuccessScreen");
		Set(t, "cashPromptObjects", p, "cashPromptText", Label(p, "cashPromptText"), "heroNamePrefab", Host.Prefab("hireHeroes/heroName"));
		Button(p, "cashYesBtn", t, "willingToBuy");
		Button(p, "cashNoBtn", t, "hideCashPurchasePromptScreen");
		Set(t, "heroListPanel", list, "currentHIA", icon);
	}

	// A hero list of the eight heroes, with the TeamDragManager its icons use.
	static Component HeroList(GameObject parent)
	{
		Component tdm = Add(Child(parent, "hireHeroes", null), "TeamDragManager");
		GameObject g = Child(parent, "heroListPanel", "HeroListPanel");
		Component list = g.GetComponent("HeroListPanel");
		GameObject[] icons = new GameObject[heroListOrder.Length];
		for (int i = 0; i < icons.Length; i++) {
			string type = heroListOrder[i];
			icons[i] = Box(Child(g, type, "HeroIconArmy", -350 + 100 * i, 150, 0), 90, 140, 10);
			Set(icons[i].GetComponent("HeroIconArmy"), "heroType", type, "levelLable", Child(icons[i], type + "Lv", "SpriteText"), "heroListPanel", list,
				"tdm", tdm, "selfPrefab", Host.Prefab("heroes/" + type), "hireHeroes_Prefab", Host.Prefab("hireHeroes/hireHeroes"));
		}
		Set(list, "icons", icons);
		HireHeroes(tdm, list, icons[0].GetComponent("HeroIconArmy"));
		return list;
	}

	// The skill tree: the hero list, one HeroSkills panel a hero (six SkillToggle pairs of SkillTreeIcons), the learn
	// panel and the prompt.
	static void SkillScreen(GameObject parent)
	{
		GameObject g = Child(parent, "SkillTreePanel", "SkillTreePanel");
		Component t = g.GetComponent("SkillTreePanel");
		GameObject learn = Child(g, "learnSkillPanel", "LearnInfoPanel", 0, 0, -300), chip = Child(g, "buyChip", null), prompt = Child(g, "promptBg", "PromptPanel", 0, 0, -400);
		Component name = Label(g, "skillName", 200, 200), text = Label(g, "skillDescription", 200, 150), open = Button(g, "openLearnPanelBtn", null, "", 300, -250);
		Set(learn.GetComponent("LearnInfoPanel"), "learnBtnInfo", Button(learn, "learnBtn", null, ""), "fastLearnBtnInfo", Button(learn, "fastLearnBtn", null, ""), "learnlableInfo", Label(learn, "learnInfo"));
		Set(prompt.GetComponent("PromptPanel"), "infoTxt", Label(prompt, "promptInfo"), "okBtn", Button(prompt, "promptOkBtn", null, ""),
			"yesBtn", Button(prompt, "promptYesBtn", null, ""), "noBtn", Button(prompt, "promptNoBtn", null, ""));
		Button(chip, "buyChipBtn", null, "");
		Set(t, "heroName", Label(g, "skillHeroName"), "SkillNameLable", name, "SkillDescriptionLable", text, "openLearnPanelBtn", open.gameObject,
			"cancelBtn", Button(learn, "cancelBtn", null, "").gameObject, "LearnBtn", learn.transform.Find("learnBtn").gameObject, "FastLearnBtn", learn.transform.Find("fastLearnBtn").gameObject,
			"learnSkillPanel", learn, "buyChip", chip, "buyChip_credits", Label(chip, "buyChipCredits"), "promptBg", prompt,
			"learnPanel_coins", Label(learn, "learnCoins"), "learnPanel_credits", Label(learn, "learnCredits"),
			"Lock", Host.Prefab("skillTree/Lock"), "progressLable", Host.Prefab("skillTree/progressLable"), "highL", Host.Prefab("skillTree/highL"),
			"learnTimePrb", Host.Prefab("skillTree/learnTime"), "learnProgressBgPrb", Host.Prefab("skillTree/learnProgressBg"));
		GameObject[] panels = new GameObject[heroListOrder.Length];
		for (int h = 0; h < panels.Length; h++) {
			string type = heroListOrder[h];
			panels[h] = Child(parent, type + "Skills", "HeroSkills", 105, 511, -196);
			GameObject[] icons = new GameObject[12];
			for (int k = 0; k < 6; k++) {
				GameObject pair = Child(panels[h], type + "Pair" + (k + 1), "SkillToggle", -250 + 100 * k);
				for (int j = 0; j < 2; j++) {
					GameObject icon = icons[2 * k + j] = Child(pair, type + (2 * k + j + 1), "SkillTreeIcon", 0, 60 - 120 * j);
					Add(icon, "PackedSprite");
					// Deep, so taps reach the panel wherever it sits along z.
					Box(icon, 100, 100, 1000);
					// The panel's overlays and labels, which init hands out again; skD and currentHeroData as Unity's serializer leaves them.
					Set(icon.GetComponent("SkillTreeIcon"), "id", type + (2 * k + j + 1), "skD", new SkillTreeData(0, null, null, null, 0, 0, 0, false), "currentHeroData", new HeroData(),
						"SkillNameLable", name, "SkillDescriptionLable", text, "lvLock", Host.Prefab("skillTree/Lock"), "highL", Host.Prefab("skillTree/highL"), "tempGameObject", icon,
						"progressLable", Host.Prefab("skillTree/progressLable"), "progressLableInfo", Host.Prefab("skillTree/progressLable").GetComponent("SpriteText"), "openLearnPanelBtn", open.gameObject);
				}
				Set(pair.GetComponent("SkillToggle"), "firstSkill", icons[2 * k], "secondSkill", icons[2 * k + 1]);
			}
			Set(panels[h].GetComponent("HeroSkills"), "type", type, "icons", icons);
			Set(t, type.ToLower() + "SkillsIcon", Child(g, type.ToLower() + "SkillsIcon", "PackedSprite"));
		}
		Set(t, "HeroSkillsArray", panels, "currentSkillsPanel", panels[0], "currentSkillsPanelInfo", panels[0].GetComponent("HeroSkills"));
		Set(HeroList(parent), "isSkillScene", true);
	}
}
