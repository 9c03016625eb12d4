/*
 * Runs a social raid: the player picks exactly three friends into fixed three-slot static arrays,
 * a server script creates the raid from plain GET requests, and each of the raid's four paths
 * (pathA to pathD) is claimed, played and reported back. Every request goes through the visitUrl
 * coroutine, which the static methods start on the instance stored in self, so Start must run
 * before any static method that uses self or the partner arrays. Server replies are decoded by
 * MiniJSON into Hashtables, where a path value of -1 marks an unclaimed path and a completeTime of
 * "progress" marks one still being played. currentRaidID and currentRaidPath are shared by
 * createRaid, beginPath and finishPath.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RaidManager : MonoBehaviour
{
	/// <summary>
	/// Receives the decoded raid list at the end of getRaidList.
	/// </summary>
	public RaidList rlItem;
	public FriendList flist;
	public SpriteText partnerPromptText;
	/// <summary>
	/// Set in Start; every static method that starts a request or updates text goes through it.
	/// </summary>
	public static RaidManager self;
	public static bool isInRaidBattle = false;
	
	/// <summary>
	/// Sent to the server as pathType when a raid is created and passed on to the invite tracking
	/// call.
	/// </summary>
	public static int timeLimit;
	
	/// <summary>
	/// Recomputed in enterRaidBattle each time a raid battle is entered.
	/// </summary>
	public static float diffAdjustValue = 1.0f;
	
	/// <summary>
	/// Appends at slot partnerCount into the three-slot arrays that newRaid allocates.
	/// </summary>
	public static void addPartner(string id,string name,string fbID)
	{
		partnerIDs[partnerCount] = id;
		partnerNames[partnerCount] = name;
		partnerFBIDs[partnerCount] = fbID;
		partnerCount ++;		
	}
	
	/// <summary>
	/// The first loop stops at the matching slot, or at partnerCount if the id is absent; the
	/// second shifts later entries left. Removing b from [a,b,c] leaves [a,c,c] with count 2, and
	/// the last slot keeps its old values.
	/// </summary>
	public static void removePartner(string id,string name)
	{
		int i = 0;
		for (i = 0;i < partnerCount;i ++) {
			if (partnerIDs[i] == id) {
				break;	
			}
		}
		
		for (;i < partnerCount - 1;i ++) {
			partnerIDs[i] = partnerIDs[i + 1];
			partnerNames[i] = partnerNames[i + 1];
			partnerFBIDs[i] = partnerFBIDs[i + 1];
		}
		
		partnerCount --;
	}
	
	/// <summary>
	/// Number of filled slots at the front of the three partner arrays.
	/// </summary>
	public static int partnerCount; // 
	public static string[] partnerIDs; // userIDs in string
	public static string[] partnerNames; // userName in string
	public static string[] partnerFBIDs;
	
	// raid activities
	public static ArrayList raidList;
	public string raidListJson;
	
	public static string currentRaidHostID; // who created the current raid
	public static string currentRaidHostName; // the name of the host that create the current raid
	public static string currentRaidID;
	public static string currentRaidPath;
	
	public static bool isCreatingRaid = false;
	
	/// <summary>
	/// Set by showRaidDetail and read by beginPath, tryingCurrentRaidPath and
	/// participatedCurrentRaid, so those need a raid shown first.
	/// </summary>
	public static Hashtable currentRaidInfo = null;
	
	/// <summary>
	/// Moves the loading icon to the origin while the request runs and far off-screen afterward.
	/// The callback gets (false, null) plus an alert on error, or (true, body) on success, and it
	/// runs before the request is disposed.
	/// </summary>
	public IEnumerator visitUrl(string url,System.Action<bool,string> process)
	{
		WWW w = new WWW(url);
		
		GameObject loadingIcon = GameObject.Find("loadingBg");
		if (loadingIcon) {
			loadingIcon.transform.position = new Vector3(0,0,10);
		}
		
		Debug.Log(url);	
		
		yield return w;
		
		if (loadingIcon) {
			loadingIcon.transform.position = new Vector3(1000,1000,0);
		}
		
		if(w.error != null)
		{
			process(false,null);
			Alert.show("An error occured while connecting to server. Please try again later.");
			Debug.Log(w.error + "\n" + w.url);
			w.Dispose();
		}
		else
		{
			process(true,w.data);
			w.Dispose();
		}	
	}
	
	private static bool isMinusOne(object value)
	{
		// A decoded -1 may arrive as any numeric type, so the value is compared as a double;
		// strings and Hashtables give false.
		if (value is int || value is long || value is float || value is double) {
			return System.Convert.ToDouble(value) == -1;
		}
		return false;
	}
	
	/// <summary>
	/// A path counts as finished when it is claimed (not -1) and its completeTime is anything but
	/// "progress".
	/// </summary>
	public static bool finishedPath(string pathName,Hashtable raidInfo)
	{
		if (!isMinusOne(raidInfo[pathName]) && (raidInfo[pathName] as Hashtable)["completeTime"] as string != "progress") {
			return true;
		} else {
			return false;
		}
	}
	
	public static bool finishedRaid(Hashtable raidInfo)
	{
		// Each later path is checked only while the earlier ones are finished, so the result is
		// true only when all four are.
		bool finished = finishedPath("pathA",raidInfo);
		if (finished) finished = finishedPath("pathB",raidInfo);
		if (finished) finished = finishedPath("pathC",raidInfo);
		if (finished) finished = finishedPath("pathD",raidInfo);
		
		return finished;
	}
	
	public static void getRaidList()
	{
		string url = ServerProxy.instance.getURLBase();
		// gameInfo carries name$id$facebookId. The name is URL-escaped, and type=1 asks for the
		// raid list.
		url += "socialRaidDev.php?gameInfo="+WWW.EscapeURL(UserInfo.instance.getUserName())+"$"+UserInfo.instance.getID() + "$" + PlayerPrefs.GetString("currentFBID") + "&type=1";
		
		self.StartCoroutine(self.visitUrl(url,delegate(bool success,string data) {
			if (success) {
				raidList = MiniJSON.jsonDecode(data) as ArrayList;
				
				// Buttons show by default and are hidden once any raid sent by this player, with
				// an id other than -1, is found.
				GData.shouldShowRaidButtons = true;
				// check if current player has raid ongoing
				if (raidList != null && raidList.Count > 0) {
					for(int i = 0;i < raidList.Count;i ++) {					
						Hashtable raidInfo = raidList[i] as Hashtable;
					
						if(raidInfo != null) {
							string hostInfo = raidInfo["sender"] as string;
							if (!string.IsNullOrEmpty(hostInfo)) {
								// "$"[0] is the char '$'. The sender's first token is compared
								// with the player's name.
								string[] tokens = hostInfo.Split ("$"[0]);
								if (tokens != null && tokens.Length > 0) {
									if (tokens[0]  == UserInfo.instance.getUserName()) {		
										
										if (!isMinusOne(raidInfo["id"]))
										{
											GData.shouldShowRaidButtons = false;
											break;
										}
									}
								}
							}
						}
					}
				}
				
				// Runs even when decoding gave null, so rlItem gets whatever the decode produced.
				self.rlItem.setRaidList(raidList);
			}
		}));
	}
	
	public static void createRaid()
	{		
		// A raid can only be created with exactly three partners.
		if (partnerCount == 3) {
			string url = ServerProxy.instance.getURLBase();
			string friends_list = string.Empty;
			string friends_tracker = string.Empty;
			for(int i = 0; i < partnerCount;i ++) {
				friends_list = friends_list + partnerNames[i] + "$" + partnerIDs[i] + "$" + partnerFBIDs[i]; 
				friends_tracker = friends_tracker + partnerFBIDs[i];
				if (i < partnerCount - 1) {
					friends_list = friends_list + "|";
					friends_tracker = friends_tracker + ",";
				}
			}
			
			// timeLimit goes out as pathType. The player's own name$id$facebookId is sent as
			// sender.
			url = url + "socialRaidDev.php?sender="+WWW.EscapeURL(UserInfo.instance.getUserName())+
			"$" + UserInfo.instance.getID() + "$" + PlayerPrefs.GetString("currentFBID") + "&frdList="+WWW.EscapeURL(friends_list)+"&pathType="+timeLimit;	
			Debug.Log(url);
			
			self.StartCoroutine(self.visitUrl(url,delegate(bool success,string data) {
				if (success) {
					// "-1" means this player already hosts a raid. Any other body is the new raid
					// id, and beginPath then claims currentRaidPath for the host right away.
					if (data =="-1") {
						Alert.show("You can only create one raid at a time, but your friends can always invite you into more.");
					} else {					
						currentRaidID = data;
						beginPath();
						
						// track social raid invite
						print("currentRaidID" + currentRaidID);
						print("friends_tracker" + friends_tracker);
						print("timeLimit" + timeLimit);
						print("currentRaidPath" + currentRaidPath);
						
						// friends_tracker holds only the Facebook ids, joined by commas, while
						// friends_list sends name$id$fbID entries joined by "|".
						TrackDMgr.instance.socialRaidInvite(currentRaidID, friends_tracker, timeLimit, currentRaidPath);					
					}
				}
			}));	
		} else {
			Alert.show("You must choose 3 partners.");
			Debug.Log("not enough partner");
		}
	}
	
	public static void enterRaidBattle(string path)
	{
		AchievementManager.updateAchievement("ENTER_RAID", 1);
		
		// Picks one of these ten levels uniformly; Random.Range with int bounds excludes the upper
		// bound.
		int[] possibleLevel = {1,2,3,4,5,7,9,10,11,12};
		int randomIndex = Random.Range(0, possibleLevel.Length);		
		
		int returnLevel = possibleLevel[randomIndex];
		
		string planetName;
		int returnIndex;
		
		// use mapMgr
		MapMgr.getPlaneIco();
		// Element 0 is the planet name and element 1 its index, which becomes one-based below.
		ArrayList minPlanet = MapMgr.getMinPlane();
		planetName = minPlanet[0] as string;
		returnIndex = System.Convert.ToInt32(minPlanet[1]);

		returnIndex = returnIndex + 1;
		GData.currentLevel = returnLevel;
		GData.currentPlanet = planetName;	
		
		float factor = (float)(System.Convert.ToSingle(GData.raidModifier[GData.currentPlanet]));
		// An int difference divided by a float factor. Level 5, index 2 (so 3) and factor 4 give
		// (5 - 3) / 4 = 0.5; a level below the index gives a negative value.
		diffAdjustValue = (GData.currentLevel - returnIndex) / factor;
		print("diffAdjustValue--->" + diffAdjustValue);
		
		GData.isRaidBattle = true;
		
		// Goes to battle directly when the level's resources are present, otherwise downloads them
		// through the loading scene.
		if (LevelMgr.checkLevelResource(returnLevel,GData.currentPlanet)) {
			GotoProxy.fadeInScene(GotoProxy.BATTLESCENE);	
		} else {
			CacheMgr.instance.downloadHighPriorityRes();
			GotoProxy.fadeInScene(GotoProxy.LOADING_ASSETS);	
		}
	}
	
	public static void beginPath()
	{
		string url = ServerProxy.instance.getURLBase();
		// start=1 asks the server to claim this path of the raid for the player.
		url = url + "socialRaidDev.php?gameInfo="+WWW.EscapeURL(UserInfo.instance.getUserName())+"$"+UserInfo.instance.getID() + "$" + PlayerPrefs.GetString("currentFBID") + "&social_id="+currentRaidID+"&path="+currentRaidPath+"&start=1";
		
		self.StartCoroutine(self.visitUrl(url,delegate(bool success,string data) {
			if (success) {
				// An empty reply means the claim succeeded. Acceptance is tracked only when the
				// shown raid has a sender.
				if (data == string.Empty) {
					if (currentRaidInfo != null) {
						string sender = currentRaidInfo["sender"] as string;
						if (!string.IsNullOrEmpty(sender)) {
							TrackDMgr.instance.socialRaidAccepted(currentRaidID, PlayerPrefs.GetString("currentFBID"));
						}
					}
					enterRaidBattle(currentRaidPath);
				} else {
					// Otherwise the reply begins with the name of the player holding the path; if
					// it is this player, the battle is re-entered.
					string playerName = data.Substring(0, data.IndexOf("$"));
					if (playerName == UserInfo.instance.getUserName()) {
						enterRaidBattle(currentRaidPath);
					} else {
						Alert.show("Someone else is already playing this path.");
						Debug.Log("some one else is already playing this path");
					}
				}
			} else {
				Debug.Log("network error");
			}
		}));
	}
	
	public static void finishPath(bool success)
	{
		string url = ServerProxy.instance.getURLBase();
		// The outcome is sent as success=1 or 0 for the current raid and path.
		url = url + "socialRaidDev.php?gameInfo="+WWW.EscapeURL(UserInfo.instance.getUserName())+
		"$"+UserInfo.instance.getID() + "$" + PlayerPrefs.GetString("currentFBID") + "&social_id="+currentRaidID+"&path="+currentRaidPath+"&success="+(success==true? 1 : 0);
		
		// The parameters are named success1 and data1 because C# forbids a lambda parameter
		// reusing the outer success name. The reply is otherwise ignored.
		self.StartCoroutine(self.visitUrl(url,delegate(bool success1,string data1) {
			if (!success1) {
				Debug.Log("network error");
			}
		}));
	}
	
	/// <summary>
	/// Drops any earlier selection by allocating fresh three-slot arrays.
	/// </summary>
	public static void newRaid()
	{
		partnerIDs = new string[3];
		partnerNames = new string[3];
		partnerFBIDs = new string[3];
		partnerCount = 0;	
	}
	
	public static void deSelect(string id,string name,string fbID)
	{		
		int index=0;
		// A slot matches on both id and name. If none match, index ends at 3, nothing shifts, yet
		// slot 2 is still cleared and the count still drops.
		while (index<3 && !(partnerIDs[index]==id && partnerNames[index]==name)){
			index++;
		}
		
		// Deselecting a from [a,b,c] gives [b,c,null] with count 2.
		for (;index<2;index++) {
			partnerIDs[index] = partnerIDs[index+1];
			partnerNames[index] = partnerNames[index+1];
			partnerFBIDs[index] = partnerFBIDs[index + 1];
		}
		
		partnerIDs[2] = null;
		partnerNames[2] = null;
		partnerFBIDs[2] = null;
		partnerCount--;
	}
	
	public static void select(string id ,string name,string fbID)
	{
		// Only reached through changeSelectedState while partnerCount is below 3.
		partnerIDs[partnerCount] = id;
		partnerNames[partnerCount] = name;
		partnerFBIDs[partnerCount] = fbID;
		
		partnerCount ++;
	}
	
	// change the selected state of
	public static void changeSelectedState(string id,string username, string fbID)
	{
		// Toggles the friend: selected friends are removed, and new ones are added only while
		// fewer than three are chosen.
		if ( isIdSelected(id,username) ) {
			deSelect(id,username,fbID);
		} else if( partnerCount < 3 ){
			select(id,username,fbID);
		}
		refreshPartnerCountText();
	}
	
	public static void refreshPartnerCountText() {
		// With one partner chosen this reads "Choose 2 more friends".
		self.partnerPromptText.Text = "Choose " + (3 - partnerCount) + " more friends";
	}
	
	public static void logSelectedPartners()
	{
		for (int i = 0;i < 3;i ++) {
			Debug.Log(partnerIDs[i] + ":" + partnerNames[i] + ":" + partnerFBIDs[i]);
		}
	}
	
	public static bool isIdSelected(string id, string username)
	{
		// Scans all three slots, including empty ones that hold null.
		for (int i = 0;i < 3;i ++) {
			if (partnerIDs[i] == id && partnerNames[i] == username) {
				return true;	
			}
		}
		
		return false;
	}

	public void initWithHost(string id ,string name)
	{
		currentRaidHostID = id;
		currentRaidHostName = name;		
	}
	
	// current participater are try to battle with raid partner path
	public static bool tryingCurrentRaidPath()
	{
		Hashtable pathInfo = null;
		if (!isMinusOne(currentRaidInfo["pathA"])) {
			pathInfo = currentRaidInfo["pathA"] as Hashtable;
			if (pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string == "progress" ) {
				return true;
			} 
		}
		
		if (!isMinusOne(currentRaidInfo["pathB"])) {
			pathInfo = currentRaidInfo["pathB"] as Hashtable;
			if ( pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string == "progress" ) {
				return true;
			} 
		}
		
		if (!isMinusOne(currentRaidInfo["pathC"])) {
			pathInfo = currentRaidInfo["pathC"] as Hashtable;
			if (pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string == "progress" ) {
				return true;
			} 
		}
		
		if (!isMinusOne(currentRaidInfo["pathD"])) {
			pathInfo = currentRaidInfo["pathD"] as Hashtable;
			if ( pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string == "progress" ) {
				return true;
			} 
		}
		
		return false;
	}
	
	// to check whether current player participate in this raid
	public static bool participatedCurrentRaid()
	{
		Hashtable pathInfo = null;
		if (!isMinusOne(currentRaidInfo["pathA"])) {
			pathInfo = currentRaidInfo["pathA"] as Hashtable;
			if (pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string != "progress" ) {
				return true;
			} 
		}
		
		if (!isMinusOne(currentRaidInfo["pathB"])) {
			pathInfo = currentRaidInfo["pathB"] as Hashtable;
			if ( pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string != "progress" ) {
				return true;
			} 
		}
		
		if (!isMinusOne(currentRaidInfo["pathC"])) {
			pathInfo = currentRaidInfo["pathC"] as Hashtable;
			if (pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string != "progress" ) {
				return true;
			} 
		}
		
		if (!isMinusOne(currentRaidInfo["pathD"])) {
			pathInfo = currentRaidInfo["pathD"] as Hashtable;
			if ( pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string != "progress" ) {
				return true;
			} 
		}
		
		return false;
	}
	
	// overload method
	// to check whether current player participate in this raid
	public static bool participatedCurrentRaid(Hashtable raidInfo)
	{
		Hashtable pathInfo = null;
		if (!isMinusOne(raidInfo["pathA"])) {
			pathInfo = raidInfo["pathA"] as Hashtable;
			if (pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string != "progress" ) {
				return true;
			} 
		}
		
		if (!isMinusOne(raidInfo["pathB"])) {
			pathInfo = raidInfo["pathB"] as Hashtable;
			if ( pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string != "progress" ) {
				return true;
			} 
		}
		
		if (!isMinusOne(raidInfo["pathC"])) {
			pathInfo = raidInfo["pathC"] as Hashtable;
			if (pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string != "progress" ) {
				return true;
			} 
		}
		
		if (!isMinusOne(raidInfo["pathD"])) {
			pathInfo = raidInfo["pathD"] as Hashtable;
			if ( pathInfo["name"] as string == UserInfo.instance.getUserName() && pathInfo["completeTime"] as string != "progress" ) {
				return true;
			} 
		}
		
		return false;
	}
	
	public static void showRaidDetail(Hashtable info) {		
		// Yields null unless the id was decoded as a string.
		currentRaidID = info["id"] as string;
		// StartCoroutine runs the coroutine up to its first yield at once, before currentRaidInfo
		// is assigned on the next line.
		self.flist.StartCoroutine(self.flist.showRaidDetail(info));	
		currentRaidInfo = info;
	}
	
	public void Start ()
	{
		MusicManager.playBgMusic("bg_hero_ui");
		
		// Allocates the partner arrays before the prompt text below reads partnerCount.
		newRaid();
		
		// Keeps this object, and with it self, alive through the scene changes made by
		// enterRaidBattle.
		Object.DontDestroyOnLoad(gameObject);
		
		self = this;
		self.partnerPromptText.Text = "Choose " + (3 - partnerCount) + " more friends";
	}
	
	public void Update ()
	{
	}
}
