/*
 * Bridges Unity to the Android FlurryAgent class through JNI: startSession caches the current
 * activity and agent class in static fields, which logEvent and closeSession then reuse.
 */
using UnityEngine;

public static class FlurryKit
{

	private static AndroidJavaObject currentActivity;
	private static AndroidJavaClass flurryAgent;
	
		


	public static void startSession()
	{
		// The using block disposes only the UnityPlayer class handle; the cached activity and
		// agent references outlive it.
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			flurryAgent = new AndroidJavaClass("com.flurry.android.FlurryAgent");

			flurryAgent.CallStatic("onStartSession", currentActivity,"YOUR_FLURRY_API_KEY");

		}

	}

	/// <summary>
	/// Call startSession first; until then flurryAgent is null and this throws.
	/// </summary>
	public static void logEvent(string evtName)
	{
		flurryAgent.CallStatic("logEvent",evtName);
	}
	public static void closeSession()
	{
		flurryAgent.CallStatic("onEndSession", currentActivity);
	}


}
