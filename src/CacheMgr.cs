using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// Keeps downloaded data, resources and videos under persistentDataPath. Lives across scenes.
/// </summary>
[System.Serializable]
public class CacheMgr : MonoBehaviour
{
	[System.NonSerialized]
	public static CacheMgr instance;
	/// <summary>
	/// Part of the name of a cached file that is stored through xorBytes: version + mixKey + name.
	/// </summary>
	[System.NonSerialized]
	public static string mixKey = "_x_";
	/// <summary>
	/// The resources that must be on the device, as name -> version.
	/// </summary>
	[System.NonSerialized]
	public static Hashtable mustBeData = new Hashtable();
	[System.NonSerialized]
	private static bool isDownloading = false;
	[System.NonSerialized]
	private static string[] videoNames = {"INTRO", "HEALER", "MARINE", "TANK", "WIZARD", "COWBOY", "TRAINER", "PRIEST", "DRUID"};

	public UIProgressBar progressBar;
	/// <summary>
	/// Set by the loading scene once the game config and the data it lists are in.
	/// </summary>
	public bool configIsDown = false;
	private bool isVideoDownloading = false;
	private Hashtable downloadedVideos = new Hashtable();

	public void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private static string localName(string name, string version, bool isMix) {
		return version + (isMix ? mixKey : string.Empty) + name;
	}

	public static bool isSaveToLocal(string name, string version, bool isMix) {
		return File.Exists(Application.persistentDataPath + "/" + localName(name, version, isMix));
	}

	/// <summary>
	/// The copy of an older version of the same type is deleted.
	/// </summary>
	public static void saveToLocal(string name, byte[] bytes, string version, string type, bool isMix) {
		string fileName = localName(name, version, isMix);
		File.WriteAllBytes(Application.persistentDataPath + "/" + fileName, bytes);
		string old = PlayerPrefs.GetString("cache_" + type);
		if (old != string.Empty && old != fileName) File.Delete(Application.persistentDataPath + "/" + old);
		PlayerPrefs.SetString("cache_" + type, fileName);
	}

	public static void saveToLocal(string name, string text, string version, string type, bool isMix) {
		saveToLocal(name, Encoding.UTF8.GetBytes(text), version, type, isMix);
	}

	/// <summary>
	/// True once the config is in and no resource download is running.
	/// </summary>
	public static bool getIsLoaded() {
		return instance != null && instance.configIsDown && !isDownloading;
	}

	/// <summary>
	/// Every scene is in the build, so there is nothing to fetch before it is opened.
	/// </summary>
	public static void loadScene(string name) {
		Debug.Log("CacheMgr.loadScene: " + name + " is in the build");
	}

	public static GameObject getHeroPrb(string type) {
		return Resources.Load("heroes/" + type) as GameObject;
	}

	/// <summary>
	/// Fetches every resource of mustBeData that is not cached; getIsLoaded is false meanwhile.
	/// </summary>
	public void downloadHighPriorityRes() {
		if (isDownloading) return;
		isDownloading = true;
		StartCoroutine(downloadRes());
	}

	private IEnumerator downloadRes() {
		ArrayList names = new ArrayList();
		if (mustBeData != null) names.AddRange(mustBeData.Keys);
		for (int i = 0; i < names.Count; i++) {
			string name = (string)names[i];
			string version = mustBeData[name] + string.Empty;
			if (!isSaveToLocal(name, version, false)) {
				WWW w = new WWW(ServerProxy.cdn + "sw/dlc/" + name);
				yield return w;
				if (string.IsNullOrEmpty(w.error)) saveToLocal(name, w.bytes, version, name, false);
				else Debug.Log("download " + name + " failed: " + w.error);
				w.Dispose();
			}
			if (progressBar != null) progressBar.Value = (i + 1f) / names.Count;
		}
		isDownloading = false;
	}

	private static string videoPath(string name) {
		return Application.persistentDataPath + "/" + name + ".mp4";
	}

	public static bool isVideoCached(string name) {
		return File.Exists(videoPath(name));
	}

	public void playVideo(string name) {
		if (isVideoCached(name))
			Handheld.PlayFullScreenMovie("file://" + videoPath(name), Color.black, FullScreenMovieControlMode.Full);
		else
			Debug.Log("video not cached: " + name);
	}

	/// <summary>
	/// Downloads the videos not cached yet and keeps them until saveVideoToLocal writes them.
	/// </summary>
	public IEnumerator downLoadVideo(bool hasNetwork) {
		if (!hasNetwork || isVideoDownloading) yield break;
		isVideoDownloading = true;
		foreach (string name in videoNames) {
			if (isVideoCached(name) || downloadedVideos.ContainsKey(name)) continue;
			WWW w = new WWW(ServerProxy.cdn + "sw/video/" + name + ".mp4");
			yield return w;
			if (string.IsNullOrEmpty(w.error)) downloadedVideos[name] = w.bytes;
			w.Dispose();
		}
		isVideoDownloading = false;
	}

	public void tutorialDownLoad(bool hasNetwork) {
		StartCoroutine(downLoadVideo(hasNetwork));
	}

	public void saveVideoToLocal() {
		foreach (DictionaryEntry entry in downloadedVideos) {
			File.WriteAllBytes(videoPath((string)entry.Key), (byte[])entry.Value);
		}
		downloadedVideos.Clear();
	}
}
