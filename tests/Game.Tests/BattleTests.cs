using Xunit;

// Jobs 5, 7 and 17: battles started from the map's checkpoints.
public class BattleTests
{
	// To the map, zoomed in on the fire planet's levels.
	const string ToMap = "wait 3;send MainBtnHandler gotoToMap;wait 1;tap buttonA;wait 1;";

	[Fact]
	public void Job5_LevelsOpenInOrderFromTheMapCheckpoints()
	{
		string[] shows = Play.Shows(Play.Run(Play.Returning(), ToMap + "tap level2;wait 1;show;tap level1;wait 40;show;"
			+ "tap homeBtn;wait 1;tap level3;wait 1;show;tap level2;tap fuelOk;tap fuelOk;tap level2;wait 1;show"));
		Assert.StartsWith("map", shows[0]);
		Assert.DoesNotContain("energyDesc:", shows[0]);
		Assert.Contains("tipsTxt: 40 Coins", shows[1]);
		Assert.StartsWith("map", shows[2]);
		Assert.DoesNotContain("energyDesc:", shows[2]);
		Assert.StartsWith("battleScene", shows[3]);
	}

	[Fact]
	public void Job7_DragAHeroOntoAnEnemyUseASkillAndItemsWinThenPauseAndQuit()
	{
		string save = Play.Returning();
		string output = Play.Run(save, ToMap + "tap level1;wait 8;drag MARINE(Clone) TrooperA(Clone);tap skIcon1;wait 1;show;"
			+ "tap ItemIconsCCD;wait 1;show;wait 30;show;tap nextBtn;wait 1;tap pauseButton;show;tap quitButton;show");
		string[] shows = Play.Shows(output);
		Assert.Matches("cdTxt: 1[01]\n", shows[0]);
		Assert.Contains("clearCDTxt: 1", shows[0]);
		Assert.DoesNotContain("ItemIconsCCD", shows[1]);
		Assert.DoesNotMatch("cdTxt: \\d", shows[1]);
		Assert.Contains("tipsTxt: 40 Coins", shows[2]);
		Assert.Contains("\"win\":true", output);
		Assert.Contains("infoTxt: Leave the battle and return to the map?", shows[3]);
		Assert.StartsWith("map", shows[4]);
		string saved = Play.Saved(save);
		Assert.Contains("\"coins\":1040", saved);
		Assert.Contains("\"clearCD\":0", saved);
		// Level 1 cleared, level 2 opened for 5 fuel.
		Assert.Contains("\"fuel\":95", saved);
		Assert.Contains("[\\\"1|1|0|1|", saved);
	}

	[Fact]
	public void Job7_AWeakTeamFallsAndTriesAgainAndARelivePillBringsAHeroBack()
	{
		string[] shows = Play.Shows(Play.Run(Play.Heroes(1, 0, "HEALER"), ToMap + "tap level1;wait 130;show;tap retryButton;wait 1;show"));
		Assert.Contains("infoTxt: Your squad has fallen. Try again?", shows[0]);
		Assert.StartsWith("battleScene", shows[1]);
		Assert.DoesNotContain("pauseDialog", shows[1]);

		// With the start's seed the first trooper goes for the marine and falls; the second brings the healer down
		// (at about 126 s) while the marine stands by.
		string output = Play.Run(Play.Heroes(1, 0, "HEALER", "MARINE"), ToMap + "tap level1;wait 128;tap ItemIconsRL;show;wait 30");
		Assert.DoesNotContain("ItemIconsRL", Play.Shows(output)[0]);
		Assert.Contains("\"relives\":1", output);
		Assert.Contains("\"heroesLeft\":100", output);
	}

	[Fact]
	public void ASkillWithoutATargetWaitsForTheNextDragAndItemsAreKeptWhenNothingNeedsThem()
	{
		string[] shows = Play.Shows(Play.Run(Play.Returning(), ToMap + "tap level1;wait 8;tap HEALER(Clone);tap skIcon1;tap ItemIconsCCD;tap ItemIconsRL;wait 1;show;"
			+ "drag HEALER(Clone) WIZARD(Clone);wait 1;show;wait 5;tap skIcon1;wait 1;show"));
		Assert.DoesNotMatch("cdTxt: \\d", shows[0]);
		Assert.Contains("clearCDTxt: 1", shows[0]);
		Assert.Contains("reliveTxt: 1", shows[0]);
		Assert.Matches("cdTxt: 1[01]\n", shows[1]);
		Assert.Matches("cdTxt: [56]\n", shows[2]);

		// A hero of two skills chosen after one of one shows and casts its second.
		string save = Play.Heroes(5, 0, "HEALER", "MARINE");
		Play.SetSaved(save, "MARINE", "{\"level\":5,\"exp\":0,\"isHired\":true,\"isSelect\":true,\"skList\":[\"Space Cadet's March\",\"Frag Grenade\"],\"passiveList\":[],\"equips\":\"\",\"hasTeacher\":false}",
			"HEALER", "{\"level\":5,\"exp\":0,\"isHired\":true,\"isSelect\":true,\"skList\":[\"Shock Therapy\"],\"passiveList\":[],\"equips\":\"\",\"hasTeacher\":false}");
		Assert.Contains("cdTxt: 20\n", Play.Run(save, ToMap + "tap level1;wait 3;tap HEALER(Clone);wait 1;tap MARINE(Clone);wait 1;tap skIcon2;wait 1;show"));
	}

	[Fact]
	public void Job7_AHeroOrderedAgainOntoTheEnemyItFightsFightsOn()
	{
		// At 8 s the marine is mid-swing at the trooper; wave 2 (the quit's level 101, wave 1 from 0) comes by 48 s.
		string output = Play.Run(Play.Heroes(1, 0, "MARINE", "HEALER", "WIZARD"), ToMap + "tap level1;wait 8;drag MARINE(Clone) TrooperA(Clone);wait 40;tap pauseButton;tap quitButton");
		Assert.Contains("\"level\":10101", output);
	}

	[Fact]
	public void Job17_AChosenPassiveSkillCountsInBattle()
	{
		// A level-8 healer alone at Nova falls at about 116 s; with Overclock (DEF +40%) at about 395 s.
		string save = Play.Heroes(8, 0, "HEALER");
		Play.SetSaved(save, "maxDifficulty", 2, "HEALER", "{\"level\":8,\"exp\":0,\"isHired\":true,\"isSelect\":true,\"skList\":[],\"passiveList\":[\"Overclock\"],\"equips\":\"\",\"hasTeacher\":false}");
		string[] shows = Play.Shows(Play.Run(save, "wait 3;send MainBtnHandler gotoToMap;wait 1;tap difficultyButton;tap Nova;tap buttonA;wait 1;tap level1;wait 125;show"));
		Assert.StartsWith("battleScene", shows[0]);
		Assert.DoesNotContain("Your squad has fallen", shows[0]);
	}
}
