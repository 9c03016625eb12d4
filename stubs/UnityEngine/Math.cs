// Stand-in for UnityEngine (the Unity engine): vectors, rotations, colours, rectangles and maths.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		internal static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		internal static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }
		internal static Vector3 Mul(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return Sq(Sub(a, b)) < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt(Sq(Sub(a, b))); }
		static float Sq(Vector3 v) { return v.x * v.x + v.y * v.y + v.z * v.z; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		internal static Quaternion AngleAxis(float deg, Vector3 axis)
		{
			float len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			if (len == 0) return identity;
			double h = deg * Math.PI / 360;
			float s = (float)Math.Sin(h) / len;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		internal static Quaternion Euler(Vector3 e)
		{
			return Mul(Mul(AngleAxis(e.y, new Vector3(0, 1, 0)), AngleAxis(e.x, new Vector3(1, 0, 0))), AngleAxis(e.z, new Vector3(0, 0, 1)));
		}
		internal static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		internal Quaternion Inverse() { return new Quaternion(-x, -y, -z, w); }
		internal Vector3 Rotate(Vector3 v)
		{
			Quaternion r = Mul(Mul(this, new Quaternion(v.x, v.y, v.z, 0)), Inverse());
			return new Vector3(r.x, r.y, r.z);
		}
		internal Vector3 eulerAngles
		{
			get
			{
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3(Deg(Math.Asin(Math.Clamp(-m12, -1, 1))), Deg(Math.Atan2(m02, m22)), Deg(Math.Atan2(m10, m11)));
			}
		}
		static float Deg(double r) { double d = r * 180 / Math.PI % 360; if (d < 0) d += 360; return (float)Math.Round(d, 4) % 360 + 0f; }
	}

	public struct Matrix4x4
	{
		internal Vector3 position, scale;
		internal Quaternion rotation;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }
		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public bool Contains(Vector3 p) { return Contains((Vector2)p); }
	}

	public struct Bounds
	{
		internal Vector3 center, size;
		internal Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)); }
		public Vector3 min { get { return Vector3.Sub(center, Vector3.Mul(size, 0.5f)); } }
		public Vector3 max { get { return center + Vector3.Mul(size, 0.5f); } }
	}

	public struct Ray
	{
		internal Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 hitPoint;
		public Vector3 point { get { return hitPoint; } }
		public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
		public Collider collider { get { return hitCollider; } }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	}

	public static class Random
	{
		static System.Random rng;
		internal static void Reseed(int seed) { rng = new System.Random(seed); }
		static System.Random R { get { if (rng == null) Reseed(Host.seed); return rng; } }
		public static float Range(float min, float max) { return min + (float)R.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : R.Next(min, max); }
		public static float value { get { return (float)R.NextDouble(); } }
	}
}
