using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Jobs 2 and 3: the battle tutorial and the UI tutorials.
public class TutorialTests
{
	// A new player's lessons: text, move (one circle, then one for each hero), attack A, heal, attack B, skill.
	const string Lessons = "wait 12;tap teachInfoBottom;tap teachInfoBottom;wait 1;drag MARINE(Clone) targetCircelPrb(Clone);wait 5;"
		+ "drag MARINE(Clone) targetCircelPrb(Clone);wait 3;drag HEALER(Clone) targetCircelPrb(Clone);wait 5;show;"
		+ "drag MARINE(Clone) TrooperA(Clone);wait 8;tap teachInfoBottom;tap teachInfoBottom;tap teachInfoBottom;wait 2;"
		+ "drag HEALER(Clone) healIcon0;wait 40;show;tap teachInfoBottom;drag MARINE(Clone) TrooperA(Clone);wait 8;"
		+ "tap HEALER(Clone);wait 1;tap skIcon1;wait 1;show;";

	const string ToLevel1 = "wait 3;send MainBtnHandler gotoToMap;wait 1;tap buttonA;wait 1;tap level1;";

	// The merchant's supplies with only the chest and the key (the cached game data without the two pills), and coins
	// for the chest.
	static string ChestAndKey()
	{
		string save = Play.Returning();
		Play.EditGameData(save, d => Regex.Replace(d, "<item id=\"981[12]\"[^\n]*\n", ""));
		Play.SetSaved(save, "coins", 3000);
		return save;
	}

	static int Count(string show, string name)
	{
		return Regex.Matches(show, "^" + Regex.Escape(name) + "$", RegexOptions.Multiline).Count;
	}

	[Fact]
	public void Job2_TheLessonsRunThroughToTheBattleOnTheFirePlanetsFirstLevel()
	{
		string save = Play.NewSave();
		string output = Play.Run(save, Lessons + "tap teachInfoBottom;wait 15;show;drag MARINE(Clone) TrooperA(Clone);wait 40;tap homeBtn;wait 1");
		string[] shows = Play.Shows(output);
		Assert.Contains("details: An enemy! Drag from me onto it to attack.", shows[0]);
		Assert.Contains("details: It hits hard!", shows[1]);
		Assert.Contains("details: Area clear. Well done.", shows[2]);
		Assert.Contains("cdTxt: 11", shows[2]);
		Assert.StartsWith("battleScene", shows[3]);
		Assert.Contains("\"step\":17", output);
		// Each hero's arrival in its circle counts once.
		Assert.Single(Regex.Matches(output, "track fueStep .*\"step\":6\\b"));
		// The first level of the fire planet won: level 2 open.
		Assert.Contains("[\\\"1|1|0|1|", Play.Saved(save));
		// The hero videos downloaded during the lessons are kept on the map.
		Assert.Equal(9, Directory.GetFiles(save, "*.mp4").Length);
	}

	// The skill tutorial once a hero reaches level 5 (mask and arrows on the pair, then on the learn button), the
	// resurrection tutorial when a hero falls, the chest and key dialogs; each kept as seen.
	[Fact]
	public void Job3_TheSkillResurrectionChestAndKeyTutorials()
	{
		string output = Play.Run(Play.Heroes(4, 380, "MARINE", "HEALER", "TANK", "WIZARD"), ToLevel1 + "wait 8;drag MARINE(Clone) TrooperA(Clone);wait 30;show;"
			+ "tap okBtn;wait 2;tap okBtn;wait 1;show;tap MARINE3;wait 1;tap okBtn;tap okBtn;wait 1;show;tap openLearnPanelBtn;wait 1;show;prefs");
		string[] shows = Play.Shows(output);
		Assert.Contains("infoTxt: One of your characters just reached level 5!", shows[0]);
		Assert.StartsWith("combinedArmory", shows[1]);
		Assert.Equal(1, Count(shows[1], "blackMask(Clone)"));
		Assert.Equal(2, Count(shows[1], "tutorialArrow(Clone)"));
		Assert.Equal(1, Count(shows[2], "tutorialArrow(Clone)"));
		Assert.Contains("infoTxt: Here you can choose to train the skill over time, or learn it instantly!", shows[3]);
		Assert.Equal(0, Count(shows[3], "blackMask(Clone)") + Count(shows[3], "tutorialArrow(Clone)"));
		Assert.Contains("SKILL_TUTORIAL = 1", output);

		// The healer falls at about 126 s; the marine fights on.
		shows = Play.Shows(Play.Run(Play.Heroes(1, 0, "HEALER", "MARINE"), ToLevel1 + "wait 128;show;tap okBtn;wait 1;show;tap ItemIconsRL;wait 1;show"));
		Assert.Contains("infoTxt: What just happened? One of your characters died!", shows[0]);
		Assert.Equal(1, Count(shows[1], "tutorialArrow(Clone)"));
		Assert.Equal(0, Count(shows[2], "tutorialArrow(Clone)"));

		shows = Play.Shows(Play.Run(ChestAndKey(), "wait 3;tap merchantBtn;wait 1;tap showSupplies;tap creditBuyBtn;tap yesBtn;wait 1;show;tap okBtn;"
			+ "tap coinsBuyBtn;tap yesBtn;wait 1;show;tap okBtn;tap coinsBuyBtn;tap yesBtn;wait 1;show"));
		Assert.Contains("infoTxt: You've got a key!  Now go tap on the Spoils of War Chests and see what's inside!", shows[0]);
		Assert.Contains("infoTxt: You've found a Spoils of War Chest!", shows[1]);
		Assert.DoesNotContain("AlertView", shows[2]);
	}

	// Each dialog comes once, and only to a player who began as a new one (the TutorialUI pref); the key's wording
	// follows whether the chest's dialog has been seen.
	[Fact]
	public void TheChestAndKeyDialogsComeOnceToAPlayerWhoBeganNew()
	{
		string[] shows = Play.Shows(Play.Run(ChestAndKey(), "wait 3;tap merchantBtn;wait 1;tap showSupplies;tap coinsBuyBtn;tap yesBtn;wait 1;show;tap okBtn;"
			+ "tap creditBuyBtn;tap yesBtn;wait 1;show;tap okBtn;tap creditBuyBtn;tap yesBtn;wait 1;show"));
		Assert.Contains("infoTxt: You've found a Spoils of War Chest!", shows[0]);
		Assert.Contains("infoTxt: What does this key open? Could be a Chest Key.", shows[1]);
		Assert.DoesNotContain("AlertView", shows[2]);

		string save = ChestAndKey(), prefs = Path.Combine(save, "PlayerPrefs.txt");
		File.WriteAllText(prefs, Regex.Replace(File.ReadAllText(prefs), "[^\n]*\tTutorialUI\t[^\n]*\n?", ""));
		string output = Play.Run(save, "wait 3;tap merchantBtn;wait 1;tap showSupplies;tap creditBuyBtn;tap yesBtn;wait 1;show;prefs");
		Assert.DoesNotContain("AlertView", Play.Shows(output)[0]);
		Assert.DoesNotContain("BOX_KEY", output);
	}

	// Not offered with no pill at hand; once seen, not again.
	[Fact]
	public void TheResurrectionTutorialNeedsAPillAndComesOnce()
	{
		string save = Play.Heroes(1, 0, "HEALER", "MARINE"), fall = ToLevel1 + "wait 128;show";
		Play.SetSaved(save, "relive", 0);
		Assert.DoesNotContain("AlertView", Play.Run(save, fall));
		Play.SetSaved(save, "relive", 1);
		Assert.Contains("infoTxt: What just happened?", Play.Run(save, fall));
		Assert.DoesNotContain("AlertView", Play.Run(save, fall));
	}

	// With the tutorial's pair of skills (the second and third) learned, the skill tutorial ends at once.
	[Fact]
	public void TheSkillTutorialEndsAtOnceWhenItsPairIsLearned()
	{
		string save = Play.Heroes(4, 380, "MARINE", "HEALER", "TANK", "WIZARD"), file = Path.Combine(save, "saveGame.dat");
		File.WriteAllText(file, File.ReadAllText(file).Replace("\\\"MARINE1\\\":-1", "\\\"MARINE1\\\":-1,\\\"MARINE2\\\":-1,\\\"MARINE3\\\":-1"));
		string[] shows = Play.Shows(Play.Run(save, ToLevel1 + "wait 8;drag MARINE(Clone) TrooperA(Clone);wait 30;tap okBtn;wait 2;show"));
		Assert.Contains("infoTxt: Congrats! Looks like you've mastered skill learning on your own.", shows[0]);
		Assert.Equal(0, Count(shows[0], "blackMask(Clone)") + Count(shows[0], "tutorialArrow(Clone)"));
	}
}
