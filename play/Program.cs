// The start: does Unity's part (builds scenes, runs frames, feeds input) and no more.
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
