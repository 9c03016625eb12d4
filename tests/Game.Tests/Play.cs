using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

// Runs the start (play/) as the player would: a new process, commands on standard input; returns what it printed.
public static class Play
{
	public static string NewSave()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// A save whose first start (guest id, tutorial) is behind it: the next start goes to the main menu.
	public static string Returning()
	{
		string save = NewSave();
		Run(save, "wait 5");
		return save;
	}

	// What each `show` printed, from its scene's name on.
	public static string[] Shows(string output)
	{
		return output.Split("\nscene ").Skip(1).ToArray();
	}

	// The save as the game keeps it.
	public static string Saved(string save)
	{
		return File.ReadAllText(Path.Combine(save, "saveGame.dat"));
	}

	// A test's fixture: top-level values of the save, name after name, set before a start.
	public static void SetSaved(string save, params object[] pairs)
	{
		JsonObject data = JsonNode.Parse(Saved(save)).AsObject();
		for (int i = 0; i + 1 < pairs.Length; i += 2) data[(string)pairs[i]] = JsonSerializer.SerializeToNode(pairs[i + 1]);
		File.WriteAllText(Path.Combine(save, "saveGame.dat"), data.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
	}

	// A test's fixture: the game data as the save has cached it, edited before a start.
	public static void EditGameData(string save, Func<string, string> edit)
	{
		string data = Path.Combine(save, "1_x_gameData.xml");
		File.WriteAllText(data, edit(File.ReadAllText(data)));
	}

	// A returning player whose first four heroes are hired at this level and experience, the team the given ones.
	public static string Heroes(int level, int exp, params string[] team)
	{
		string save = Returning();
		foreach (string type in new[] { "MARINE", "HEALER", "TANK", "WIZARD" })
			SetSaved(save, type, "{\"level\":" + level + ",\"exp\":" + exp + ",\"isHired\":true,\"isSelect\":" + (team.Contains(type) ? "true" : "false")
				+ ",\"skList\":[],\"passiveList\":[],\"equips\":\"\",\"hasTeacher\":false}");
		return save;
	}

	// culture: the device's language, as the environment names it (de_DE.UTF-8).
	public static string Run(string save, string commands, string options = "", string culture = null)
	{
		ProcessStartInfo p = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Play.dll") + "\" --data \"" + save + "\" " + options);
		if (culture != null) p.Environment["LC_ALL"] = culture;
		p.RedirectStandardInput = p.RedirectStandardOutput = true;
		p.UseShellExecute = false;
		p.WorkingDirectory = save;
		using (Process proc = Process.Start(p)) {
			var output = proc.StandardOutput.ReadToEndAsync();
			proc.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
			proc.StandardInput.Close();
			if (!proc.WaitForExit(120000)) proc.Kill();
			return output.Result;
		}
	}
}
