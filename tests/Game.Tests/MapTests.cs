using System.Linq;
using Xunit;

// Jobs 4, 6 and 31: the planet map, landing with fuel, the map's test buttons.
public class MapTests
{
	const string SHIP = "send BattleShipBtnScript ";

	// A returning player on the map; what each `show` printed, in order.
	static string[] OnMap(string save, string commands)
	{
		string output = Play.Run(save, "wait 5;send MainBtnHandler gotoToMap;wait 1;" + commands);
		return output.Split("scene map\n").Skip(1).ToArray();
	}

	// Job 4: a tap on an open planet zooms in to its levels, on a locked one does nothing, on the zoomed one zooms out.
	[Fact]
	public void PickAPlanetZoomInAndOut()
	{
		string[] shows = OnMap(Play.Returning(), "tap buttonA;wait 1;show;tap buttonD;wait 1;show;tap buttonA;wait 1;show;tap buttonB;wait 1;show");
		Assert.Contains("PlanetNameTxt: Hades Prime", shows[0]);
		Assert.Contains("level13", shows[0]);
		Assert.Contains("PlanetNameTxt: Hades Prime", shows[1]);
		Assert.DoesNotContain("level1\n", shows[2]);
		Assert.Contains("mainTitle", shows[2]);
		Assert.DoesNotContain("Persephia III", shows[3]);
	}

	// Job 31: the test buttons add coins and credits, burn a fuel rod and clear the next level (addExp: heroes in memory).
	[Fact]
	public void TheMapTestButtons()
	{
		string save = Play.Returning();
		string[] shows = OnMap(save, "tap buttonA;wait 1;" + SHIP + "addCoins;" + SHIP + "addCredits;" + SHIP + "testConsumFuel;" + SHIP + "addExp;" + SHIP + "lockNextLevel;show");
		Assert.Contains("energyData: EnergyNum: 99", shows[0]);
		string saved = Play.Saved(save);
		Assert.Contains("\"coins\":2000", saved);
		Assert.Contains("\"credits\":1020", saved);
		Assert.Matches("FIRE PLANET\\\\\":\\[\\\\\"1\\|1\\|0\\|1\\|\\d+\\|1\\\\\",\\\\\"0\\|0\\|", saved);
	}

	// Finishing a planet opens the next one: its alert's OK zooms in there, and it stays open on the next start.
	[Fact]
	public void AFinishedPlanetOpensTheNext()
	{
		string save = Play.Returning();
		string[] shows = OnMap(save, "tap buttonA;wait 1;" + string.Concat(Enumerable.Repeat(SHIP + "lockNextLevel;", 11)) + "show;" + SHIP + "lockNextLevel;wait 1;show;tap okBtn;wait 1;show");
		Assert.DoesNotContain("infoTxt", shows[0]);
		Assert.Contains("infoTxt: New planet unlocked: Horgoth!", shows[1]);
		Assert.Contains("PlanetNameTxt: Horgoth", shows[2]);
		Assert.DoesNotContain("infoTxt", shows[2]);

		shows = OnMap(save, "tap buttonD;wait 1;show;tap buttonD;wait 1;tap buttonC;wait 1;show");
		Assert.Contains("PlanetNameTxt: Horgoth", shows[0]);
		Assert.DoesNotContain("New Cefalon", shows[1]);
	}

	// Job 6: a tap on a level not landed on yet asks for its fuel; OK burns it and opens the level, whose next tap asks
	// for the battle. With too little fuel the dialog offers to buy fuel (the store is asked for getFuel10), a raid or
	// to close.
	[Fact]
	public void LandWithFuel()
	{
		string save = Play.Returning();
		string[] shows = OnMap(save, "tap buttonA;wait 1;" + SHIP + "lockNextLevel;tap level2;show;tap fuelOk;show;tap fuelOk;tap level2;wait 1;show");
		Assert.Contains("energyDesc: Land your dropship on this area? (Burns 5 fuel.)\nenergyData: EnergyNum: 100", shows[0]);
		Assert.Contains("energyDesc: This area can now be landed on when you're ready.\nenergyData: EnergyNum: 95", shows[1]);
		Assert.Contains("scene battleScene", string.Concat(shows.Skip(1)));

		shows = OnMap(save, "tap buttonA;wait 1;" + SHIP + "lockNextLevel;" + string.Concat(Enumerable.Repeat(SHIP + "testConsumFuel;", 91)) + "tap level3;show;tap fuelBuy;show;tap fuelRaid;wait 1;show");
		Assert.Contains("fuelRaid\nfuelRaidLabel\nfuelCancel", shows[0]);
		Assert.DoesNotContain("fuelOk", shows[0]);
		Assert.Contains("energyDesc: You don't have enough fuel to make this landing!", shows[0]);
		Assert.Contains("StoreKit: buy getFuel10", shows[0]);
		Assert.Contains("with your friends!\nenergyData: EnergyNum: 4\n", shows[0]);
		Assert.Contains("with your friends!\nenergyData: EnergyNum: 4\n", shows[1]);
		Assert.Contains("friendList", shows[1].Substring(shows[1].IndexOf("enough fuel")));
	}

	// A level after one not cleared asks nothing. Exactly the level's fuel is enough; fuel spent while the dialog is
	// open is checked again on OK, and the level stays closed; a won battle's next button without the next level's
	// fuel leads back to the map.
	[Fact]
	public void JustEnoughFuelAndTheCheckOnOk()
	{
		string[] shows = OnMap(Play.Returning(), "tap buttonA;wait 1;" + SHIP + "lockNextLevel;tap level3;show;" + string.Concat(Enumerable.Repeat(SHIP + "testConsumFuel;", 95))
			+ "tap level2;show;" + SHIP + "testConsumFuel;tap fuelOk;show;tap fuelOk;tap level2;show");
		Assert.DoesNotContain("energyDesc:", shows[0]);
		Assert.Contains("energyDesc: Land your dropship on this area? (Burns 5 fuel.)\nenergyData: EnergyNum: 5", shows[1]);
		Assert.Contains("energyDesc: You have not enough fuel!\nenergyData: EnergyNum: 4", shows[2]);
		Assert.Contains("energyDesc: You don't have enough fuel", shows[3]);

		string save = Play.Returning();
		Play.SetSaved(save, "fuel", 3);
		Assert.Single(OnMap(save, "tap buttonA;wait 1;tap level1;wait 8;drag MARINE(Clone) TrooperA(Clone);wait 30;tap nextBtn;wait 1;show"));
		Assert.Matches("\"fuel\":3\\b", Play.Saved(save));
	}

	// Job 4: with Nova open the player may choose Normal, where every planet is open, or Nova, where only cleared ones are.
	[Fact]
	public void ChooseADifficulty()
	{
		string save = Play.Returning();
		string[] shows = OnMap(save, "show");
		Assert.DoesNotContain("difficultyButton\n", shows[0]);
		Play.SetSaved(save, "maxDifficulty", 2);
		shows = OnMap(save, "tap difficultyButton;show;tap Nova;show;tap buttonB;wait 1;show;tap difficultyButton;tap Normal;tap buttonB;wait 1;show");
		Assert.Contains("Normal\nNova\ncurrentDifficulty: Normal", shows[0]);
		Assert.DoesNotContain("SuperNova", shows[0]);
		Assert.Contains("currentDifficulty: Nova", shows[1]);
		Assert.DoesNotContain("\nNormal\n", shows[1]);
		Assert.DoesNotContain("Persephia III", shows[2]);
		Assert.Contains("PlanetNameTxt: Persephia III", shows[3]);
	}

	// Job 4: winning ASTEROID PLANET level 13 opens Nova, where the map starts again from each planet's first level.
	[Fact]
	public void ANewDifficultyStartsTheMapAfresh()
	{
		string save = Play.Heroes(20, 0, "MARINE"), rows = string.Concat(Enumerable.Repeat("\"1|1|0|1|0|1\",", 12));
		Play.SetSaved(save, "map", "{" + string.Concat(new[] { "FIRE", "ICE", "TECH" }.Select(p => "\"" + p + " PLANET\":[" + rows + "\"1|1|0|1|0|1\"],"))
			+ "\"ASTEROID PLANET\":[" + rows + "\"0|1|0|0|0|0\"]}");
		string[] shows = OnMap(save, "tap buttonB;wait 1;tap level13;wait 120;tap homeBtn;wait 1;show;tap closeBtn;tap difficultyButton;tap Nova;tap buttonB;wait 1;show");
		Assert.Contains("infoTxt: Nova difficulty unlocked!", shows[0]);
		Assert.DoesNotContain("Persephia III", shows[1]);
		Assert.Contains("FIRE PLANET\\\":[\\\"0|1|0|1|0|1\\\",\\\"0|0|", Play.Saved(save));
	}
}
