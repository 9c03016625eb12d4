// The start: does Unity's part (settings, the game server stand-in, scenes, frames, input) and no more.
// dotnet run --project play [-- --server URL] [--data DIR] [--offline]; commands on standard input, one a line.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Start.Boot(args);
		string line;
		while (!UnityEngine.Host.quit && (line = Console.ReadLine()) != null) {
			string answer;
			try {
				answer = Start.Do(line.Trim());
			} catch (Exception e) {
				answer = (e.InnerException ?? e).Message;
			}
			if (answer == null) break;
			if (answer.Length > 0) Console.WriteLine(answer);
		}
		Start.Stop();
		return 0;
	}
}
