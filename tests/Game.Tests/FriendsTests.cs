/*
 * Runs the game against a local GameServer built from the Assets/Data folder and checks two
 * things: the game's printed output, and the server's answers to plain HTTP GETs. xUnit makes a
 * new class instance for each test, so each test gets its own server and its own returning-player
 * save, and Dispose stops that server. Friend seeds friends and requests on the server before the
 * game starts. Run gives the game the server's base URL, so the requests it prints can be matched
 * against the server's state afterwards.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// Jobs 19-22: raids, friends, gifts and Facebook, against a game server the test shares with the game (player 1).
public class FriendsTests : IDisposable
{
	const string ToList = "wait 5;send mainScreenButton gotoToFriendList;frames 2;";
	const string ToRaids = "wait 5;send mainScreenButton gotoRaids;frames 3;";
	/// <summary>
	/// One static client serves every test; only the server behind baseUrl changes between tests.
	/// </summary>
	static readonly HttpClient http = new HttpClient();
	readonly GameServer server = GameServer.Start(Data());
	readonly string save = Play.Returning();

	public void Dispose() { server.Stop(); }

	static string Data()
	{
		// Walks up from the test binary's folder and returns the first ancestor that holds
		// Assets/Data; the loop has no other exit.
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); ; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Data"))) return Path.Combine(d.FullName, "Assets", "Data");
	}

	/// <summary>
	/// Splitting yields one more piece than there are non-overlapping matches, e.g. "a|b|c" split
	/// on "|" gives 3 pieces and a count of 2.
	/// </summary>
	static int Count(string s, string part) { return s.Split(part).Length - 1; }

	/// <summary>
	/// Blocks on the request, so the server's answer is read before the next assertion.
	/// </summary>
	string Get(string query) { return http.GetStringAsync(server.baseUrl + query).Result; }

	/// <summary>
	/// A second save can be passed as who to play as another player on the same server.
	/// </summary>
	string Run(string commands, string who = null) { return Play.Run(who ?? save, commands, "--server " + server.baseUrl); }

	// Another player asks player 1 to be friends; accepted at once unless only asked.
	void Friend(string name, int id, bool accept = true)
	{
		// The first call leaves a pending request from name$id$ to player 1; only the second, with
		// the bare id and accept=1, turns it into a friendship.
		Get("sendInvent.php?sender=" + name + "$" + id + "$&recipient=1");
		if (accept) Get("sendInvent.php?sender=" + id + "&recipient=1&accept=1");
	}

	[Fact]
	public void FriendsAreListedRequestsAcceptedOrDeclinedAndAFriendDeleted()
	{
		// Cid becomes a friend while Ann and Bob stay pending, so the decline goes to Ann's
		// request (msg_id 2) and the accept to Bob's (msg_id 3).
		Friend("Cid", 4);
		Friend("Ann", 2, false);
		Friend("Bob", 3, false);
		string output = Run(ToList + "show;tap btnDeclineRaid;frames 2;tap btnAcceptRaid;frames 2;show");
		Assert.Contains("txtName: Ann", output);
		Assert.Contains("sendInvent.php?msg_id=2&sender=2&recipient=1&accept=0", output);
		Assert.Contains("sendInvent.php?msg_id=3&sender=3&recipient=1&accept=1", output);
		Assert.DoesNotContain("\"Ann\"", Get("getFriendList.php?game_id=1"));
		// No msg_id left in the list means no request is still pending.
		Assert.DoesNotContain("msg_id", Get("getFriendList.php?game_id=1"));

		// In edit mode the first remove button belongs to Cid, the only friend made by the first
		// Friend call.
		output = Run(ToList + "tap btnEdit;tap btnRemove;show;tap yesBtn;frames 2;show");
		Assert.Contains("infoTxt: Remove Cid from your friends?", output);
		Assert.Contains("delete friend succeded", output);
		Assert.DoesNotContain("\"Cid\"", Get("getFriendList.php?game_id=1"));
		Assert.Contains("\"Bob\"", Get("getFriendList.php?game_id=1"));
	}

	[Fact]
	public void AGiftGoesOnceIn24Hours()
	{
		Friend("Ann", 2);
		// The second tap on the gift button must not raise the confirm again, which is why the
		// prompt is counted as exactly 1; prefs prints the stored send time keyed by Ann's id.
		string output = Run(ToList + "show;tap btnSendGift;show;tap yesBtn;frames 2;tap btnSendGift;show;prefs");
		Assert.Contains("text_giftButton: SEND GIFT", output);
		Assert.Contains("text_giftButton: GIFT SENT!", output);
		Assert.Equal(1, Count(output, "infoTxt: Send a Resurrection Pill to your friend?"));
		Assert.Contains("giftTimes = {\"2\":", output);

		// A fresh start still shows the gift as sent, so the time is read back from the saved
		// prefs.
		Assert.Contains("text_giftButton: GIFT SENT!", Run(ToList + "show"));
	}

	[Fact]
	public void ARaidWith3PartnersIsCreatedBegunFinishedAndRewardedOnce()
	{
		Friend("Ann", 2);
		Friend("Bob", 3);
		Friend("Cid", 4);
		// After three partners are picked the prompt reads 0 more; the wait lets the battle on
		// path A end before going home.
		string output = Run(ToRaids + "show;tap btnNewRaid;tap time3h;tap pathA;tap Ann;tap Bob;tap Cid;show;tap btnCreateRaid;frames 5;show;"
			+ "wait 300;show;tap homeBtn;frames 3;show");
		Assert.Contains("btnNewRaid", output);
		Assert.Contains("partnerPrompt: Choose 0 more friends", output);
		Assert.Contains("track socialRaidInvite", output);
		Assert.Contains("scene battleScene", output);
		Assert.Contains("\"win\":true", output);
		Assert.Contains("path=A&success=1", output);
		Assert.Matches("raid1: \\d+'s raid: 1/4 paths done", output);

		// The partners raid their paths.
		foreach (string p in new[] { "Ann$2$&path=B", "Bob$3$&path=C", "Cid$4$&path=D" }) {
			// The server's dev endpoint stands in for each partner starting and then finishing its
			// path.
			Get("socialRaidDev.php?social_id=1&start=1&gameInfo=" + p);
			Get("socialRaidDev.php?social_id=1&success=1&gameInfo=" + p);
		}
		// The raid is opened twice around the reward's OK, and the reward text must appear only
		// once.
		output = Run(ToRaids + "show;tap raid1;frames 2;show;tap btnRewardOK;tap btnBack;frames 2;tap raid1;frames 2;show");
		Assert.Contains("4/4 paths done", output);
		Assert.DoesNotContain("btnNewRaid", output);
		Assert.Contains("pathB: Path B: Ann done", output);
		Assert.Contains("promptText: You and your friends successfully raided the horgoth supply station in less than 3 hours!", output);
		Assert.Equal(1, Count(output, "potionText: 5 Resurrection Pills!"));
	}

	[Fact]
	public void FacebookLogInFeedPostAndInvite()
	{
		string output = Run("wait 5;send MainBtnHandler FBLogin;frames 2;send MainBtnHandler FBLogin;show;tap feedConfirmBtn;frames 2;"
			+ "send mainScreenButton gotoToFriendList;frames 2;tap btnInvite;frames 2;prefs");
		Assert.Contains("FacebookDelegate: {\"access_token\":\"local-", output);
		Assert.Contains("feedHintSpriteText: I'm playing Space Warfare", output);
		Assert.Contains("FacebookDelegate: {\"id\":\"local-", output);
		Assert.Contains("Join me in the fight for the galaxy!", output);
		Assert.Contains("FacebookDelegate: {\"request\":", output);
		Assert.Contains("FBAccessTokenKey = local-", output);
	}

	[Fact]
	public void AGiftIsRefusedUntilADayHasPassedForThatFriend()
	{
		Friend("Ann", 2);
		Friend("Bob", 3);
		Friend("Cid", 4);
		// Ticks count 100 ns units, so dividing by 10^7 gives seconds. Ann's stamp is 86460 s old,
		// 60 s past a day, so she can get a gift again; Bob's is 86000 s old, 400 s short of a
		// day, so he stays marked as sent; Cid has no entry.
		long now = DateTime.Now.Ticks / 10000000;
		File.AppendAllText(Path.Combine(save, "PlayerPrefs.txt"), "s\tgiftTimes\t{\"2\":" + (now - 86460) + ",\"3\":" + (now - 86000) + "}\n");
		string output = Run(ToList + "show");
		Assert.Contains("txtName: Ann\ntext_giftButton: SEND GIFT", output);
		Assert.Contains("txtName: Bob\ntext_giftButton: GIFT SENT!", output);
		Assert.Contains("txtName: Cid\ntext_giftButton: SEND GIFT", output);
	}

	[Fact]
	public void TheirOwnRequestIsWithdrawnWithoutTheDeleteWindow()
	{
		// Player 1 is the sender here, so Dee's entry is player 1's own outgoing request.
		Get("sendInvent.php?sender=$1$&recipient=Dee$5$");
		string output = Run(ToList + "show;tap btnEdit;tap btnRemove;frames 2;show");
		Assert.Contains("txtName: Dee\ntext_giftButton\n", output);
		Assert.Contains("sendInvent.php?msg_id=1&sender=1&recipient=5&accept=0", output);
		Assert.DoesNotContain("infoTxt: Remove", output);
		Assert.Equal("[]", Get("getFriendList.php?game_id=1"));
	}

	[Fact]
	public void ARaidTakesExactlyThreePartners()
	{
		Friend("Ann", 2);
		Friend("Bob", 3);
		Friend("Cid", 4);
		Friend("Dee", 5);
		// The fourth pick (Dee) is ignored, and tapping Ann again frees one place, so creating the
		// raid fails with two partners.
		string output = Run(ToRaids + "tap btnNewRaid;tap time12h;tap pathB;tap Ann;tap Bob;tap Cid;tap Dee;show;tap Ann;show;tap btnCreateRaid;frames 2;show");
		Assert.Contains("partnerPrompt: Choose 0 more friends", output);
		Assert.Contains("partnerPrompt: Choose 1 more friends", output);
		Assert.DoesNotContain("Dee\nselectedBG", output);
		Assert.Contains("infoTxt: You must choose 3 partners.", output);
		Assert.Equal("[]", Get("socialRaidDev.php?gameInfo=$1$&type=1"));
	}

	[Fact]
	public void APartnerTakesOnlyAFreePathAndTheRewardWaitsForAllFour()
	{
		// Ann's raid lists player 1, Bob and Cid as partners, and Bob has already started path B.
		Get("socialRaidDev.php?sender=Ann$2$&frdList=$1$|Bob$3$|Cid$4$&pathType=24");
		Get("socialRaidDev.php?gameInfo=Bob$3$&social_id=1&path=B&start=1");
		// Path B is taken, so its tap must send no start; the tap on path A is the one accepted.
		string output = Run(ToRaids + "tap raid1;frames 2;show;tap pathB;frames 2;tap pathA;frames 3");
		Assert.Contains("pathB: Path B: Bob raiding", output);
		Assert.DoesNotContain("path=B&start=1", output);
		Assert.Contains("track socialRaidAccepted", output);
		// The server records player 1 on path A under its numeric name, still in progress.
		Assert.Matches("\"pathA\":{\"name\":\"\\d+\",\"completeTime\":\"progress\"}", Get("socialRaidDev.php?gameInfo=$1$&type=1"));

		foreach (string p in new[] { "Bob$3$&path=B", "Cid$4$&path=C", "Ann$2$&path=D" }) {
			Get("socialRaidDev.php?social_id=1&start=1&gameInfo=" + p);
			Get("socialRaidDev.php?social_id=1&success=1&gameInfo=" + p);
		}
		output = Run(ToRaids + "show;tap raid1;frames 2;show");
		// With three of four paths done and path A still raiding, no reward text may appear.
		Assert.Contains("raid1: Ann's raid: 3/4 paths done", output);
		Assert.Matches("pathA: Path A: \\d+ raiding", output);
		Assert.DoesNotContain("potionText", output);
	}

	[Fact]
	public void APartnerOnTheSameServerPlaysAFreePathAndTheHostKeepsTheReward()
	{
		Friend("Cid", 3);
		Friend("Dee", 4);
		// Player 5 starts for the first time on player 1's server and befriends player 1.
		string other = Play.NewSave();
		// The new save's numeric userName, read from its prefs, is the name it shows under in the
		// host's friend picker.
		string bea = Regex.Match(Run("wait 5;prefs", other), "userName = (\\d+)").Groups[1].Value;
		Friend("", 5);
		Assert.Contains("path=A&success=1", Run(ToRaids + "tap btnNewRaid;tap time12h;tap pathA;tap " + bea + ";tap Cid;tap Dee;tap btnCreateRaid;frames 5;wait 300;tap homeBtn;frames 3"));

		// The second player opens the host's raid and plays the free path B; its own screen still
		// offers a new raid.
		string output = Run(ToRaids + "show;tap raid1;frames 2;tap pathB;frames 5;wait 300;tap homeBtn;frames 3", other);
		Assert.Contains("btnNewRaid", output);
		Assert.Contains("path=B&success=1", output);
		foreach (string p in new[] { "Cid$3$&path=C", "Dee$4$&path=D" }) {
			Get("socialRaidDev.php?social_id=1&start=1&gameInfo=" + p);
			Get("socialRaidDev.php?social_id=1&success=1&gameInfo=" + p);
		}
		// The bag without the battles' loot: the reward is its first item.
		Play.SetSaved(save, "equipmentIDList", "");
		string item = Regex.Match(Run(ToRaids + "tap raid1;frames 2;show"), "weaponText: (.+)").Groups[1].Value;
		Assert.Contains("nameSpriteText: " + item + "\n", Run("wait 3;send NavMenu navToTeam;wait 2;tap bag0;wait 1;show"));
	}

	[Fact]
	public void AfterAFacebookLogInTheRaidRequestCarriesTheFacebookId()
	{
		// The raid list request's gameInfo must carry the local- Facebook id once the player has
		// logged in.
		Assert.Matches("socialRaidDev.php\\?gameInfo=\\d+\\$1\\$local-\\w+&type=1", Run("wait 5;send MainBtnHandler FBLogin;frames 3;" + ToRaids));
	}
}
