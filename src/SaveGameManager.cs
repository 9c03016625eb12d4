using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// The game's key/value save: one JSON object in a file under persistentDataPath. Like PlayerPrefs,
/// a missing key reads as 0 or an empty string.
/// </summary>
public class SaveGameManager
{
	private static SaveGameManager _instance;
	private Hashtable data = new Hashtable();

	public static SaveGameManager instance() {
		if (_instance == null) _instance = new SaveGameManager();
		return _instance;
	}

	private string filePath() {
		return Application.persistentDataPath + "/saveGame.dat";
	}

	public void init() {
		data = new Hashtable();
		if (File.Exists(filePath())) {
			Hashtable saved = MiniJSON.jsonDecode(bytesToString(xorBytes(File.ReadAllBytes(filePath())))) as Hashtable;
			if (saved != null) data = saved;
		}
	}

	public bool HasKey(string key) {
		return data.ContainsKey(key);
	}

	public int GetInt(string key) {
		object value = data[key];
		return value is int ? (int)value : 0;
	}

	public string GetString(string key) {
		string value = data[key] as string;
		return value != null ? value : string.Empty;
	}

	public void SetInt(string key, int value) {
		data[key] = value;
		saveToFile();
	}

	public void SetString(string key, string value) {
		data[key] = value;
		saveToFile();
	}

	/// <summary>
	/// Kept in memory until the next saveToFile.
	/// </summary>
	public void SetStringNoSave(string key, string value) {
		data[key] = value;
	}

	public void saveToFile() {
		File.WriteAllBytes(filePath(), xorBytes(Encoding.UTF8.GetBytes(MiniJSON.jsonEncode(data))));
	}

	/// <summary>
	/// Hides the game's data from a reader; here it returns its input unchanged.
	/// </summary>
	public byte[] xorBytes(byte[] bytes) {
		return bytes;
	}

	public string bytesToString(byte[] bytes) {
		return Encoding.UTF8.GetString(bytes);
	}
}
