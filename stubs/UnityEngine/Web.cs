// Stand-in for UnityEngine (the Unity engine): WWW and WWWForm; file:// and loopback http only, done at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public sealed class WWW
	{
		static HttpClient client;
		byte[] body = new byte[0];
		string err;
		Texture2D tex;

		public string url { get; private set; }
		public string error { get { return err; } }
		/// <summary>
		/// This is always true because the constructor fetches synchronously; Unity's WWW downloads
		/// in the background and keeps isDone false until the download ends.
		/// </summary>
		public bool isDone { get { return true; } }
		public byte[] bytes { get { return body; } }
		public string text { get { return Decode(body); } }
		public string data { get { return text; } }
		public Texture2D texture { get { if (tex == null) { tex = new Texture2D(8, 8); LoadImageIntoTexture(tex); } return tex; } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try { Fetch(form); }
			catch (Exception e) { err = e.Message; body = new byte[0]; }
		}

		void Fetch(WWWForm form)
		{
			if (url.StartsWith("file://")) { body = File.ReadAllBytes(url.Substring(7)); return; }
			Uri uri = new Uri(url);
			// Unity would fetch any address. Here any address that is not plain http on loopback
			// fails as an unresolved host, and so does every address in offline mode.
			if (uri.Scheme != "http" || Host.offline || !(uri.Host == "127.0.0.1" || uri.Host == "localhost"))
				throw new Exception("Could not resolve host: " + uri.Host);
			if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
			HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
			using (HttpResponseMessage res = client.Send(req))
			{
				body = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
		}

		internal static string Decode(byte[] b)
		{
			string s = Encoding.UTF8.GetString(b);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}

		// The size comes from a PNG or JPEG header; other bytes give Unity's small blank texture.
		public void LoadImageIntoTexture(Texture2D texture)
		{
			int w = 8, h = 8;
			byte[] b = body;
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
				h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
			}
			else if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
			{
				for (int i = 2; i + 9 < b.Length; )
				{
					if (b[i] != 0xFF) break;
					int m = b[i + 1];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) { h = b[i + 5] << 8 | b[i + 6]; w = b[i + 7] << 8 | b[i + 8]; break; }
					i += 2 + (b[i + 2] << 8 | b[i + 3]);
				}
			}
			// Only the width and height come from the header and the pixels stay blank; Unity
			// decodes the image into them.
			texture.Resize(w, h);
		}

		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
