// Stand-in for the Facebook plugin: a local sign-in with a made-up token; Request/Dialog answer through the result delegate, no network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Facebook
{
	static Facebook instance;
	public string accessToken;
	public long accessExpires;
	string resultObject, resultMethod;
	int posts;

	public static Facebook GetFacebook()
	{
		if (instance == null)
			instance = new Facebook();
		return instance;
	}

	static long Now
	{
		get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}

	public bool sessionValid
	{
		get { return !string.IsNullOrEmpty(accessToken) && accessExpires > Now; }
	}

	string UserId
	{
		get { return "local-" + SystemInfo.deviceUniqueIdentifier; }
	}

	public void Initialize(string appId)
	{
		Debug.Log("Facebook: initialized for app " + appId);
	}

	public void SetResultDelegate(string objectName, string methodName)
	{
		resultObject = objectName;
		resultMethod = methodName;
	}

	// The session is kept under the keys the game reads back at start.
	public IEnumerator Authorize(string[] permissions)
	{
		yield return null;
		// No sign-in dialog opens and nothing is checked with Facebook: the token is made on the
		// device, and every requested permission is reported back as granted.
		accessToken = "local-" + Guid.NewGuid().ToString("N");
		accessExpires = Now + 60L * 24 * 3600;
		PlayerPrefs.SetString("FBAccessTokenKey", accessToken);
		PlayerPrefs.SetString("FBExpirationDateKey", accessExpires.ToString());
		Answer("{\"access_token\":" + Quote(accessToken) + ",\"expires\":" + accessExpires + ",\"permissions\":" + Quote(string.Join(",", permissions)) + "}");
	}

	public void Logout()
	{
		accessToken = "";
		accessExpires = 0;
		PlayerPrefs.SetString("FBAccessTokenKey", "");
		PlayerPrefs.SetString("FBExpirationDateKey", "0");
	}

	public IEnumerator Request(string path, Dictionary<string, string> parameters, string method)
	{
		yield return null;
		if (!sessionValid)
			Answer("{\"error\":{\"message\":\"An active access token must be used.\"}}");
		else if (method == "POST")
			Answer("{\"id\":" + Quote(UserId + "_" + ++posts) + "}");
		else if (path == "me")
			Answer("{\"id\":" + Quote(UserId) + ",\"name\":\"Player\"}");
		else
			Answer("{\"data\":[]}");
	}

	public IEnumerator Dialog(string action, Dictionary<string, string> parameters)
	{
		yield return null;
		if (action == "apprequests")
			Answer("{\"request\":" + Quote((++posts).ToString()) + ",\"to\":[]}");
		else
			Answer("{\"post_id\":" + Quote(UserId + "_" + ++posts) + "}");
	}

	void Answer(string result)
	{
		GameObject receiver = resultObject == null ? null : GameObject.Find(resultObject);
		if (receiver == null)
			Debug.Log("Facebook: " + result);
		else
			receiver.SendMessage(resultMethod, result);
	}

	static string Quote(string s)
	{
		StringBuilder b = new StringBuilder("\"");
		foreach (char c in s)
			b.Append(c == '"' || c == '\\' ? "\\" + c : c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString());
		return b.Append('"').ToString();
	}
}
