/*
 * Mutes background music while the app is paused, and on resume restores it only if it was unmuted
 * when the pause began.
 */
using System;

[System.Serializable]
public class MusicHandler : UnityEngine.MonoBehaviour
{
	public bool isCall;

	public bool application_mute;

	public virtual void Update()
	{
	}

	public virtual void OnApplicationPause(bool pause)
	{
		if (pause == true)
		{
			this.application_mute = MusicManager.isBgMute;
			if (!this.application_mute)
			{
				MusicManager.muteBgMusic();
			}
		}
		else if (!this.application_mute)
		{
			MusicManager.cancelMuteBgMusic();
		}
	}

	public MusicHandler()
	{
		this.application_mute = true;
	}
}
