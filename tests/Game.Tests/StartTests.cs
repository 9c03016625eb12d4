using Xunit;

// Job 1: start and load.
public class StartTests
{
	[Fact]
	public void NewPlayerGoesToTheTutorialThenToTheMainMenuWithTheSameGuestId()
	{
		string save = Play.NewSave();
		string first = Play.Run(save, "wait 5;show");
		Assert.Matches("^game server http://127.0.0.1:\\d+/\n", first);
		Assert.Contains("get guest id: {\"id\":1}", first);
		Assert.Contains("scene tutorial", first);

		// A mistyped name, or a method that throws, is answered and the next command read.
		string again = Play.Run(save, "wait 5;tap nothing;send TutorPanel showRequest;show");
		Assert.Contains("no active object named nothing\nObject reference not set to an instance of an object.\n", again);
		Assert.DoesNotContain("get guest id", again);
		Assert.Contains("UserInfo.instance.getID()-> 1", again);
		Assert.Contains("scene mainMenu", again);

		string offline = Play.Run(save, "wait 5;show", "--offline");
		Assert.Contains("scene mainMenu", offline);
	}

	[Fact]
	public void OfflineWithNoCachedConfigShowsTheAlert()
	{
		string output = Play.Run(Play.NewSave(), "wait 5;show", "--offline");
		Assert.Contains("infoTxt: Download game config file fail. Please restart game!", output);
		Assert.Contains("scene loadingAssets", output);
	}

	// The game data's decimals are read with a dot on a device whose language writes a comma.
	[Fact]
	public void DataDecimalsReadAlikeInAnyLanguage()
	{
		string save = Play.Returning();
		Play.EditGameData(save, d => d.Replace("<raidModifier", "<difficultyModifier normal=\"1\" nightmare=\"1.7\" hell=\"3.2\"/>\n<raidModifier"));
		Assert.Contains("dif modifiers: normal=1, nightmare: 1,7, hell: 3,2.", Play.Run(save, "wait 5", culture: "de_DE.UTF-8"));
	}
}
