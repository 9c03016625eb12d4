/*
 * Decodes each answer as JSON and acts on the first key it finds: a token reports the user's info,
 * a profile stores its id, and a data list goes on as friends.
 */
using System.Collections;
using UnityEngine;

// facebookConnect.init sends every Facebook answer here, to the object named "facebookCallback".
public class facebookCallback : MonoBehaviour
{
	public void FacebookDelegate(string result)
	{
		Debug.Log("FacebookDelegate: " + result);
		Hashtable answer = MiniJSON.jsonDecode(result) as Hashtable;
		if (answer.ContainsKey("access_token"))
		{
			facebookConnect.reportFBInfo();
		}
		else if (answer.ContainsKey("name"))
		{
			PlayerPrefs.SetString("currentFBID", answer["id"] as string);
		}
		else if (answer.ContainsKey("data"))
		{
			facebookConnect.GotFriendsList(result);
		}
	}
}
