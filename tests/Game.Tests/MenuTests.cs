using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Jobs 23-26, 28-30 and 32: the main menu, navigation, settings, saving, tracking.
public class MenuTests
{
	// A returning player in the main menu; what the start printed.
	static string Menu(string save, string commands) { return Play.Run(save, "wait 5;" + commands); }

	// The scenes that each `show` printed, in order.
	static string[] Shown(string output) { return Regex.Matches(output, "^scene (\\w+)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray(); }

	// Job 23: the nav bar (on the menu and the map) and the menu's buttons reach their screens, whose back buttons lead
	// home (from a battle through the map, or the armory after a victory); the back key pauses a battle, then quits
	// it; on the map it closes the planet, then leaves.
	[Fact]
	public void NavigationReachesEachScreenAndComesBack()
	{
		string output = Menu(Play.Returning(), "tap switchButton;wait 1;tap Fight;wait 1;show;tap switchButton;tap Store;wait 1;show;tap backBtn;wait 3;show;tap backBtn;wait 1;show;" +
			"tap switchButton;wait 1;tap Raid;wait 1;show;tap btnBack;wait 3;show;tap gearBtn;wait 1;show;send ButtonEven Back;wait 3;show;" +
			"tap switchButton;wait 1;tap Equip;wait 1;show;send ButtonEven Back;wait 3;show;tap merchantBtn;wait 1;show;tap backBtn;wait 3;show;" +
			"tap switchButton;wait 1;tap Store;wait 1;show;tap backBtn;wait 1;show");
		Assert.Equal(new[] { "map", "merchant", "map", "mainMenu", "friendList", "mainMenu", "combinedArmory", "mainMenu", "combinedArmory", "mainMenu",
			"merchant", "mainMenu", "merchant", "mainMenu" }, Shown(output));

		output = Menu(Play.Returning(), "tap switchButton;wait 1;tap Fight;wait 1;tap buttonA;wait 1;tap level1;wait 1;show;key escape;show;key escape;wait 1;show;key escape;key escape;wait 1;show;" +
			"tap switchButton;wait 1;tap Fight;wait 1;tap buttonA;wait 1;tap level1;wait 40;tap equioBtn;wait 1;show;send Armory_ButtonEven Back;wait 1;show");
		Assert.Equal(new[] { "battleScene", "battleScene", "map", "mainMenu", "armory", "mainMenu" }, Shown(output));
		Assert.Contains("continueButton", output);

		output = Menu(Play.Returning(), "tap mapButton;wait 1;show;send BattleShipBtnScript gotoToMainMenu;wait 3;tap friendsButton;wait 1;show;tap btnBack;wait 3;tap raidsButton;wait 1;show");
		Assert.Equal(new[] { "map", "friendList", "friendList" }, Shown(output));
		Assert.Contains("raidPanel", output.Substring(output.LastIndexOf("scene ")));
	}

	// Job 24: the music and sound buttons mute and unmute, and the next start keeps what was chosen.
	[Fact]
	public void MusicAndSoundToggles()
	{
		string save = Play.Returning();
		string output = Menu(save, "tap musicButton;tap soundButton");
		Assert.Contains("bg music muted\nsound effects muted", output);
		output = Menu(save, "tap musicButton;tap soundButton;prefs");
		Assert.Contains("bg music: bg_hero_ui (muted)", output);
		Assert.Contains("bg music on: bg_hero_ui\nsound effects on", output);
		Assert.Contains("isBgMute = 0\nisEffectMute = 0", output);
	}

	// Job 25: the options panel's buttons open the feedback and bug report mails, the survey and the store page.
	[Fact]
	public void OptionsOpenTheirLinks()
	{
		string output = Menu(Play.Returning(), "tap optionsButton;tap feedbackButton;tap bugReportButton;tap surveyButton;tap rateButton;tap closeOptionsButton");
		Assert.Contains("OpenURL: mailto:feedback@game-support.example?subject=Feedback: Sci-Fi Heroes\n" +
			"OpenURL: mailto:feedback@game-support.example?subject=Bug%20report%3A%20Sci-Fi%20Heroes\n" +
			"OpenURL: http://www.game-site.example\nOpenURL: market://details?id=com.example.scifiheroes", output);
	}

	// Job 26: a cached hero video plays; the button of one not cached is greyed and takes no tap.
	[Fact]
	public void CachedVideoPlaysUncachedIsGreyed()
	{
		string save = Play.Returning();
		File.WriteAllText(Path.Combine(save, "MARINE.mp4"), "video");
		string output = Menu(save, "tap videoButton;tap tankButton;tap marineButton;tap closeVideoButton");
		Assert.Contains("goToVideo\nPlayFullScreenMovie: file://" + save + "/MARINE.mp4", output);
		Assert.DoesNotContain("TANK", output);
	}

	// Job 28: a chest opened counts on from the saved count and completes its achievement; the options show the achievements.
	[Fact]
	public void AchievementsCountAndShow()
	{
		string save = Play.Returning();
		Play.SetSaved(save, "achievements", "{\"OPEN_20_BOXES\":19}");
		string output = Menu(save, "tap gearBtn;wait 2;tap bag0;wait 1;send ChestBox_ButtonEven OpenChestBox;wait 1;send ButtonEven Back;wait 3;tap optionsButton;tap achievementsButton");
		Assert.Contains("ReportProgress OPEN_20_BOXES 100\nachievement OPEN_20_BOXES 100%: reported", output);
		Assert.EndsWith("ShowAchievementsUI", output.TrimEnd());
		Assert.Contains("OPEN_20_BOXES\\\":20", Play.Saved(save));
	}

	// Job 29: a long press on each hidden collider switches to staging, deletes the cached data and asks for a restart.
	[Fact]
	public void StagingSwitch()
	{
		string save = Play.Returning();
		string output = Menu(save, "hold colliderA 4;hold colliderB 4;show;prefs");
		Assert.Contains("restartString: Please restart game", output);
		Assert.Contains("isStagingEnvironment = 1", output);
		Assert.Empty(Directory.GetFiles(save, "*.xml"));
		Assert.Contains("scene mainMenu", Menu(save, "show"));
		Assert.NotEmpty(Directory.GetFiles(save, "*.xml"));
	}

	// Job 30: the heroes' levels, fuel and coins saved on one start come back on the next.
	[Fact]
	public void ProgressComesBack()
	{
		string save = Play.Returning();
		Menu(save, "send MainBtnHandler gotoToMap;wait 1;send BattleShipBtnScript addExp;send BattleShipBtnScript addCoins;send BattleShipBtnScript testConsumFuel;" +
			"send NavMenu navToTeam;wait 2;send ButtonEven Back;wait 1");
		string output = Menu(save, "show;send MainBtnHandler gotoToMap;wait 1;show;send NavMenu navToHome;wait 1;send MainBtnHandler gotoToArmory;wait 1;show");
		Assert.Contains("heroName_first: Marine\nheroLv_first: Level: 5", output);
		Assert.Contains("energyData: EnergyNum: 99", output);
		Assert.Contains("moneyLable: 2000Coins  20Credits", output);
	}

	// Job 32: the first start tracks the install, the guest id and the device, and starts the Flurry session; the menu logs its events.
	[Fact]
	public void TrackingEvents()
	{
		string save = Play.NewSave();
		string output = Play.Run(save, "wait 5");
		Assert.Matches("track guestConvert \\{.*\"id\":1", output);
		Assert.Matches("track install \\{.*\"device\":\"\\w+\"", output);
		Assert.Matches("track userCapability \\{.*\"width\":960", output);
		Assert.Contains("FlurryAgent.onStartSession(", output);
		output = Menu(save, "tap teamButton;wait 1");
		Assert.DoesNotContain("track install", output);
		Assert.Contains("FlurryAgent.logEvent(Click_Team_button!)", output);
	}

	// The back key presses the back button only once it is enabled (after the slide-in); the menu's back leads to the map
	// only when the player came from there, and once.
	[Fact]
	public void TheBackKey()
	{
		string output = Menu(Play.Returning(), "send MainBtnHandler gotoToMap;wait 1;send BattleShipBtnScript friends;wait 1;tap btnBack;frames 2;key escape;wait 3;show;" +
			"key escape;wait 1;show;send NavMenu navToHome;wait 3;key escape;wait 1;show");
		Assert.Equal(new[] { "mainMenu", "map", "mainMenu" }, Shown(output));
	}

	// Back returns to the screen the player came from, also after going home by the nav bar.
	[Fact]
	public void BackFollowsTheHistory()
	{
		string output = Menu(Play.Returning(), "tap switchButton;wait 1;tap Fight;wait 1;send NavMenu navToHome;wait 3;tap gearBtn;wait 1;send ButtonEven Back;wait 1;show;" +
			"tap switchButton;wait 1;tap Fight;wait 1;send NavMenu navToTeam;wait 1;send ButtonEven Back;wait 1;show;send BattleShipBtnScript gotoToMainMenu;wait 1;show");
		Assert.Equal(new[] { "mainMenu", "map", "mainMenu" }, Shown(output));
	}

	// Back and the back key on the combined armory, the merchant and the friend list return where the player came from,
	// also after friends or the map went before.
	[Fact]
	public void BackReturnsWhereThePlayerCameFrom()
	{
		string output = Menu(Play.Returning(), "tap friendsButton;wait 1;tap btnBack;wait 3;tap trainSkillsBtn;wait 1;tap backBtn;wait 3;show;" +
			"tap mapButton;wait 1;tap switchButton;wait 1;tap Home;wait 3;tap changeTeamBtn;wait 1;tap backBtn;wait 3;show;" +
			"tap friendsButton;wait 1;key escape;wait 3;show;tap merchantBtn;wait 1;key escape;wait 3;show;" +
			"tap mapButton;wait 1;tap switchButton;wait 1;tap Store;wait 1;key escape;wait 3;show;tap switchButton;wait 1;tap Equip;wait 1;key escape;wait 3;show");
		Assert.Equal(new[] { "mainMenu", "mainMenu", "mainMenu", "mainMenu", "map", "map" }, Shown(output));
	}

	// Offline the nav bar's Raid button is greyed and takes no tap.
	[Fact]
	public void RaidNeedsTheNetwork()
	{
		string save = Play.Returning();
		Assert.Equal(new[] { "mainMenu" }, Shown(Play.Run(save, "wait 5;tap switchButton;wait 1;tap Raid;wait 1;show", "--offline")));
	}

	// A pause mutes the music and the resume brings it back, unless the player had muted it; a resume with no pause does nothing.
	[Fact]
	public void PauseMutesTheMusic()
	{
		string output = Menu(Play.Returning(), "resume;pause;resume;tap musicButton;pause;resume;prefs");
		Assert.Equal(new[] { "bg music muted", "bg music on: bg_hero_ui", "bg music muted" }, Regex.Matches(output, "^bg music (muted|on).*$", RegexOptions.Multiline).Select(m => m.Value).ToArray());
		Assert.Contains("isBgMute = 1", output);
	}

	// The staging switch needs a long press on each collider, in either order; a short one does not count. It switches back.
	[Fact]
	public void StagingSwitchRules()
	{
		string save = Play.Returning();
		string output = Menu(save, "hold colliderA 4;tap colliderB;show;hold colliderB 4;show;prefs");
		Assert.Equal(new[] { "restartString", "restartString: Please restart game" }, Regex.Matches(output, "^restartString.*$", RegexOptions.Multiline).Select(m => m.Value).ToArray());
		Assert.Contains("isStagingEnvironment = 1", output);
		Assert.Contains("isStagingEnvironment = 0", Menu(save, "hold colliderB 4;hold colliderA 4;prefs"));
	}
}
