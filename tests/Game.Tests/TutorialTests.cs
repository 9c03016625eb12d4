using System.IO;
using Xunit;

// Jobs 2 and 3: the battle tutorial and the UI tutorials.
public class TutorialTests
{
	// A new player's lessons: text, move (one circle, then one for each hero), attack A, heal, attack B, skill.
	const string Lessons = "wait 12;tap teachInfoBottom;tap teachInfoBottom;wait 1;drag MARINE(Clone) targetCircelPrb(Clone);wait 5;"
		+ "drag MARINE(Clone) targetCircelPrb(Clone);wait 3;drag HEALER(Clone) targetCircelPrb(Clone);wait 5;show;"
		+ "drag MARINE(Clone) TrooperA(Clone);wait 8;tap teachInfoBottom;tap teachInfoBottom;tap teachInfoBottom;wait 2;"
		+ "drag HEALER(Clone) healIcon0;wait 40;show;tap teachInfoBottom;drag MARINE(Clone) TrooperA(Clone);wait 8;"
		+ "tap HEALER(Clone);wait 1;tap skIcon1;wait 1;show;";

	[Fact]
	public void Job2_TheLessonsRunThroughToTheBattleOnTheFirePlanetsFirstLevel()
	{
		string save = Play.NewSave();
		string output = Play.Run(save, Lessons + "tap teachInfoBottom;wait 15;show;drag MARINE(Clone) TrooperA(Clone);wait 40");
		string[] shows = output.Split("\nscene ");
		Assert.Contains("details: An enemy! Drag from me onto it to attack.", shows[1]);
		Assert.Contains("details: It hits hard!", shows[2]);
		Assert.Contains("details: Area clear. Well done.", shows[3]);
		Assert.Contains("cdTxt: 11", shows[3]);
		Assert.StartsWith("battleScene", shows[4]);
		Assert.Contains("\"step\":17", output);
		// The first level of the fire planet won: level 2 open.
		Assert.Contains("[\\\"1|1|0|1|", File.ReadAllText(Path.Combine(save, "saveGame.dat")));
	}
}
