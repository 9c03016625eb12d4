using System;
using System.Diagnostics;
using System.IO;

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

	public static string Run(string save, string commands, string options = "")
	{
		ProcessStartInfo p = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Play.dll") + "\" --data \"" + save + "\" " + options);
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
