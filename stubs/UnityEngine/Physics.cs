// Stand-in for UnityEngine (the Unity engine): colliders, ray and sphere hits, triggers, and the orthographic camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		[NonSerialized] bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		/// <summary>
		/// Bounds here are an axis-aligned box of the transform's position and lossy scale, with
		/// rotation ignored, so a MeshCollider has no mesh and gets this box, unlike Unity, where
		/// bounds follow the collider's actual shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { on = ((Collider)src).on; }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, transform.lossyScale)); } }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			center = ((BoxCollider)src).center;
			size = ((BoxCollider)src).size;
		}
	}

	public sealed class MeshCollider : Collider { }

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject g in Engine.scene)
				if (g.inHierarchy) foreach (Component c in g.comps) if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, ~(1 << 2)); }

		// The ray goes along +z from its origin: the nearest collider whose bounds hold the ray's x and y.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.go.layer)) == 0) continue;
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max, o = ray.origin;
				if (o.x < lo.x || o.x > hi.x || o.y < lo.y || o.y > hi.y || hi.z < o.z) continue;
				float z = Math.Max(lo.z, o.z), d = z - o.z;
				if (d > distance || d >= best) continue;
				best = d;
				hitInfo.hitCollider = c;
				hitInfo.hitPoint = new Vector3(o.x, o.y, z);
			}
			return hitInfo.hitCollider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().FindAll(c => Gap(c.bounds, position) <= radius * radius).ToArray();
		}

		static float Gap(Bounds b, Vector3 p)
		{
			Vector3 lo = b.min, hi = b.max;
			float dx = Math.Max(0, Math.Max(lo.x - p.x, p.x - hi.x)), dy = Math.Max(0, Math.Max(lo.y - p.y, p.y - hi.y)), dz = Math.Max(0, Math.Max(lo.z - p.z, p.z - hi.z));
			return dx * dx + dy * dy + dz * dz;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 al = a.min, ah = a.max, bl = b.min, bh = b.max;
			return al.x <= bh.x && bl.x <= ah.x && al.y <= bh.y && bl.y <= ah.y && al.z <= bh.z && bl.z <= ah.z;
		}

		// OnTriggerEnter(Collider) when two colliders start to overlap.
		internal static void Triggers()
		{
			// Only OnTriggerEnter is sent, to any object that handles it, for each overlapping
			// pair of bounds, with no isTrigger flag, Rigidbody, OnTriggerStay or OnTriggerExit,
			// unlike Unity, which needs a trigger collider and a Rigidbody.
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all.FindAll(c => Engine.Receives(c.go, "OnTriggerEnter")))
				foreach (Collider b in all)
				{
					if (a.go == b.go || !Overlap(a.bounds, b.bounds)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && a.enabled && b.enabled && !a.dead && !b.dead) Engine.Send(a.go, "OnTriggerEnter", b, false);
				}
			touching = now;
		}

		internal static void Reset() { touching.Clear(); }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = Host.screenHeight / 2f;
		public float far = 1000;

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject g in Engine.scene)
				{
					if (!g.inHierarchy) continue;
					Camera c = (Camera)g.GetComponent(typeof(Camera));
					if (c == null || !c.enabled) continue;
					// When no enabled camera is tagged MainCamera, the first enabled camera found
					// is returned, unlike Unity's Camera.main, which returns null in that case.
					if (g.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float Unit { get { return 2 * orthographicSize / Host.screenHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Host.screenWidth / 2f) * Unit, c.y + (position.y - Host.screenHeight / 2f) * Unit, c.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 w = ScreenToWorldPoint(position);
			return new Ray { origin = new Vector3(w.x, w.y, transform.position.z), direction = new Vector3(0, 0, 1) };
		}

		internal Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / Unit + Host.screenWidth / 2f, (w.y - c.y) / Unit + Host.screenHeight / 2f, w.z - c.z);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			orthographicSize = ((Camera)src).orthographicSize;
			far = ((Camera)src).far;
		}
	}
}
