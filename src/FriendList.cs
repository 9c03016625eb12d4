/*
 * Loads the player's friends and pending requests from the server as rows under friendRoot, and
 * switches among five panels so that one is shown at a time. The back button is rewired at each
 * step to go up one level: normal mode leads to the main menu, the raid list to normal mode, and
 * the new raid steps and raid detail to the raid list. Raid work is handed to RaidManager. A
 * REMOVE_ITEM message carrying a row removes that row; this screen listens for it from Start until
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The friend list screen: friends and requests from the server, the gift and delete windows, and the
/// raid modes (raid list, new raid: time, path, partners; raid detail).
/// </summary>
[System.Serializable]
public class FriendList : MonoBehaviour
{
	[System.NonSerialized]
	public static string REMOVE_ITEM = "FriendList.REMOVE_ITEM";

	[HideInInspector]
	public FriendListItem currentFlistItem;
	public GameObject itemPrb, partnerPrb;
	public GameObject friendPanel, raidPanel, timePanel, pathPanel, partnerPanel;
	public Transform friendRoot, partnerRoot;
	public SpriteText[] pathTexts;
	public UIButton backBtn;
	public RewardPanel rewardPanel;
	public float rowHeight = 100;

	private ArrayList friends = new ArrayList();
	private ArrayList items = new ArrayList();
	private bool editing = false;

	/// <summary>
	/// Opens this screen on the raid list.
	/// </summary>
	public static void jumpToRaidList()
	{
		// The flag is static, so it outlives the scene load; Start reads and clears it, so only
		// this one load opens on the raid list.
		GData.jumpingToRaidlist = true;
		CacheMgr.loadScene(GotoProxy.FRIEND_LIST);
		GotoProxy.fadeInScene(GotoProxy.FRIEND_LIST);
	}

	public virtual void Start()
	{
		// Paired with removeListener in OnDestroy, using the same method.
		MsgCenter.instance.addListener(REMOVE_ITEM, removeItem);
		rewardPanel.gameObject.SetActiveRecursively(false);
		reloadFriendList();
		if (GData.jumpingToRaidlist) {
			GData.jumpingToRaidlist = false;
			setRaidMode();
		} else
			setNormalMode();
	}

	public virtual void OnDestroy()
	{
		MsgCenter.instance.removeListener(REMOVE_ITEM, removeItem);
	}

	public virtual void reloadFriendList()
	{
		StartCoroutine(loadFriends());
	}

	// Friends and pending requests (entries with msg_id), one row each.
	private IEnumerator loadFriends()
	{
		WWW www = new WWW(ServerProxy.instance.getURLBase() + ServerProxy.GET_FRIEND + "?game_id=" + UserInfo.instance.getID());
		Debug.Log(www.url);
		yield return www;
		// On an error the old rows and the friend list held by UserInfo stay as they were, because
		// clearing happens only after a good reply.
		if (www.error != null) {
			Alert.show("An error occured while connecting to server. Please try again later.");
			yield break;
		}
		foreach (FriendListItem old in items)
			Destroy(old.gameObject);
		items.Clear();
		friends.Clear();
		ArrayList list = MiniJSON.jsonDecode(www.text) as ArrayList;
		// Requests on top.
		foreach (bool requests in new bool[] { true, false })
		foreach (Hashtable fdData in list) {
			if (fdData.Contains("msg_id") != requests) continue;
			FriendListItem item = ((GameObject)Instantiate(itemPrb)).GetComponent<FriendListItem>();
			item.name = (string)fdData["name"];
			item.transform.parent = friendRoot;
			item.setFlist(this);
			item.initData(fdData);
			// Rows built while editing start in the edit state, so they match the rows already
			// shown.
			if (editing) item.changeToEditState();
			items.Add(item);
			if (!requests) friends.Add(fdData);
		}
		UserInfo.instance.setFriendList(friends);
		layout();
	}

	private void layout()
	{
		for (int i = 0; i < items.Count; i++)
			((FriendListItem)items[i]).transform.localPosition = new Vector3(0, -i * rowHeight, 0);
	}

	private void removeItem(Message msg)
	{
		FriendListItem item = (FriendListItem)msg.data;
		// Relaying out after removal closes the gap. friends is not changed here, only items.
		items.Remove(item);
		Destroy(item.gameObject);
		layout();
	}

	private void showPanel(GameObject panel)
	{
		// Only the panel passed in is active; passing null hides all five.
		foreach (GameObject p in new GameObject[] { friendPanel, raidPanel, timePanel, pathPanel, partnerPanel })
			p.SetActiveRecursively(p == panel);
	}

	public virtual void setNormalMode()
	{
		editing = false;
		showPanel(friendPanel);
		foreach (FriendListItem item in items)
			item.changeToNormalState();
		setNewRaidBackButtonMethod("gotoMainMenu");
	}

	// The edit button: remove buttons on or off.
	public virtual void toggleEditMode()
	{
		if (editing) {
			setNormalMode();
			return;
		}
		editing = true;
		foreach (FriendListItem item in items)
			item.changeToEditState();
	}

	public virtual void gotoMainMenu()
	{
		GotoProxy.fadeInScene(GotoProxy.MAIN_MENU);
	}

	public virtual void setRaidMode()
	{
		RaidManager.isCreatingRaid = false;
		showPanel(raidPanel);
		setNewRaidBackButtonMethod("setNormalMode");
		RaidManager.getRaidList();
	}

	// The new raid button: time, path, then partners.
	public virtual void newRaid()
	{
		RaidManager.newRaid();
		RaidManager.isCreatingRaid = true;
		setTimeSelectMode();
		setNewRaidBackButtonMethod("setRaidMode");
	}

	public virtual void setTimeSelectMode()
	{
		showPanel(timePanel);
	}

	public virtual void setPathSelectMode()
	{
		showPanel(pathPanel);
		for (int i = 0; i < pathTexts.Length; i++)
			pathTexts[i].Text = "Path " + "ABCD"[i];
	}

	public virtual void choosePartnerMode()
	{
		showPanel(partnerPanel);
		// Old partner rows are destroyed before new ones are built from friends, as kept by the
		// last successful load.
		foreach (Transform t in partnerRoot)
			Destroy(t.gameObject);
		for (int i = 0; i < friends.Count; i++) {
			Hashtable fdData = (Hashtable)friends[i];
			GameObject row = (GameObject)Instantiate(partnerPrb);
			row.name = (string)fdData["name"];
			row.transform.parent = partnerRoot;
			row.transform.localPosition = new Vector3(0, -i * rowHeight, 0);
			row.GetComponent<PartnerItem>().init(fdData);
		}
		RaidManager.refreshPartnerCountText();
	}

	// The create button of the partner choice.
	public virtual void createRaid()
	{
		RaidManager.createRaid();
	}

	public virtual void setNewRaidBackButtonMethod(string method)
	{
		backBtn.scriptWithMethodToInvoke = this;
		backBtn.methodToInvoke = method;
	}

	/// <summary>
	/// Who holds each path; a raid whose four paths are done gives its reward once.
	/// </summary>
	public virtual IEnumerator showRaidDetail(Hashtable info)
	{
		showPanel(pathPanel);
		setNewRaidBackButtonMethod("setRaidMode");
		for (int i = 0; i < pathTexts.Length; i++) {
			// Each path is stored under pathA to pathD. A missing entry is open, a completeTime of
			// "progress" means it is still being raided, and any other value means done.
			Hashtable path = info["path" + "ABCD"[i]] as Hashtable;
			if (path == null)
				pathTexts[i].Text = "Path " + "ABCD"[i] + ": open";
			else
				pathTexts[i].Text = "Path " + "ABCD"[i] + ": " + path["name"] + ((string)path["completeTime"] == "progress" ? " raiding" : " done");
		}
		yield return null;
		// One PlayerPrefs key per raid id marks the reward as given, so viewing the same finished
		// raid again shows no reward.
		string key = "raidReward" + info["id"];
		if (RaidManager.finishedRaid(info) && !PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetInt(key, 1);
			// pathType in hours sets the difficulty: up to 3 gives 1, 4 to 12 gives 2, and more
			// gives 3. For example, 8 hours gives 2.
			int hours = System.Convert.ToInt32(info["pathType"]);
			rewardPanel.gameObject.SetActiveRecursively(true);
			rewardPanel.initWithDifficulty(hours <= 3 ? 1 : hours <= 12 ? 2 : 3);
			UserInfo.instance.savePackage();
		}
	}

	public virtual void closeReward()
	{
		rewardPanel.gameObject.SetActiveRecursively(false);
	}

	// currentFlistItem is set by the row after this call, so the window reads it on yes.
	public virtual void showGiftWindow()
	{
		Alert.show("Send a Resurrection Pill to your friend?", new Callback(delegate() { currentFlistItem.giftSent(); }));
	}

	public virtual void showDelFriendWindow()
	{
		Alert.show("Remove " + currentFlistItem.txtName.Text + " from your friends?", new Callback(delegate() { StartCoroutine(currentFlistItem.delFriendCoroutine()); }));
	}

	// The invite button: a Facebook request with the invite text, after a login when needed.
	public virtual void inviteFriends()
	{
		if (facebookConnect.isSessionValid())
			facebookConnect.PopAppReqWindow(GData.FBMessageString());
		else
			facebookConnect.Login();
	}
}
