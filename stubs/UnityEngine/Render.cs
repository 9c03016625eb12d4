// Stand-in for UnityEngine (the Unity engine): renderers, materials, textures and gizmos; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[NonSerialized] bool on = true;
		[NonSerialized] Material mat = new Material();
		public bool enabled { get { return on; } set { on = value; } }
		public Material material { get { return mat; } set { mat = value; } }
		/// <summary>
		/// Bounds are centred on the position and sized by the world scale, as if the object were a
		/// unit cube; Unity uses the world-space box around the drawn mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			Renderer r = (Renderer)src;
			on = r.on;
			mat = r.mat == null ? null : (Material)r.mat.Clone();
			if (mat != null) mat.props = new Dictionary<string, object>(r.mat.props);
		}
	}

	public sealed class LineRenderer : Renderer
	{
		internal Vector3[] points = new Vector3[0];
		internal Color start, end;
		internal float startWidth, endWidth;
		public void SetColors(Color start, Color end) { this.start = start; this.end = end; }
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Material : Object
	{
		internal Dictionary<string, object> props = new Dictionary<string, object>();
		public Texture mainTexture { get; set; }
		public Color color { get { object c; return props.TryGetValue("_Color", out c) ? (Color)c : new Color(1, 1, 1, 1); } set { props["_Color"] = value; } }
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
	}

	public class Texture : Object
	{
		internal int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public sealed class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { Resize(width, height); }
		internal void Resize(int width, int height) { w = width; h = height; pixels = new Color[width * height]; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = pixels[(y + j) * w + x + i];
			return block;
		}
		/// <summary>
		/// Only mip level 0 is written, and other levels are ignored; Unity writes the level it is
		/// given.
		/// </summary>
		public void SetPixels(Color[] colors, int miplevel) { if (miplevel == 0) Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		/// <summary>
		/// This does nothing; in Unity it uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public sealed class RenderTexture : Texture { }

	public sealed class TextAsset : Object
	{
		byte[] data;
		string content;
		public TextAsset(string text) { content = text; data = System.Text.Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { data = bytes; content = WWW.Decode(bytes); }
		public string text { get { return content; } }
		public byte[] bytes { get { return data; } }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
