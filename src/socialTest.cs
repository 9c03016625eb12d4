/*
 * On start, sets up local achievements and authenticates the local user with Unity's Social API;
 * on success it loads achievements into ProcessLoadedAchievements and turns on Game Center's
 * default completion banner. ProcessAuthentication loads achievements the same way without the
 * banner.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;


[Serializable]
public class socialTest : MonoBehaviour
{
	public void debugLog(string @string)
	{
	}

	public void Start()
	{
		AchievementManager.initLocalAchievements();
		Social.localUser.Authenticate(delegate(bool success)
		{
			if (success)
			{
				Social.LoadAchievements(new Action<IAchievement[]>(this.ProcessLoadedAchievements));
				GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
			}
		});
	}

	public void ProcessAuthentication(bool success)
	{
		if (success)
		{
			Social.LoadAchievements(new Action<IAchievement[]>(this.ProcessLoadedAchievements));
		}
	}

	public void ProcessLoadedAchievements(IAchievement[] achievements)
	{
	}

	public void Main()
	{
	}
}
