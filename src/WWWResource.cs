using UnityEngine;
using System;
using System.Collections;

public class WWWResource
{
	/// <summary>
	/// Loads the profile picture of a Facebook id and hands the finished request to the callback.
	/// </summary>
	public static IEnumerator loadFBPic(string fbID, Action<WWW> callback) {
		WWW www = new WWW("https://graph.facebook.com/" + fbID + "/picture");
		yield return www;
		callback(www);
	}
}
