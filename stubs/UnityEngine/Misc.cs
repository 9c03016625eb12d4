// Stand-in for UnityEngine (the Unity engine): log, resources, device and platform services (record and log only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		// A prefab the start registered, else a text file of that path (any extension) as a TextAsset, else null.
		public static Object Load(string path)
		{
			if (Host.prefabs.ContainsKey(path)) return Host.Prefab(path);
			string dir = Path.Combine(Host.resourcesPath, Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, name + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return new TextAsset(File.ReadAllBytes(f)) { name = name };
			return null;
		}
		public static void UnloadUnusedAssets() { }
	}

	public enum FullScreenMovieControlMode { Full }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("PlayFullScreenMovie: " + path);
			return true;
		}
	}

	public static class SystemInfo
	{
		static string id;
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id == null)
				{
					byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					id = Convert.ToHexString(h, 0, 8).ToLowerInvariant();
				}
				return id;
			}
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		internal string className;
		internal AndroidJavaObject(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("Java " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a is AndroidJavaObject ? ((AndroidJavaObject)a).className : "" + a)) + ")");
		}
		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Java " + className + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
		}
		public void Dispose() { }
	}

	public sealed class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string userName { get { return authenticated ? "Player" : ""; } }
			public string id { get { return authenticated ? SystemInfo.deviceUniqueIdentifier : "0"; } }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}

		sealed class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
		}

		static LocalUser user = new LocalUser();
		internal static List<IAchievement> reported = new List<IAchievement>();

		public static ILocalUser localUser { get { return user; } }
		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(reported.ToArray()); }
		public static void ShowAchievementsUI() { Debug.Log("ShowAchievementsUI"); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			IAchievement a = reported.Find(x => x.id == achievementID);
			if (a == null) reported.Add(a = new Achievement { id = achievementID });
			((Achievement)a).percentCompleted = Math.Max(a.percentCompleted, progress);
			Debug.Log("ReportProgress " + achievementID + " " + progress);
			if (callback != null) callback(true);
		}
		internal static void Reset() { user = new LocalUser(); reported.Clear(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		void Authenticate(System.Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value) { UnityEngine.Debug.Log("ShowDefaultAchievementCompletionBanner " + value); }
	}
}

namespace UnityEngine.Internal
{
	internal static class Marker { }
}
