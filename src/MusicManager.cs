/*
 * Keeps both mute switches in static fields, which the static constructor reads once from
 * PlayerPrefs and each mute or unmute call writes straight back; nothing plays, and each request
 * is only logged. The current background name is remembered, so a repeated request is dropped and
 * unmuting can name the track.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects: there is no audio here, so what would be played is logged. The mute
/// switches are kept in PlayerPrefs.
/// </summary>
public class MusicManager
{
	public static bool isBgMute = false;
	public static bool isEffectMute = false;
	private static string bgMusic = string.Empty;

	static MusicManager() {
		isBgMute = PlayerPrefs.GetInt("isBgMute", 0) == 1;
		isEffectMute = PlayerPrefs.GetInt("isEffectMute", 0) == 1;
	}

	public static void playBgMusic(string name) {
		// A request for the current track logs nothing, muted or not; an empty name matches the
		// starting value and is dropped.
		if (name == bgMusic) return;
		bgMusic = name;
		Debug.Log("bg music: " + name + (isBgMute ? " (muted)" : string.Empty));
	}

	public static void playEffectMusic(string name) {
		if (!isEffectMute) Debug.Log("effect: " + name);
	}

	public static void bgMusicFade(bool fadeIn, int seconds) {
		Debug.Log("bg music fade " + (fadeIn ? "in" : "out") + " over " + seconds + " s");
	}

	public static void muteBgMusic() {
		isBgMute = true;
		PlayerPrefs.SetInt("isBgMute", 1);
		Debug.Log("bg music muted");
	}

	public static void cancelMuteBgMusic() {
		isBgMute = false;
		PlayerPrefs.SetInt("isBgMute", 0);
		Debug.Log("bg music on: " + bgMusic);
	}

	public static void muteEffectMusic() {
		isEffectMute = true;
		PlayerPrefs.SetInt("isEffectMute", 1);
		Debug.Log("sound effects muted");
	}

	public static void cancelMuteEffectMusic() {
		isEffectMute = false;
		PlayerPrefs.SetInt("isEffectMute", 0);
		Debug.Log("sound effects on");
	}
}
