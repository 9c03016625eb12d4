using UnityEngine;

public static partial class Scenes
{
	// FRIEND_LIST.
	static void Friends()
	{
		Prefab("friends/friendListItem", g => {
			Component item = Add(g, "FriendListItem");
			// The rows get the scene's list through setFlist; the prefab holds an inert one.
			GameObject f = FrChild("friendList", g, 0, 0);
			f.active = false;
			Set(item, "friendList", Add(f, "FriendList"));
		});
		Prefab("friends/partnerItem", g => {
			Set(Add(g, "PartnerItem"), "portrait", g);
			FrBox(g, 300, 90);
		});
		Prefab("friends/raidItem", g => { Add(g, "SpriteText"); FrBox(g, 600, 70); });
		Scene(GotoProxy.FRIEND_LIST, () => {
			GameObject rm = Obj("RaidManager", "RaidManager");
			Obj("facebookConnect", "facebookConnect");
			GameObject fl = Obj("FriendList", "FriendList", "itemPrb", Host.Prefab("friends/friendListItem"), "partnerPrb", Host.Prefab("friends/partnerItem"));
			Component list = fl.GetComponent("FriendList");
			GameObject friends = Obj("friendPanel", null), raids = Obj("raidPanel", null), times = Obj("timePanel", null);
			GameObject paths = Obj("pathPanel", null), partners = Obj("partnerPanel", null);
			FrButton("btnEdit", friends, list, "toggleEditMode", -300, 280);
			FrButton("btnRaids", friends, list, "setRaidMode", 0, 280);
			FrButton("btnInvite", friends, list, "inviteFriends", 300, 280);
			UIButton newRaid = FrButton("btnNewRaid", raids, list, "newRaid", 300, 280);
			FrButton("btnCreateRaid", partners, list, "createRaid", 300, 280);
			GameObject raidList = FrChild("RaidList", raids, 0, 200);
			Set(Add(raidList, "RaidList"), "itemPrb", Host.Prefab("friends/raidItem"), "newRaidBtn", newRaid.gameObject);
			int[] hours = { 3, 12, 24 };
			for (int i = 0; i < 3; i++) {
				GameObject t = FrChild("time" + hours[i] + "h", times, -300 + i * 300, 0);
				Set(Add(t, "RaidTimeSelection"), "raidTime", hours[i], "Flist", list);
				FrBox(t, 200, 200);
			}
			SpriteText[] pathTexts = new SpriteText[4];
			for (int i = 0; i < 4; i++) {
				GameObject p = FrChild("path" + "ABCD"[i], paths, -360 + i * 240, 0);
				Set(Add(p, "RaidPathSelection"), "raidPath", "ABCD"[i].ToString(), "flist", list, "rm", rm.GetComponent("RaidManager"));
				pathTexts[i] = (SpriteText)Add(p, "SpriteText");
				FrBox(p, 200, 200);
			}
			GameObject prompt = FrChild("partnerPrompt", partners, 0, 280);
			Set(rm.GetComponent("RaidManager"), "rlItem", raidList.GetComponent("RaidList"), "flist", list, "partnerPromptText", Add(prompt, "SpriteText"));
			GameObject root = FrChild("friendRoot", friends, 0, 200);
			Add(root, "DragList");
			GameObject reward = Obj("RewardPanel", "RewardPanel");
			FrButton("btnRewardOK", reward, list, "closeReward", 0, -200);
			Set(list, "friendPanel", friends, "raidPanel", raids, "timePanel", times, "pathPanel", paths, "partnerPanel", partners,
				"friendRoot", root.transform, "partnerRoot", FrChild("partnerRoot", partners, 0, 200).transform,
				"pathTexts", pathTexts, "backBtn", FrButton("btnBack", null, list, "gotoMainMenu", -400, 280), "rewardPanel", reward.GetComponent("RewardPanel"));
		});
	}

	// MAIN_MENU: Facebook and the friends' entry points.
	static void FriendsInMenu()
	{
		Obj("facebookConnect", "facebookConnect");
	}

	static GameObject FrChild(string name, GameObject parent, float x, float y)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 1);
		return g;
	}

	static void FrBox(GameObject g, float w, float h)
	{
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
	}

	static UIButton FrButton(string name, GameObject parent, Component target, string method, float x, float y)
	{
		UIButton b = FrChild(name, parent, x, y).AddComponent<UIButton>();
		b.scriptWithMethodToInvoke = (MonoBehaviour)target;
		b.methodToInvoke = method;
		return b;
	}
}
