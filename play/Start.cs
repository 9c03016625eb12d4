/*
 * Boots the host from command-line flags, then runs text commands one at a time. Boot picks the
 * save and data folders, starts a local game server unless --server names one, points ServerProxy
 * at the URL, registers the scene table and loads the first scene. Do parses one command and then
 * steps frames, fakes touches at an object's screen point, calls script methods by reflection or
 * prints the scene. Stop shuts down the host, and stops a server only if Boot started it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

// Unity's part: settings, the game server stand-in, the scene table, frames and the commands.
public static class Start
{
	public static string dataDir;
	/// <summary>
	/// Null when --server gave a URL, so Stop leaves an outside server running.
	/// </summary>
	static GameServer server;

	public static void Boot(string[] args)
	{
		string serverUrl = null;
		Host.persistentDataPath = Path.GetFullPath("save");
		for (int i = 0; i < args.Length; i++) {
			// ++i consumes the flag's value so the loop does not read it as a flag.
			if (args[i] == "--server") serverUrl = args[++i];
			else if (args[i] == "--data") Host.persistentDataPath = Path.GetFullPath(args[++i]);
			else if (args[i] == "--offline") Host.offline = true;
		}
		Directory.CreateDirectory(Host.persistentDataPath);
		Host.ResetPrefs();
		dataDir = FindData();
		Host.resourcesPath = Path.Combine(Path.GetDirectoryName(dataDir), "Resources");
		if (serverUrl == null) {
			server = GameServer.Start(dataDir);
			serverUrl = server.baseUrl;
			Console.WriteLine("game server " + serverUrl);
		}
		ServerProxy.url = ServerProxy.cdn = serverUrl;
		// serverUrl is joined with no separator here, so it needs its trailing slash; the private
		// hostURLBase field of ServerProxy.instance is set by reflection.
		typeof(ServerProxy).GetField("hostURLBase", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ServerProxy.instance, serverUrl + "sw_social/");
		Scenes.Register();
		Application.LoadLevel(Scenes.FIRST);
		Host.Step();
	}

	public static void Stop()
	{
		Host.Exit();
		if (server != null) server.Stop();
	}

	static string FindData()
	{
		// Walks up from the working directory, then from the app's base directory; the first
		// Assets/Data found wins.
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }) {
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent) {
				string p = Path.Combine(d.FullName, "Assets", "Data");
				if (Directory.Exists(p)) return p;
			}
		}
		throw new DirectoryNotFoundException("Assets/Data");
	}

	// One command; the answer to print ("" for none, null to quit).
	public static string Do(string line)
	{
		// RemoveEmptyEntries collapses repeated spaces: "hold  okBtn 1.5" gives [hold, okBtn,
		// 1.5].
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return "";
		switch (w[0]) {
		case "frames": Host.Frames(int.Parse(w[1])); return "";
		case "wait": Host.Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); return "";
		case "sleep": System.Threading.Thread.Sleep((int)(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) * 1000)); return "";
		case "tap": return Tap(Find(w[1]));
		case "hold": return Hold(Find(w[1]), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture));
		case "drag": return Drag(Find(w[1]), Find(w[2]));
		case "key": Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Host.Frames(2); return "";
		// Words after the method are rejoined with single spaces as one argument; with none, a
		// method with no parameters is sought.
		case "send": return Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
		case "pause": Host.Pause(true); Host.Step(); return "";
		case "resume": Host.Pause(false); Host.Step(); return "";
		case "show": return Show();
		case "prefs": return string.Join("\n", Host.Prefs().OrderBy(p => p.Key).Select(p => p.Key + " = " + p.Value));
		case "quit": return null;
		}
		return "unknown command: " + w[0];
	}

	// NAME, or PARENT/NAME for the NAME under an object named PARENT (rows whose buttons share names).
	static GameObject Find(string name)
	{
		string[] path = name.Split('/');
		// The last path part names the object; earlier parts need only be ancestors in order, not
		// direct parents, and the first match in SceneObjects order wins.
		GameObject g = Host.SceneObjects().FirstOrDefault(o => o.name == path[path.Length - 1] && Under(o.transform.parent, path, path.Length - 2));
		if (g == null) throw new ArgumentException("no active object named " + name);
		return g;
	}

	static bool Under(Transform t, string[] path, int i)
	{
		// Each ancestor that matches path[i] uses it up; a plain NAME starts with i = -1 and
		// passes at once.
		for (; i >= 0 && t != null; t = t.parent) if (t.name == path[i]) i--;
		return i < 0;
	}

	static Vector2 ScreenPoint(GameObject g)
	{
		return Host.WorldToScreen(g.collider != null ? g.collider.bounds.center : g.transform.position);
	}

	// A button does what its methodToInvoke says; any other object gets a touch (and a click) on its collider.
	static string Tap(GameObject g)
	{
		UIButton b = g.GetComponent<UIButton>();
		if (b != null && !string.IsNullOrEmpty(b.methodToInvoke)) {
			b.Tap();
			Host.Step();
			return "";
		}
		// Otherwise a zero-second hold: touch began, no frames stepped, touch ended, then two
		// frames.
		return Hold(g, 0);
	}

	// A long press: the touch stays on the object for SECONDS of real time (the game reads the clock), frames running.
	static string Hold(GameObject g, float seconds)
	{
		Vector2 p = ScreenPoint(g);
		Host.Touch(p, TouchPhase.Began);
		for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; System.Threading.Thread.Sleep((int)(Host.frameTime * 1000))) Host.Step();
		Host.Touch(p, TouchPhase.Ended);
		Host.Frames(2);
		return "";
	}

	static string Drag(GameObject from, GameObject to)
	{
		Vector2 a = ScreenPoint(from), b = ScreenPoint(to);
		Host.Touch(a, TouchPhase.Began);
		// Five even Moved steps: from (0, 0) to (100, 50) they fall at (20, 10), (40, 20) and so
		// on up to (100, 50).
		for (int i = 1; i <= 5; i++) Host.Touch(new Vector2(a.x + (b.x - a.x) * i / 5f, a.y + (b.y - a.y) * i / 5f), TouchPhase.Moved);
		Host.Touch(b, TouchPhase.Ended);
		Host.Frames(7);
		return "";
	}

	// What a button wired in the inspector does: calls the named method of the object's scripts.
	static string Send(GameObject g, string method, string arg)
	{
		foreach (MonoBehaviour c in g.GetComponents<MonoBehaviour>()) {
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) continue;
			Type t = arg == null ? null : m.GetParameters()[0].ParameterType;
			// Collection parameters take the argument as JSON; others convert with ChangeType, so
			// "3" becomes 3 for an int.
			object[] a = arg == null ? new object[0] : new[] { typeof(System.Collections.ICollection).IsAssignableFrom(t) ? MiniJSON.jsonDecode(arg) : Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture) };
			object r = m.Invoke(c, a);
			// An IEnumerator result is started as a coroutine on the same script, since invoking
			// an iterator method alone runs none of its body.
			if (r is System.Collections.IEnumerator) c.StartCoroutine((System.Collections.IEnumerator)r);
			Host.Step();
			return "";
		}
		return "no method " + method + " on " + g.name;
	}

	// The scene's name and its active objects, with their texts.
	static string Show()
	{
		StringBuilder s = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (GameObject g in Host.SceneObjects()) {
			SpriteText t = g.GetComponent<SpriteText>();
			s.Append(g.name);
			// Newlines become spaces so that each object stays on one line.
			if (t != null && !t.hidden && !string.IsNullOrEmpty(t.Text)) s.Append(": ").Append(t.Text.Replace("\n", " "));
			s.Append('\n');
		}
		return s.ToString().TrimEnd();
	}
}
