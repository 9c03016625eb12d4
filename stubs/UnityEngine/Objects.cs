// Stand-in for UnityEngine (the Unity engine): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		[NonSerialized] internal int id = ++nextId;
		[NonSerialized] internal bool dead;
		[NonSerialized] string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return id; }
		internal Object Clone() { Object c = (Object)MemberwiseClone(); c.id = ++nextId; c.dead = false; return c; }

		public override bool Equals(object o) { return o == null ? dead : ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public static implicit operator bool(Object o) { return o != null; }
		public static bool operator ==(Object a, Object b)
		{
			if ((object)b == null) return (object)a == null || a.dead;
			if ((object)a == null) return b.dead;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object o) { Engine.Destroy(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (g != null) g.transform.Root().go.keep = true;
		}
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, true, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool activeSelf = true, asset, keep;
		string tagName = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Created(this);
			tr = new Transform();
			Attach(tr);
		}

		public string tag { get { return tagName; } set { tagName = value; } }
		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public bool active { get { return activeSelf; } set { SetActive(value, false); } }
		public void SetActiveRecursively(bool state) { SetActive(state, true); }
		internal bool inHierarchy { get { return activeSelf && !dead && (tr.par == null || tr.par.go.inHierarchy); } }

		void SetActive(bool state, bool recursive)
		{
			List<GameObject> all = new List<GameObject>();
			tr.Collect(all);
			List<bool> was = all.ConvertAll(g => g.inHierarchy);
			activeSelf = state;
			if (recursive) foreach (GameObject g in all) g.activeSelf = state;
			for (int i = 0; i < all.Count; i++)
				if (all[i].inHierarchy != was[i]) Engine.ActiveChanged(all[i], !was[i]);
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			Engine.Added(c);
			return c;
		}

		public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type, true)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return comps.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return comps.Find(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			int slash = name.IndexOf('/');
			if (slash < 0) return Engine.scene.Find(g => g.name == name && g.inHierarchy);
			GameObject root = Engine.scene.Find(g => g.name == name.Substring(0, slash) && g.tr.par == null && g.inHierarchy);
			Transform t = root == null ? null : root.tr.Find(name.Substring(slash + 1));
			return t != null && t.go.inHierarchy ? t.go : null;
		}
		public static GameObject FindWithTag(string tag) { return Engine.scene.Find(g => g.tagName == tag && g.inHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.FindAll(g => g.tagName == tag && g.inHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.tr; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public override string name { get { return go == null ? "" : go.name; } set { go.name = value; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		internal virtual void CopyFrom(Component src, Dictionary<Object, Object> map) { }
	}

	public class Behaviour : Component
	{
		[NonSerialized] bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; Engine.EnabledChanged(this); }
		}
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { on = ((Behaviour)src).on; }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.mb == this && i.name == methodName); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.mb == this && i.name == methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Vector3 lp, ls = Vector3.one;
		[NonSerialized] internal Quaternion lr = Quaternion.identity;
		[NonSerialized] internal Transform par;
		[NonSerialized] internal List<Transform> kids = new List<Transform>();

		public Transform parent
		{
			get { return par; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				ls = Vector3.Div(s, par == null ? Vector3.one : par.lossyScale);
			}
		}
		internal void SetParentRaw(Transform p)
		{
			if (par != null) par.kids.Remove(this);
			par = p;
			if (p != null) p.kids.Add(this);
		}
		internal Transform Root() { return par == null ? this : par.Root(); }
		internal void Collect(List<GameObject> all) { all.Add(go); foreach (Transform k in kids) k.Collect(all); }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		internal Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
		public Quaternion rotation
		{
			get { return par == null ? lr : Quaternion.Mul(par.rotation, lr); }
			set { lr = par == null ? value : Quaternion.Mul(par.rotation.Inverse(), value); }
		}
		public Vector3 position
		{
			get { return par == null ? lp : par.position + par.rotation.Rotate(Vector3.Scale(par.lossyScale, lp)); }
			set { lp = par == null ? value : Vector3.Div(par.rotation.Inverse().Rotate(Vector3.Sub(value, par.position)), par.lossyScale); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4 { position = position, rotation = rotation, scale = lossyScale }; } }
		public void Rotate(Vector3 axis, float angle) { lr = Quaternion.Mul(lr, Quaternion.AngleAxis(angle, axis)); }

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.kids.Find(k => k.go.name == part);
				if (t == null) return null;
			}
			return t;
		}
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			Transform s = (Transform)src;
			lp = s.lp; lr = s.lr; ls = s.ls;
		}
	}

	public class ScriptableObject : Object { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
