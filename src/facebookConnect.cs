/*
 * Wraps one Facebook object in static calls that other Unity scripts can use. Start stores this
 * component and runs init, which restores a saved access token and expiry from PlayerPrefs. Every
 * request, dialog and login call then runs as a coroutine on that stored component, so Start must
 * have run before any of them is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class facebookConnect : MonoBehaviour
{
	/// <summary>
	/// Set only in Start; the static methods use it to start their coroutines.
	/// </summary>
	private static facebookConnect _instance;

	public static Facebook facebook;

	private void Start()
	{
		_instance = this;
		init();
	}

	public static void init()
	{
		facebook = Facebook.GetFacebook();
		facebook.Initialize("YOUR_FACEBOOK_APP_ID");
		facebook.SetResultDelegate("facebookCallback", "FacebookDelegate");
		if (facebook != null)
		{
			Debug.Log("fb init success.");
		}
		string savedToken = PlayerPrefs.GetString("FBAccessTokenKey");
		if (savedToken != string.Empty)
		{
			facebook.accessToken = savedToken;
		}
		// A missing expiry key falls back to "0", which parses to 0; a stored value that is not a
		// number makes long.Parse throw.
		facebook.accessExpires = long.Parse(PlayerPrefs.GetString("FBExpirationDateKey", "0"));
	}

	public static void reportFBInfo()
	{
		// Starts the same two requests as GetUserInfo followed by GetFriendsList.
		_instance.StartCoroutine(facebook.Request("me", null, "GET"));
		_instance.StartCoroutine(facebook.Request("me/friends", null, "GET"));
	}

	public static void PopPostWindow()
	{
		_instance.StartCoroutine(facebook.Dialog("feed", null));
	}

	public static void PopAppReqWindow(string text)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("message", text);
		_instance.StartCoroutine(facebook.Dialog("apprequests", parameters));
	}

	public static void GetUserInfo()
	{
		_instance.StartCoroutine(facebook.Request("me", null, "GET"));
	}

	public static void GetFriendsList()
	{
		_instance.StartCoroutine(facebook.Request("me/friends", null, "GET"));
	}

	public static void GotFriendsList(string result)
	{
	}

	public static void PostFixedFeed(string text)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("message", text);
		_instance.StartCoroutine(facebook.Request("me/feed", parameters, "POST"));
	}

	public static void Login()
	{
		string[] permissions = new string[1] { "publish_actions" };
		if (permissions != null)
		{
			_instance.StartCoroutine(facebook.Authorize(permissions));
		}
		else
		{
			Debug.Log("permissions null! wtf...");
		}
	}

	public static void Logout()
	{
		// If the session is not valid, nothing is called.
		if (isSessionValid())
		{
			facebook.Logout();
		}
	}

	public static bool isSessionValid()
	{
		return facebook.sessionValid;
	}

	public static void popReviewRequest(string url)
	{
	}

	private void Update()
	{
	}
}
