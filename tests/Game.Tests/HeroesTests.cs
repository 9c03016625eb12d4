/*
 * Drives the armory screens (hiring, team editing, the skill tree and research requests) with
 * Play.Run command strings, then checks the printed UI text and the save's JSON. The save nests
 * each hero as a JSON string inside the top-level object, so Hero parses twice. Selected turns the
 * heroes' isSelect flags into a list in a fixed type order. Several tests run the same save more
 * than once, checking that changes persist from one start to the next.
 */
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Jobs 8, 9, 17, 18: hire a hero, edit the team, the skill tree, research requests.
public class HeroesTests
{
	/// <summary>
	/// Opens the armory from the main menu and then switches it to the edit-team scene; Skills does
	/// the same for the skill tree.
	/// </summary>
	const string Team = "wait 1;send MainBtnHandler gotoEditTeam;wait 1;send CombinedArmoryManager toEditTeamScene;wait 1;";
	const string Skills = "wait 1;send MainBtnHandler gotoToSkillTreePanel;wait 1;send CombinedArmoryManager toSkillScene;wait 1;";
	// MARINE2 and HEALER2 each pair with their hero's first skill, which every hero starts with.
	const string LearnMarine2 = "tap MARINE2;wait 1;tap openLearnPanelBtn;wait 1;tap yesBtn;wait 1;";

	static JsonElement Saved(string save)
	{
		return JsonDocument.Parse(Play.Saved(save)).RootElement;
	}

	static JsonElement Hero(string save, string type)
	{
		// The hero's entry is a string holding JSON, so GetString comes before the second parse.
		return JsonDocument.Parse(Saved(save).GetProperty(type).GetString()).RootElement;
	}

	static string[] Selected(string save)
	{
		// The result follows this array's order, not the slot order, so expected arrays must use
		// the same order; GetProperty throws if a save lacks one of these types.
		return new[] { "MARINE", "HEALER", "TANK", "WIZARD", "COWBOY", "TRAINER", "PRIEST", "DRUID" }.Where(t => Hero(save, t).GetProperty("isSelect").GetBoolean()).ToArray();
	}

	[Fact]
	public void HireAHeroWithCoinsAndWithCreditsOrGoToTheMerchant()
	{
		string save = Play.Returning();
		// The returning save cannot afford the 2000-coin Cowboy, and Yes on the cash prompt loads
		// the merchant scene.
		string poor = Play.Run(save, Team + "tap COWBOY;wait 1;show;tap hireCurrentButton;wait 1;show;tap cashYesBtn;wait 1");
		Assert.Contains("classNameText: Cowboy", poor);
		Assert.Contains("charPriceBtnText: 2000", poor);
		Assert.Contains("cashPromptText: You don't have enough coins! Want to get some?", poor);
		Assert.Contains("CacheMgr.loadScene: merchant", poor);

		// 5000 coins and 100 credits cover both hires: 5000 − 2000 = 3000 coins and 100 − 30 = 70
		// credits.
		Play.SetSaved(save, "coins", 5000, "credits", 100);
		string hire = Play.Run(save, Team + "tap COWBOY;wait 1;tap hireCurrentButton;wait 1;show;tap hireYesBtn;wait 1;show;tap purchaseSuccessOkBtn;wait 1;"
			+ "tap PRIEST;wait 1;tap hireCurrentButton;wait 1;show;tap hireYesBtn;wait 1;show;tap purchaseSuccessOkBtn;send EditTeamBtnScript returnToMain;wait 1");
		Assert.Contains("charPurchasePromptText: Buy Cowboy for 2000 coins ?", hire);
		Assert.Contains("purchaseFinishPrompt: Cowboy is on your team!", hire);
		Assert.Contains("charPurchasePromptText: Buy Priest for 30 credits ?", hire);
		Assert.Contains("purchaseFinishPrompt: Priest is on your team!", hire);
		Assert.Equal(3000, Saved(save).GetProperty("coins").GetInt32());
		Assert.Equal(70, Saved(save).GetProperty("credits").GetInt32());

		// A fresh start lists both new heroes at level 1, so the hires were saved.
		string again = Play.Run(save, Team + "show");
		Assert.Contains("COWBOYLv: Lv1", again);
		Assert.Contains("PRIESTLv: Lv1", again);
	}

	[Fact]
	public void DragHeroesInAndOutOfTheSlotsAndYourTeamShowsTheSavedTeam()
	{
		string save = Play.Returning();
		// Healbot shows only in the first show, while Tank appears once in each list: collider2's
		// hero is removed and Tank is dragged into slot 1.
		string edit = Play.Run(save, Team + "show;tap collider2;wait 1;drag TANK collider1;wait 1;show;send EditTeamBtnScript returnToMain;wait 1");
		Assert.Single(Regex.Matches(edit, "heroName\\(Clone\\): Healbot"));
		Assert.Equal(2, Regex.Matches(edit, "heroName\\(Clone\\): Tank").Count);
		Assert.Equal(new[] { "MARINE", "TANK", "WIZARD" }, Selected(save));

		string menu = Play.Run(save, "wait 3;show");
		Assert.Contains("heroName_first: Marine", menu);
		Assert.Contains("heroName_second: Tank", menu);
		Assert.Contains("heroName_third: Wizard", menu);
		Assert.DoesNotContain("heroName_fourth:", menu);

		// With no hero in the team the main menu is left as well.
		Assert.DoesNotContain("Exception", Play.Run(Play.Heroes(1, 0), "wait 3;send MainBtnHandler gotoToMap;wait 1"));
	}

	[Fact]
	public void LearnSkillsWithCoinsOverTimeOrAtOnceWithCreditsAndChooseOneOfAPair()
	{
		string save = Play.Returning();
		// The coins are spent at once (down to 800, 200 taken), but skList stays unchanged until
		// the 5-second learn time has passed.
		string learn = Play.Run(save, Skills + "tap MARINE2;wait 1;tap openLearnPanelBtn;wait 1;show;tap yesBtn;wait 1;show;tap learnBtn;wait 1;show;send CombinedArmoryManager toArmoryScene;wait 1");
		Assert.Contains("infoTxt: You can either use this skill or Space Cadet's March, but not both. Learn this skill anyway?", learn);
		Assert.Contains("learnInfo: This skill will take 5 Seconds to learn.", learn);
		Assert.Contains("learnCoins: 200", learn);
		Assert.Contains("buyChipCredits: 2", learn);
		Assert.Equal(800, Saved(save).GetProperty("coins").GetInt32());
		Assert.Equal("[\"Space Cadet's March\"]", Hero(save, "MARINE").GetProperty("skList").GetRawText());

		// Sleeping past the 5-second learn time lets the next start finish MARINE2, which replaces
		// Space Cadet's March.
		Thread.Sleep(6000);
		string later = Play.Run(save, Skills + "tap HEALER;wait 1;show;tap HEALER2;wait 1;tap openLearnPanelBtn;wait 1;tap yesBtn;wait 1;tap fastLearnBtn;wait 1;show;"
			+ "tap HEALER1;wait 1;send CombinedArmoryManager toArmoryScene;wait 1");
		Assert.Contains("skillHeroName: Healbot", later);
		Assert.Contains("promptInfo: Congratulations! You have learned Nano Swarm", later);
		Assert.Equal("[\"Suppressing Fire\"]", Hero(save, "MARINE").GetProperty("skList").GetRawText());
		Assert.Equal("[\"Shock Therapy\"]", Hero(save, "HEALER").GetProperty("skList").GetRawText());
		// The fast learn costs the 2 credits shown in buyChipCredits.
		Assert.Equal(18, Saved(save).GetProperty("credits").GetInt32());
		JsonElement learned = JsonDocument.Parse(Saved(save).GetProperty("skill_learn_info").GetString()).RootElement;
		// Both finished skills hold -1 in skill_learn_info.
		Assert.Equal(-1, learned.GetProperty("MARINE2").GetInt32());
		Assert.Equal(-1, learned.GetProperty("HEALER2").GetInt32());
	}

	[Fact]
	public void AcceptAndDeclineResearchRequests()
	{
		string requests = "[{\"id\":\"7\",\"name\":\"Ann\",\"heroType\":\"TANK\",\"accept\":\"1\"},{\"id\":\"8\",\"name\":\"Bob\",\"heroType\":\"MARINE\",\"accept\":\"2\"},"
			+ "{\"id\":\"9\",\"name\":\"Cy\",\"heroType\":\"HEALER\",\"accept\":\"2\"}]";
		// Ann's entry (accept "1") is handled on load; Bob's and Cy's are shown in turn, and each
		// reply prints a success.
		string output = Play.Run(Play.Returning(), "wait 1;send TutorPanel initTutorWindow " + requests + ";show;tap accept;wait 1;show;tap decline;wait 1;show");
		Assert.Contains("you have a teacher.  save this heroDataTANK", output);
		Assert.Contains("multiTutorName: Bob want you for his Technomancer research!", output);
		Assert.Contains("multiTutorName: Cy want you for his Technomancer research!", output);
		Assert.Contains("multiTutorName: No more Technomancer research request for now!", output);
		Assert.Equal(2, Regex.Matches(output, "w.text: success").Count);

		// A pending request first in the list is shown first.
		requests = "[{\"id\":\"5\",\"name\":\"Dee\",\"heroType\":\"TANK\",\"accept\":\"2\"},{\"id\":\"6\",\"name\":\"Eve\",\"heroType\":\"MARINE\",\"accept\":\"2\"}]";
		// Dee's pending request comes first in this list, so it is the one shown.
		output = Play.Run(Play.Returning(), "wait 1;send TutorPanel initTutorWindow " + requests + ";show");
		Assert.Contains("multiTutorName: Dee want you for his Technomancer research!", output);
	}

	// The last hero stays in the team; a list shown again counts its selected heroes again.
	[Fact]
	public void TheTeamKeepsOneHeroAndCountsAgainWhenShownAgain()
	{
		string save = Play.Returning();
		// The scene is left and re-entered before the slots are tapped, so the selected heroes are
		// counted again from that second showing.
		Play.Run(save, Team + "send CombinedArmoryManager toArmoryScene;wait 1;send CombinedArmoryManager toEditTeamScene;wait 1;"
			+ "tap collider0;wait 1;tap collider1;wait 1;tap collider2;wait 1;tap collider3;wait 1;drag TANK collider1;wait 1;send EditTeamBtnScript returnToMain;wait 1");
		Assert.Equal(new[] { "TANK", "WIZARD" }, Selected(save));
	}

	// Paging through the hired heroes shows each with its own avatar, whatever order the hero list has; a
	// description left open with the screen shows the next one asked for on return.
	[Fact]
	public void PagingThroughTheTeamShowsEachHeroWithItsAvatar()
	{
		string output = Play.Run(Play.Returning(), Team + "tap MARINE;wait 1;tap nextHiredButton;wait 1;show");
		Assert.Contains("classNameText: Healbot", output);
		// The last hero-clone line printed is the avatar on show, so it must match the described
		// hero.
		Assert.Equal("HEALER", Regex.Matches(output, "^(\\w+)\\(Clone\\)$", RegexOptions.Multiline).Last().Groups[1].Value);

		output = Play.Run(Play.Returning(), Team + "tap COWBOY;wait 1;send CombinedArmoryManager toArmoryScene;wait 1;send CombinedArmoryManager toEditTeamScene;wait 1;"
			+ "tap PRIEST;wait 1;show");
		Assert.Contains("classNameText: Priest", output);
		Assert.Equal("PRIEST", Regex.Matches(output, "^(\\w+)\\(Clone\\)$", RegexOptions.Multiline).Last().Groups[1].Value);
	}

	// Too poor, a locked level, a later skill before the sixth: a prompt or an alert, and nothing is spent.
	[Fact]
	public void SkillsAndHiresThatCannotBeHadSayWhy()
	{
		string save = Play.Returning();
		// With 100 coins and 1 credit, the 30-credit Priest, the 200-coin learn and the 2-credit
		// fast learn are all out of reach.
		Play.SetSaved(save, "coins", 100, "credits", 1);
		string output = Play.Run(save, Team + "tap PRIEST;wait 1;tap hireCurrentButton;wait 1;show;tap cashNoBtn;wait 1;send CombinedArmoryManager toSkillScene;wait 1;" + LearnMarine2 + "tap learnBtn;wait 1;show;"
			+ "tap fastLearnBtn;wait 1;show;tap MARINE3;wait 1;tap openLearnPanelBtn;wait 1;tap learnBtn;wait 1;show;tap MARINE7;wait 1;tap openLearnPanelBtn;wait 1;show;"
			+ "send CombinedArmoryManager toArmoryScene;wait 1");
		Assert.Contains("cashPromptText: You don't have enough credits! Want to get some?", output);
		Assert.Contains("track declinePurchase", output);
		Assert.Contains("promptInfo:  You don't have enough Coins! Would you like to get some?", output);
		Assert.Contains("promptInfo:  You don't have enough Credits! Would you like to get some ?", output);
		// MARINE3 needs level 3, and MARINE7 needs Charge mastered first.
		Assert.Contains("infoTxt: Level 3 Required.", output);
		Assert.Contains("promptInfo: Can't learn Veteran Grit until you master Charge first.", output);
		Assert.Equal(100, Saved(save).GetProperty("coins").GetInt32());
		Assert.Equal(1, Saved(save).GetProperty("credits").GetInt32());
		// No coin, credit or learning entry may change after all these refusals.
		Assert.DoesNotContain("MARINE2", Saved(save).GetProperty("skill_learn_info").GetString());
	}
}
