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
			GameObject list = HChild(g, "heroListPanel", "HeroListPanel"), hia = HChild(list, "currentHIA", "HeroIconArmy");
			list.active = false;
			HireHeroes(Add(g, "TeamDragManager"), list.GetComponent("HeroListPanel"), hia.GetComponent("HeroIconArmy"));
		});
		Prefab("skillTree/Lock", g => HChild(g, "Lv", "SpriteText"));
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
		HChild(team, "EditTeamBtnScript", "EditTeamBtnScript");
		skill.active = team.active = false;
	}

	// The team slots and the hire popups of TeamDragManager, for the hero list whose icons it serves.
	static void HireHeroes(Component t, Component list, Component icon)
	{
		GameObject g = t.gameObject;
		// The four slots where TeamDragManager puts the avatars; far along z, so any nearer collider takes a tap first.
		int[] x = { -287, -92, 105, 309 };
		for (int i = 0; i < 4; i++) {
			GameObject can = HChild(g, "collider" + i, null, x[i], -172, 500);
			can.AddComponent<BoxCollider>().size = new Vector3(180, 200, 10);
			Set(t, "collider" + i, can);
		}
		GameObject d = HChild(g, "classDescriptionObjects", null), c = HChild(g, "charPurchaseConfirmObjects", null);
		GameObject s = HChild(g, "purchaseSuccessObjects", null), p = HChild(g, "cashPromptObjects", null);
		Set(t, "classDescriptionObjects", d, "classNameText", HText(d, "classNameText"), "classDescriptionText", HText(d, "classDescriptionText"),
			"charPriceBtnText", HText(d, "charPriceBtnText"), "hireCurrentButton", HBtn(d, "hireCurrentButton", t, "enterPurchaseConfirmationState"),
			"nextHiredButton", HBtn(d, "nextHiredButton", t, "showNextHiredHero"), "prevHiredButton", HBtn(d, "prevHiredButton", t, "showPreviousHiredHero"),
			"hireCoinIcon", HChild(d, "hireCoinIcon", "PackedSprite").GetComponent("PackedSprite"), "hireCreditIcon", HChild(d, "hireCreditIcon", "PackedSprite").GetComponent("PackedSprite"),
			"hireCreditBG", HChild(d, "hireCreditBG", "PackedSprite").GetComponent("PackedSprite"));
		HBtn(d, "closeDescriptionBtn", t, "closeCharDescriptionWindow");
		Set(t, "charPurchaseConfirmObjects", c, "charPurchasePromptText", HText(c, "charPurchasePromptText"), "noBtn", HBtn(c, "hireNoBtn", t, "declinePurchase").gameObject);
		HBtn(c, "hireYesBtn", t, "confirmPurchase");
		Set(t, "purchaseSuccessObjects", s, "purchaseFinishPrompt", HText(s, "purchaseFinishPrompt"));
		HBtn(s, "purchaseSuccessOkBtn", t, "dismissPurchaseSuccessScreen");
		Set(t, "cashPromptObjects", p, "cashPromptText", HText(p, "cashPromptText"), "heroNamePrefab", Host.Prefab("hireHeroes/heroName"));
		HBtn(p, "cashYesBtn", t, "willingToBuy");
		HBtn(p, "cashNoBtn", t, "hideCashPurchasePromptScreen");
		Set(t, "heroListPanel", list, "currentHIA", icon);
	}

	// A hero list of the eight heroes, with the TeamDragManager its icons use.
	static Component HeroList(GameObject parent)
	{
		Component tdm = Add(HChild(parent, "hireHeroes", null), "TeamDragManager");
		GameObject g = HChild(parent, "heroListPanel", "HeroListPanel");
		Component list = g.GetComponent("HeroListPanel");
		GameObject[] icons = new GameObject[heroListOrder.Length];
		for (int i = 0; i < icons.Length; i++) {
			string type = heroListOrder[i];
			icons[i] = HChild(g, type, "HeroIconArmy", -350 + 100 * i, 150, 0);
			icons[i].AddComponent<BoxCollider>().size = new Vector3(90, 140, 10);
			Set(icons[i].GetComponent("HeroIconArmy"), "heroType", type, "levelLable", HChild(icons[i], type + "Lv", "SpriteText"), "heroListPanel", list,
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
		GameObject g = HChild(parent, "SkillTreePanel", "SkillTreePanel");
		Component t = g.GetComponent("SkillTreePanel");
		GameObject learn = HChild(g, "learnSkillPanel", "LearnInfoPanel", 0, 0, -300), chip = HChild(g, "buyChip", null), prompt = HChild(g, "promptBg", "PromptPanel", 0, 0, -400);
		Component name = HText(g, "skillName", 200, 200), text = HText(g, "skillDescription", 200, 150), open = HBtn(g, "openLearnPanelBtn", null, "", 300, -250);
		Set(learn.GetComponent("LearnInfoPanel"), "learnBtnInfo", HBtn(learn, "learnBtn", null, ""), "fastLearnBtnInfo", HBtn(learn, "fastLearnBtn", null, ""), "learnlableInfo", HText(learn, "learnInfo"));
		Set(prompt.GetComponent("PromptPanel"), "infoTxt", HText(prompt, "promptInfo"), "okBtn", HBtn(prompt, "promptOkBtn", null, ""),
			"yesBtn", HBtn(prompt, "promptYesBtn", null, ""), "noBtn", HBtn(prompt, "promptNoBtn", null, ""));
		HBtn(chip, "buyChipBtn", null, "");
		Set(t, "heroName", HText(g, "skillHeroName"), "SkillNameLable", name, "SkillDescriptionLable", text, "openLearnPanelBtn", open.gameObject,
			"cancelBtn", HBtn(learn, "cancelBtn", null, "").gameObject, "LearnBtn", learn.transform.Find("learnBtn").gameObject, "FastLearnBtn", learn.transform.Find("fastLearnBtn").gameObject,
			"learnSkillPanel", learn, "buyChip", chip, "buyChip_credits", HText(chip, "buyChipCredits"), "promptBg", prompt,
			"learnPanel_coins", HText(learn, "learnCoins"), "learnPanel_credits", HText(learn, "learnCredits"),
			"Lock", Host.Prefab("skillTree/Lock"), "progressLable", Host.Prefab("skillTree/progressLable"), "highL", Host.Prefab("skillTree/highL"),
			"learnTimePrb", Host.Prefab("skillTree/learnTime"), "learnProgressBgPrb", Host.Prefab("skillTree/learnProgressBg"));
		GameObject[] panels = new GameObject[heroListOrder.Length];
		for (int h = 0; h < panels.Length; h++) {
			string type = heroListOrder[h];
			panels[h] = HChild(parent, type + "Skills", "HeroSkills", 105, 511, -196);
			GameObject[] icons = new GameObject[12];
			for (int k = 0; k < 6; k++) {
				GameObject pair = HChild(panels[h], type + "Pair" + (k + 1), "SkillToggle", -250 + 100 * k);
				for (int j = 0; j < 2; j++) {
					GameObject icon = icons[2 * k + j] = HChild(pair, type + (2 * k + j + 1), "SkillTreeIcon", 0, 60 - 120 * j);
					Add(icon, "PackedSprite");
					// Deep, so taps reach the panel wherever it sits along z.
					icon.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1000);
					// The panel's overlays and labels, which init hands out again; skD and currentHeroData as Unity's serializer leaves them.
					Set(icon.GetComponent("SkillTreeIcon"), "id", type + (2 * k + j + 1), "skD", new SkillTreeData(0, null, null, null, 0, 0, 0, false), "currentHeroData", new HeroData(),
						"SkillNameLable", name, "SkillDescriptionLable", text, "lvLock", Host.Prefab("skillTree/Lock"), "highL", Host.Prefab("skillTree/highL"), "tempGameObject", icon,
						"progressLable", Host.Prefab("skillTree/progressLable"), "progressLableInfo", Host.Prefab("skillTree/progressLable").GetComponent("SpriteText"), "openLearnPanelBtn", open.gameObject);
				}
				Set(pair.GetComponent("SkillToggle"), "firstSkill", icons[2 * k], "secondSkill", icons[2 * k + 1]);
			}
			Set(panels[h].GetComponent("HeroSkills"), "type", type, "icons", icons);
			Set(t, type.ToLower() + "SkillsIcon", HChild(g, type.ToLower() + "SkillsIcon", "PackedSprite"));
		}
		Set(t, "HeroSkillsArray", panels, "currentSkillsPanel", panels[0], "currentSkillsPanelInfo", panels[0].GetComponent("HeroSkills"));
		Set(HeroList(parent), "isSkillScene", true);
	}

	static GameObject HChild(GameObject parent, string name, string script, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = Obj(name, script);
		g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static Component HText(GameObject parent, string name, float x = 0, float y = 0)
	{
		return HChild(parent, name, "SpriteText", x, y).GetComponent("SpriteText");
	}

	static Component HBtn(GameObject parent, string name, Component target, string method, float x = 0, float y = 0, float z = 0)
	{
		Component b = HChild(parent, name, "UIButton", x, y, z).GetComponent("UIButton");
		Set(b, "scriptWithMethodToInvoke", target, "methodToInvoke", method);
		return b;
	}
}
