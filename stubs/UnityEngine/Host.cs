// Stand-in for UnityEngine (the Unity engine): the hooks the start drives in place of the Unity player.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static string persistentDataPath = Path.GetFullPath("persistent");
		public static string resourcesPath = Path.GetFullPath(Path.Combine("Assets", "Resources"));
		public static bool offline;
		public static int screenWidth = 960, screenHeight = 640;
		public static float frameTime = 1f / 30;
		public static bool quit;
		public static List<string> openedUrls = new List<string>();
		// Inspector fields ("Type.field") that the scenes leave empty (None): they get no placeholder.
		public static HashSet<string> emptyFields = new HashSet<string>();
		static int seedValue;
		public static int seed { get { return seedValue; } set { seedValue = value; Random.Reseed(value); } }

		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
		static Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string name, Action<GameObject> build) { prefabs[name] = build; built.Remove(name); }

		// The prefab asset: built once, kept out of the scene; Instantiate copies it in.
		public static GameObject Prefab(string name)
		{
			GameObject root;
			if (built.TryGetValue(name, out root)) return root;
			Action<GameObject> builder;
			if (!prefabs.TryGetValue(name, out builder)) return null;
			Engine.RunBuild(true, () => { root = new GameObject(name.Substring(name.LastIndexOf('/') + 1)); builder(root); });
			return built[name] = root;
		}

		public static void Step() { Engine.Frame(); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Step(); }
		public static void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Ceiling(seconds / frameTime - 1e-4))); }

		public static void Touch(Vector2 screenPos, TouchPhase phase) { Input.queued.Enqueue(new UnityEngine.Touch { pos = screenPos, ph = phase }); }
		public static void KeyUp(KeyCode key) { Input.queuedKeys.Add(key); }
		public static Vector2 WorldToScreen(Vector3 world) { Camera c = Camera.main; return c == null ? (Vector2)world : (Vector2)c.WorldToScreenPoint(world); }

		public static void Pause(bool paused)
		{
			foreach (GameObject g in SceneObjects()) Engine.Send(g, "OnApplicationPause", paused, false);
		}

		public static List<GameObject> SceneObjects() { return Engine.scene.FindAll(g => g.inHierarchy); }

		public static void ResetPrefs() { PlayerPrefs.Reload(); }
		// The player quits: PlayerPrefs are written out, as Unity does on quit.
		public static void Exit() { PlayerPrefs.Flush(); }
		public static Dictionary<string, object> Prefs() { return PlayerPrefs.All(); }

		public static void Reset()
		{
			Engine.Reset();
			Input.Reset();
			Physics.Reset();
			Social.Reset();
			scenes.Clear();
			prefabs.Clear();
			built.Clear();
			openedUrls.Clear();
			quit = false;
			PlayerPrefs.Reload();
			Random.Reseed(seedValue);
		}
	}
}
