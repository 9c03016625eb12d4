using UnityEngine;

public static class FlurryKit
{

	private static AndroidJavaObject currentActivity;
	private static AndroidJavaClass flurrySession;
	
		


	public static void startSession()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			// The activity is kept so closeSession ends the same session.
			currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			flurrySession = new AndroidJavaClass("com.flurry.android.FlurryAgent");

			flurrySession.CallStatic("onStartSession", currentActivity,"YOUR_FLURRY_API_KEY");

		}

	}

	/// <summary>
	/// Call startSession first; until then flurrySession is null and this throws.
	/// </summary>
	public static void logEvent(string evtName)
	{
		flurrySession.CallStatic("logEvent",evtName);
	}
	public static void closeSession()
	{
		flurrySession.CallStatic("onEndSession", currentActivity);
	}


}
