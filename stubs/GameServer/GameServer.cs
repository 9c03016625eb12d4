// Stand-in for the game's server: an HTTP listener on 127.0.0.1 serving the data files, guest ids, raids and friends, kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml;

public class GameServer
{
	// e.g. "http://127.0.0.1:PORT/"; the data files, the config and every .php call are answered under it.
	public readonly string baseUrl;

	private class Raid
	{
		public int id, senderId, hours;
		public string sender, frdList;
		public List<int> partners = new List<int>();
		public DateTime created;
		// path letter -> {holder "name$id$fbid", holder id, completeTime}; absent while free
		public Dictionary<string, string[]> paths = new Dictionary<string, string[]>();
	}

	private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	private readonly string dataDir;
	private readonly HttpListener listener;
	private readonly Thread thread;
	private readonly Dictionary<int, string[]> players = new Dictionary<int, string[]>(); // id -> {name, fbID}
	private readonly Dictionary<int, HashSet<int>> friends = new Dictionary<int, HashSet<int>>();
	private readonly List<int[]> requests = new List<int[]>(); // {msg_id, sender, recipient}
	private readonly Dictionary<string, int> research = new Dictionary<string, int>(); // "uid$tid" -> accept
	private readonly List<Raid> raids = new List<Raid>();
	private int nextId = 1, nextMsg = 1, nextRaid = 1;

	public static GameServer Start(string dataDir)
	{
		for (int i = 0; ; i++) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			HttpListener l = new HttpListener();
			l.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try {
				l.Start();
				return new GameServer(dataDir, l, "http://127.0.0.1:" + port + "/");
			} catch (HttpListenerException) {
				l.Close();
				if (i >= 10) throw;
			}
		}
	}

	private GameServer(string dataDir, HttpListener listener, string baseUrl)
	{
		this.dataDir = Path.GetFullPath(dataDir);
		this.listener = listener;
		this.baseUrl = baseUrl;
		thread = new Thread(run);
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop()
	{
		listener.Close();
		thread.Join(1000);
	}

	private void run()
	{
		while (true) {
			HttpListenerContext c;
			try {
				c = listener.GetContext();
			} catch (Exception) {
				return;
			}
			int status = 200;
			byte[] body;
			try {
				body = handle(c.Request);
			} catch (Exception e) {
				status = e is KeyNotFoundException || e is FileNotFoundException ? 404 : e is ArgumentException || e is FormatException || e is JsonException ? 400 : 500;
				body = Encoding.UTF8.GetBytes(e.Message);
			}
			try {
				c.Response.StatusCode = status;
				c.Response.ContentLength64 = body.Length;
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			} catch (Exception) {
			}
		}
	}

	private byte[] handle(HttpListenerRequest req)
	{
		string path = Uri.UnescapeDataString(req.Url.AbsolutePath).TrimStart('/');
		string name = path.Substring(path.LastIndexOf('/') + 1);
		NameValueCollection q = new NameValueCollection(req.QueryString);
		if (req.HttpMethod == "POST") {
			string form = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
			if (req.ContentType != null && req.ContentType.StartsWith("multipart/form-data")) {
				string boundary = "--" + req.ContentType.Substring(req.ContentType.IndexOf("boundary=") + 9).Trim('"');
				foreach (string part in form.Split(boundary)) {
					int end = part.IndexOf("\r\n\r\n");
					Match m = Regex.Match(part, "name=\"?([^\";\r\n]+)");
					if (end >= 0 && m.Success && m.Index < end) q[m.Groups[1].Value] = part.Substring(end + 4, Math.Max(0, part.Length - end - 6));
				}
			} else {
				q.Add(HttpUtility.ParseQueryString(form));
			}
		}
		string reply;
		if (name == "dataDev2.php") reply = dataDev(q);
		else if (name == "socialRaidDev.php") reply = raid(q);
		else if (name == "sendInvent.php") reply = sendInvent(q);
		else if (name == "getFriendList.php") reply = getFriendList(q);
		else return file(path, name);
		return Encoding.UTF8.GetBytes(reply);
	}

	// A path under dataDir as it is, else the file name alone, else (the game config) gameConfig.xml.
	private byte[] file(string path, string name)
	{
		bool config = name.StartsWith("gameConfig") && name.EndsWith(".xml");
		foreach (string p in new string[] { path, name, config ? "gameConfig.xml" : name }) {
			string full = Path.GetFullPath(Path.Combine(dataDir, p));
			if (p.Length == 0 || !full.StartsWith(dataDir + Path.DirectorySeparatorChar) || !File.Exists(full)) continue;
			if (!config) return File.ReadAllBytes(full);
			XmlDocument doc = new XmlDocument();
			doc.Load(full);
			XmlElement url = doc.DocumentElement["url"];
			if (url == null) url = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("url"));
			url.SetAttribute("value", baseUrl);
			return Encoding.UTF8.GetBytes(doc.OuterXml);
		}
		throw new FileNotFoundException("no such file: " + path);
	}

	private string dataDev(NameValueCollection q)
	{
		JsonElement data = JsonDocument.Parse(q["data"] ?? "{}").RootElement;
		if (q["action"] == "register") {
			int id = nextId++;
			JsonElement nick;
			players[id] = new string[] { data.TryGetProperty("nickname", out nick) ? nick.ToString() : "", null };
			return json(new Dictionary<string, object> { { "id", id } });
		}
		if (q["action"] == "acceptResearch") {
			JsonElement tid;
			if (!data.TryGetProperty("tid", out tid)) return "no request";
			research[num(data.GetProperty("uid")) + "$" + num(tid)] = num(data.GetProperty("accept"));
			return "success";
		}
		throw new ArgumentException("unknown action: " + q["action"]);
	}

	private static int num(JsonElement e)
	{
		return e.ValueKind == JsonValueKind.String ? int.Parse(e.GetString()) : e.GetInt32();
	}

	private static string json(object o)
	{
		return JsonSerializer.Serialize(o, jsonOptions);
	}

	// A player named by "name$id$fbid" (which also tells the server their name), by id, or by name.
	private int idOf(string v)
	{
		if (string.IsNullOrEmpty(v)) throw new ArgumentException("player missing");
		string[] t = v.Split('$');
		int id;
		if (t.Length >= 2 && int.TryParse(t[1], out id)) {
			if (id >= nextId) nextId = id + 1;
			string[] p;
			if (!players.TryGetValue(id, out p)) players[id] = p = new string[2];
			if (t[0].Length > 0) p[0] = t[0];
			if (t.Length > 2 && t[2].Length > 0) p[1] = t[2];
			return id;
		}
		if (int.TryParse(v, out id)) return id;
		foreach (KeyValuePair<int, string[]> p in players)
			if (p.Value[0] == v) return p.Key;
		throw new KeyNotFoundException("no such player: " + v);
	}

	private HashSet<int> friendsOf(int id)
	{
		HashSet<int> s;
		if (!friends.TryGetValue(id, out s)) friends[id] = s = new HashSet<int>();
		return s;
	}

	private Dictionary<string, object> user(int id)
	{
		string[] p;
		players.TryGetValue(id, out p);
		return new Dictionary<string, object> { { "name", p != null && p[0] != null ? p[0] : "" }, { "userID", id.ToString() }, { "fbID", p != null ? p[1] : null } };
	}

	// ?game_id=ID lists friends and pending requests; &delete_id=ID unfriends; ?msg_id=RAID&type=4 accepts a raid.
	private string getFriendList(NameValueCollection q)
	{
		if (q["type"] == "4") {
			findRaid(q["msg_id"]);
			return "success";
		}
		int me = idOf(q["game_id"]);
		if (q["delete_id"] != null) {
			int other = idOf(q["delete_id"]);
			friendsOf(other).Remove(me);
			return friendsOf(me).Remove(other) ? "success" : "not a friend";
		}
		List<object> list = new List<object>();
		foreach (int f in friendsOf(me)) {
			Dictionary<string, object> u = user(f);
			int a;
			u["researching"] = research.TryGetValue(f + "$" + me, out a) && a == 1;
			list.Add(u);
		}
		foreach (int[] r in requests) {
			if (r[1] != me && r[2] != me) continue;
			Dictionary<string, object> u = user(r[1] == me ? r[2] : r[1]);
			u["msg_id"] = r[0].ToString();
			u["sender"] = r[1].ToString();
			u["recipient"] = r[2].ToString();
			list.Add(u);
		}
		return json(list);
	}

	// ?sender=ME&recipient=ID_OR_NAME asks; with &accept=1|0 (and msg_id) the recipient answers.
	private string sendInvent(NameValueCollection q)
	{
		if (q["accept"] != null) {
			int[] found = null;
			foreach (int[] r in requests)
				if (r[0].ToString() == q["msg_id"] || string.IsNullOrEmpty(q["msg_id"]) && r[1] == idOf(q["sender"]) && r[2] == idOf(q["recipient"])) found = r;
			if (found == null) throw new KeyNotFoundException("no such request");
			requests.Remove(found);
			if (q["accept"] == "1") {
				friendsOf(found[1]).Add(found[2]);
				friendsOf(found[2]).Add(found[1]);
			}
			return "success";
		}
		int s = idOf(q["sender"]), t = idOf(q["recipient"]);
		if (s == t || friendsOf(s).Contains(t)) throw new ArgumentException("already friends");
		foreach (int[] r in requests)
			if (r[1] == s && r[2] == t || r[1] == t && r[2] == s) return "success";
		requests.Add(new int[] { nextMsg++, s, t });
		return "success";
	}

	private static bool open(Raid r)
	{
		return r.hours <= 0 || DateTime.Now < r.created.AddHours(r.hours);
	}

	private Raid findRaid(string id)
	{
		foreach (Raid r in raids)
			if (r.id.ToString() == id && open(r)) return r;
		throw new KeyNotFoundException("no such raid: " + id);
	}

	private string raid(NameValueCollection q)
	{
		if (q["frdList"] != null) {
			int s = idOf(q["sender"]);
			foreach (Raid r in raids)
				if (r.senderId == s && open(r)) return "-1";
			Raid n = new Raid { id = nextRaid++, senderId = s, sender = q["sender"], frdList = q["frdList"], created = DateTime.Now };
			int.TryParse(q["pathType"], out n.hours);
			foreach (string f in n.frdList.Split('|'))
				n.partners.Add(idOf(f));
			raids.Add(n);
			return n.id.ToString();
		}
		int me = idOf(q["gameInfo"]);
		if (q["type"] == "1") {
			List<object> list = new List<object>();
			foreach (Raid r in raids) {
				if (!open(r) || r.senderId != me && !r.partners.Contains(me)) continue;
				Dictionary<string, object> o = new Dictionary<string, object> { { "id", r.id.ToString() }, { "sender", r.sender } };
				foreach (string p in new string[] { "A", "B", "C", "D" }) {
					string[] h;
					o["path" + p] = r.paths.TryGetValue(p, out h) ? new Dictionary<string, object> { { "name", h[0].Split('$')[0] }, { "completeTime", h[2] } } : -1;
				}
				o["frdList"] = r.frdList;
				o["pathType"] = r.hours;
				o["createTime"] = new DateTimeOffset(r.created).ToUnixTimeSeconds();
				list.Add(o);
			}
			return json(list);
		}
		Raid raid = findRaid(q["social_id"]);
		string path = q["path"];
		if (path == null || path.Length != 1 || "ABCD".IndexOf(path) < 0) throw new ArgumentException("bad path: " + path);
		string[] holder;
		raid.paths.TryGetValue(path, out holder);
		if (q["start"] == "1") {
			if (holder != null) return holder[0];
			raid.paths[path] = new string[] { q["gameInfo"], me.ToString(), "progress" };
			return "";
		}
		if (q["success"] == null) throw new ArgumentException("unknown raid call");
		// A lost battle keeps the path in progress, so its holder may try again.
		if (q["success"] == "1" && holder != null && holder[1] == me.ToString() && holder[2] == "progress")
			holder[2] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		return "";
	}
}
