// Stand-in for UnityEngine (the Unity engine): the frame loop, lifecycle messages, coroutines, timers and levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class AsyncOperation { }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// The folder is Host.persistentDataPath, by default under the working directory, and it is
		/// created on each read; Unity gives a fixed folder per platform.
		/// </summary>
		public static string persistentDataPath { get { string p = Path.GetFullPath(Host.persistentDataPath); Directory.CreateDirectory(p); return p; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
		/// <summary>
		/// No browser is opened: the link is only recorded in Host.openedUrls and logged.
		/// </summary>
		public static void OpenURL(string url) { Host.openedUrls.Add(url); Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Only a flag is set and frames keep running, unlike a Unity player, which quits.
		/// </summary>
		public static void Quit() { Host.quit = true; }
	}

	internal static class Engine
	{
		internal sealed class Inv { public MonoBehaviour mb; public string name; public float due, rate; }
		internal sealed class Build { public bool prefab; public int depth; public List<Component> comps = new List<Component>(); public List<GameObject> objs = new List<GameObject>(); public Dictionary<Component, int> depths = new Dictionary<Component, int>(); }

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Inv> invokes = new List<Inv>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> doomed = new List<Object>();
		internal static string pendingLevel;
		internal static Build build;
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		internal static void Log(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string[] lines = ("Exception: " + e).Split('\n');
			Console.Out.WriteLine(string.Join("\n", Array.FindAll(lines, l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_"))));
		}

		static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type b = t; b != null && b.Namespace != "UnityEngine" && b != typeof(object); b = b.BaseType)
				foreach (MethodInfo m in b.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			return methods[key] = list.ToArray();
		}

		// Calls a method by name (no argument, or the one given); an IEnumerator result is run as a coroutine.
		internal static bool Call(Component c, string name, bool hasArg, object arg, bool coroutine)
		{
			foreach (MethodInfo m in Methods(c.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && !(hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))) continue;
				try
				{
					object r = m.Invoke(c, ps.Length == 1 ? new object[] { arg } : null);
					if (coroutine && r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
				}
				catch (Exception e) { Log(e); }
				return true;
			}
			return false;
		}

		internal static bool Receives(GameObject g, string name)
		{
			return g.comps.Exists(c => c is MonoBehaviour && Methods(c.GetType(), name).Length > 0);
		}

		internal static void Send(GameObject g, string name, object arg, bool require)
		{
			bool any = false;
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour && !c.dead) any |= Call(c, name, true, arg, true);
			if (!any && require) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Created(GameObject g)
		{
			if (build != null) { build.objs.Add(g); g.asset = build.prefab; }
			if (!g.asset) scene.Add(g);
		}

		internal static void Added(Component c)
		{
			if (build != null) { build.comps.Add(c); build.depths[c] = build.depth; return; }
			if (!c.go.asset && c.go.inHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken || mb.dead) return;
			mb.awoken = true;
			Call(mb, "Awake", false, null, false);
			if (mb.enabled && !mb.dead && mb.go.inHierarchy) Call(mb, "OnEnable", false, null, false);
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			foreach (Component c in g.comps.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (!nowActive)
				{
					routines.ForEach(r => { if (r.owner == mb) r.done = true; });
					if (mb.awoken && mb.enabled) Call(mb, "OnDisable", false, null, false);
				}
				else if (!g.asset && (build == null || !build.comps.Contains(mb)))
				{
					if (!mb.awoken) Wake(mb);
					else if (mb.enabled) Call(mb, "OnEnable", false, null, false);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.awoken && mb.go != null && mb.go.inHierarchy) Call(mb, b.enabled ? "OnEnable" : "OnDisable", false, null, false);
		}

		// ---- coroutines and timers ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = mb };
			if (routine == null) return co;
			if (mb.go == null || !mb.go.inHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			routines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			while (true)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Log(ex); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.wait = y;
				co.frame = Time.frameCount;
				if (y is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
			if (Time.frameCount <= co.frame) return false;
			if (co.wait is WaitForSeconds) return Time.time >= co.until;
			if (co.wait is WWW) return ((WWW)co.wait).isDone;
			if (co.wait is AsyncOperation) return pendingLevel == null;
			return true;
		}

		static void Prune()
		{
			foreach (Coroutine r in routines) if (r.owner.dead) r.done = true;
			routines.RemoveAll(r => r.done);
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			invokes.Add(new Inv { mb = mb, name = name, due = Time.time + time, rate = rate });
		}

		// ---- objects ----
		internal static void Destroy(Object o)
		{
			if (o == null) return;
			if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).go : null);
			if (g != null && g.asset) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			if (!doomed.Contains(o)) doomed.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.dead) return;
			GameObject g = o as GameObject;
			if (g == null && !(o is Component)) { o.dead = true; return; }
			List<GameObject> all = new List<GameObject>();
			if (g != null) g.tr.Collect(all);
			List<Component> comps = new List<Component>();
			if (g != null) foreach (GameObject x in all) comps.AddRange(x.comps);
			else comps.Add((Component)o);
			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.awoken) continue;
				if (mb.enabled && mb.go.inHierarchy) Call(mb, "OnDisable", false, null, false);
				Call(mb, "OnDestroy", false, null, false);
			}
			foreach (Component c in comps) { c.dead = true; c.go.comps.Remove(c); }
			if (g != null)
			{
				g.tr.SetParentRaw(null);
				foreach (GameObject x in all) { x.dead = true; scene.Remove(x); }
			}
			invokes.RemoveAll(i => i.mb.dead);
			Prune();
		}

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
			if (src == null) return original.Clone();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> made = new List<Component[]>();
			Build saved = build;
			if (saved == null) build = new Build();
			GameObject copy;
			try { copy = Copy(src, map, made); }
			finally { build = saved; }
			foreach (Component[] p in made) Serial.CopyFields(p[0], p[1], map);
			copy.name = src.name + "(Clone)";
			if (place) { copy.tr.lp = position; copy.tr.lr = rotation; }
			if (saved == null) foreach (Component[] p in made) if (!p[1].dead && p[1].go.inHierarchy) Wake(p[1]);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map, List<Component[]> made)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.activeSelf = src.activeSelf;
			map[src] = g;
			map[src.tr] = g.tr;
			made.Add(new Component[] { src.tr, g.tr });
			foreach (Component c in src.comps)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = n;
				made.Add(new Component[] { c, n });
				g.Attach(n);
			}
			foreach (Transform k in src.tr.kids) Copy(k.go, map, made).tr.SetParentRaw(g.tr);
			return g;
		}

		// ---- building scenes and prefabs ----
		internal static void RunBuild(bool prefab, Action body)
		{
			Build saved = build;
			Build b = build = new Build { prefab = prefab };
			try { body(); }
			catch (Exception e) { Log(e); }
			for (int i = 0; i < b.comps.Count; i++)
			{
				b.depth = b.depths[b.comps[i]] + 1;
				if (b.depth <= 2) Serial.FillPlaceholders(b.comps[i]);
			}
			b.depth = 0;
			// Every object built here that has no Renderer is given one, so its renderer is not
			// null, unlike Unity, where only objects set up with a renderer have one.
			foreach (GameObject g in b.objs) if (g.renderer == null) g.Attach(new Renderer());
			build = saved;
			if (prefab) return;
			foreach (Component c in b.comps)
				if (saved != null) { saved.comps.Add(c); saved.depths[c] = 2; }
				else if (!c.go.asset && c.go.inHierarchy) Wake(c);
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			pendingLevel = null;
			Action builder;
			if (!Host.scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in scene.ToArray())
				if (!g.dead && g.tr.par == null && !g.keep) DestroyNow(g);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			RunBuild(false, builder);
		}

		// ---- one frame ----
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in scene.ToArray())
				if (g.inHierarchy) foreach (Component c in g.comps) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Each(List<MonoBehaviour> list, string name)
		{
			foreach (MonoBehaviour mb in list)
				if (mb.started && mb.enabled && !mb.dead && mb.go.inHierarchy) Call(mb, name, false, null, false);
		}

		internal static void Frame()
		{
			// Each frame advances by the fixed Host.frameTime times timeScale, where Unity uses
			// the real time the last frame took.
			Time.deltaTime = Host.frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.frameCount++;
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.awoken && !mb.started && mb.enabled && !mb.dead && mb.go.inHierarchy) { mb.started = true; Call(mb, "Start", false, null, true); }
			Input.MouseDownMessage();
			List<MonoBehaviour> list = Behaviours();
			Each(list, "Update");
			// FixedUpdate and the trigger checks run exactly once per frame, after Update, where
			// Unity runs them on a fixed timestep before Update, zero or more times per frame.
			Each(list, "FixedUpdate");
			Physics.Triggers();
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && !co.owner.dead && Ready(co)) Resume(co);
			Prune();
			foreach (Inv i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.mb.dead || Time.time < i.due) continue;
				if (i.rate < 0) invokes.Remove(i);
				else i.due = Math.Max(i.due + i.rate, Time.time + 1e-4f);
				if (!Call(i.mb, i.name, false, null, false)) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
			}
			Each(Behaviours(), "LateUpdate");
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel != null) LoadPending();
			Input.EndFrame();
		}

		internal static void Reset()
		{
			foreach (GameObject g in scene.ToArray()) { g.dead = true; foreach (Component c in g.comps) c.dead = true; }
			scene.Clear();
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			pendingLevel = null;
			build = null;
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = "";
		}
	}
}
