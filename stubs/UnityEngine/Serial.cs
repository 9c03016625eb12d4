// Stand-in for UnityEngine (the Unity engine): the inspector's serialized fields (copies and blank placeholders).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serial
	{
		const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// The fields Unity keeps for an object: public or [SerializeField], not [NonSerialized], of a serializable type.
		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t.Namespace != "UnityEngine" && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Kept(f.FieldType)) yield return f;
		}

		static bool Kept(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Kept(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Kept(t.GetGenericArguments()[0]);
			if (t.Namespace == "UnityEngine") return t.IsValueType;
			string ns = t.Namespace ?? "";
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !ns.StartsWith("System") && !ns.StartsWith("Boo") && !ns.StartsWith("UnityScript");
		}

		internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			dst.CopyFrom(src, map);
			CopyInto(src, dst, map, 0);
		}

		static void CopyInto(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Value(f.GetValue(src), map, depth));
		}

		static object Value(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a plain serializable class stays null in the copy, while Unity's
			// Instantiate gives such a field a new instance.
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Array)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map, depth), i);
				return n;
			}
			if (v is IList && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(Value(x, map, depth));
				return n;
			}
			if (t.Namespace == "UnityEngine" || depth > 7) return v;
			object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyInto(v, c, map, depth + 1);
			return c;
		}

		// Inspector fields left null get a blank stand-in, as the real scenes have something wired there.
		internal static void FillPlaceholders(Component c)
		{
			// Unity leaves these fields null. Here each one gets a new texture or material, or a
			// child GameObject named after the field that carries the required component.
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				Type t = f.FieldType;
				if (!typeof(Object).IsAssignableFrom(t) || f.IsDefined(typeof(HideInInspector), false) || (Object)f.GetValue(c) != null || Host.emptyFields.Contains(f.DeclaringType.Name + "." + f.Name)) continue;
				Object v = null;
				if (t == typeof(Texture) || t == typeof(Texture2D)) v = new Texture2D(8, 8);
				else if (t == typeof(RenderTexture)) v = new RenderTexture();
				else if (t == typeof(Material)) v = new Material();
				else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
				{
					// A field typed as Collider is given a BoxCollider.
					Type ct = t == typeof(Collider) ? typeof(BoxCollider) : t;
					if (ct.IsAbstract || ct == typeof(Behaviour) || ct == typeof(MonoBehaviour)) continue;
					GameObject g = new GameObject(f.Name);
					g.tr.SetParentRaw(c.transform);
					if (ct == typeof(GameObject)) v = g;
					else if (ct == typeof(Transform) || ct == typeof(Component)) v = g.tr;
					else v = ct == typeof(Renderer) ? g.Attach(new Renderer()) : g.AddComponent(ct);
				}
				if (v != null) f.SetValue(c, v);
			}
		}
	}
}
