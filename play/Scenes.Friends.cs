/*
 * Builds the FRIEND_LIST scene, where FriendList is the hub: its buttons call FriendList's
 * methods, and FriendList is given the five panels, the roots, the path texts and the back button.
 * RaidManager, RaidTimeSelection and RaidPathSelection also refer back to FriendList. Three
 * prefabs (friend row, partner row, raid row) go to FriendList and RaidList. FriendsInMenu adds
 * only the two Facebook objects to MAIN_MENU.
 */
using UnityEngine;

public static partial class Scenes
{
	// FRIEND_LIST.
	static void Friends()
	{
		Prefab("friends/friendListItem", g => {
			Component item = Add(g, "FriendListItem");
			// The rows get the scene's list through setFlist; the prefab holds an inert one.
			GameObject f = Child(g, "friendList", null, 0, 0, 1);
			// The inner list is switched off.
			f.active = false;
			Set(item, "friendList", Add(f, "FriendList"));
		});
		Prefab("friends/partnerItem", g => {
			// The PartnerItem's portrait is its own object.
			Set(Add(g, "PartnerItem"), "portrait", g);
			Box(g, 300, 90);
		});
		Prefab("friends/raidItem", g => { Add(g, "SpriteText"); Box(g, 600, 70); });
		Scene(GotoProxy.FRIEND_LIST, () => {
			GameObject rm = Obj("RaidManager", "RaidManager");
			Obj("facebookConnect", "facebookConnect");
			Obj("facebookCallback", "facebookCallback");
			// The scene's FriendList gets the row prefab and the partner prefab.
			GameObject fl = Obj("FriendList", "FriendList", "itemPrb", Host.Prefab("friends/friendListItem"), "partnerPrb", Host.Prefab("friends/partnerItem"));
			Component list = fl.GetComponent("FriendList");
			// The panels are plain objects with no script.
			GameObject friends = Obj("friendPanel", null), raids = Obj("raidPanel", null), times = Obj("timePanel", null);
			GameObject paths = Obj("pathPanel", null), partners = Obj("partnerPanel", null);
			Button(friends, "btnEdit", list, "toggleEditMode", -300, 280, 1);
			Button(friends, "btnRaids", list, "setRaidMode", 0, 280, 1);
			Button(friends, "btnInvite", list, "inviteFriends", 300, 280, 1);
			UIButton newRaid = Button(raids, "btnNewRaid", list, "newRaid", 300, 280, 1);
			Button(partners, "btnCreateRaid", list, "createRaid", 300, 280, 1);
			GameObject raidList = Child(raids, "RaidList", null, 0, 200, 1);
			Set(Add(raidList, "RaidList"), "itemPrb", Host.Prefab("friends/raidItem"), "newRaidBtn", newRaid.gameObject);
			// The three time choices sit at x -300, 0 and 300. Each gets a 200 by 200 box and its
			// hour count as raidTime.
			int[] hours = { 3, 12, 24 };
			for (int i = 0; i < 3; i++) {
				GameObject t = Child(times, "time" + hours[i] + "h", null, -300 + i * 300, 0, 1);
				Set(Add(t, "RaidTimeSelection"), "raidTime", hours[i], "Flist", list);
				Box(t, 200, 200);
			}
			SpriteText[] pathTexts = new SpriteText[4];
			// Paths A to D sit at x -360, -120, 120 and 360. Their SpriteTexts are collected for
			// FriendList's pathTexts.
			for (int i = 0; i < 4; i++) {
				GameObject p = Child(paths, "path" + "ABCD"[i], null, -360 + i * 240, 0, 1);
				Set(Add(p, "RaidPathSelection"), "raidPath", "ABCD"[i].ToString(), "flist", list, "rm", rm.GetComponent("RaidManager"));
				pathTexts[i] = (SpriteText)Add(p, "SpriteText");
				Box(p, 200, 200);
			}
			GameObject prompt = Child(partners, "partnerPrompt", null, 0, 280, 1);
			// RaidManager is wired once RaidList and the partner prompt exist.
			Set(rm.GetComponent("RaidManager"), "rlItem", raidList.GetComponent("RaidList"), "flist", list, "partnerPromptText", Add(prompt, "SpriteText"));
			GameObject root = Child(friends, "friendRoot", null, 0, 200, 1);
			Add(root, "DragList");
			GameObject reward = Obj("RewardPanel", "RewardPanel");
			Button(reward, "btnRewardOK", list, "closeReward", 0, -200, 1);
			// FriendList's panels are set last, after every panel and root has been made.
			Set(list, "friendPanel", friends, "raidPanel", raids, "timePanel", times, "pathPanel", paths, "partnerPanel", partners,
				"friendRoot", root.transform, "partnerRoot", Child(partners, "partnerRoot", null, 0, 200, 1).transform,
				"pathTexts", pathTexts, "backBtn", Button(null, "btnBack", list, "gotoMainMenu", -400, 280, 1, 1), "rewardPanel", reward.GetComponent("RewardPanel"));
			// The back button is fetched by name from the scene, since btnBack was made inline
			// above.
			NavBar(GameObject.Find("btnBack").GetComponent("UIButton"));
		});
	}

	// MAIN_MENU: Facebook and the friends' entry points.
	static void FriendsInMenu()
	{
		Obj("facebookConnect", "facebookConnect");
		Obj("facebookCallback", "facebookCallback");
	}
}
