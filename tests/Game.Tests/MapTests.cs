using System.IO;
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

	static string Saved(string save) { return File.ReadAllText(Path.Combine(save, "saveGame.dat")); }

	static void Seed(string save, string key, int value)
	{
		string path = Path.Combine(save, "saveGame.dat");
		File.WriteAllText(path, "{\"" + key + "\":" + value + "," + File.ReadAllText(path).Substring(1));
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

	// Job 31: the test buttons add coins and credits, burn a fuel rod and clear the next level.
	[Fact]
	public void TheMapTestButtons()
	{
		string save = Play.Returning();
		string[] shows = OnMap(save, "tap buttonA;wait 1;" + SHIP + "addCoins;" + SHIP + "addCredits;" + SHIP + "testConsumFuel;" + SHIP + "lockNextLevel;show");
		Assert.Contains("energyData: EnergyNum: 99", shows[0]);
		string saved = Saved(save);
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

	// Job 4: with Nova open the player may choose Normal, where every planet is open, or Nova, where only cleared ones are.
	[Fact]
	public void ChooseADifficulty()
	{
		string save = Play.Returning();
		string[] shows = OnMap(save, "show");
		Assert.DoesNotContain("difficultyButton\n", shows[0]);
		Seed(save, "maxDifficulty", 2);
		shows = OnMap(save, "tap difficultyButton;show;tap Nova;show;tap buttonB;wait 1;show;tap difficultyButton;tap Normal;tap buttonB;wait 1;show");
		Assert.Contains("Normal\nNova\ncurrentDifficulty: Normal", shows[0]);
		Assert.DoesNotContain("SuperNova", shows[0]);
		Assert.Contains("currentDifficulty: Nova", shows[1]);
		Assert.DoesNotContain("\nNormal\n", shows[1]);
		Assert.DoesNotContain("Persephia III", shows[2]);
		Assert.Contains("PlanetNameTxt: Persephia III", shows[3]);
	}
}
