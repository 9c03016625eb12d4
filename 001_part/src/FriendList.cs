using System.Collections;
using UnityEngine;

[System.Serializable]
public class FriendList : MonoBehaviour
{
	// Opens the friend list on the raid list.
	public static void jumpToRaidList() {
		GData.jumpingToRaidlist = true;
		GotoProxy.fadeInScene(GotoProxy.FRIEND_LIST);
	}

	// The raid's details on the list (the friends' part).
	public virtual IEnumerator showRaidDetail(Hashtable info) {
		yield break;
	}
}
