/*
 * Starts from an empty preferences file and checks that after one second the English main menu
 * labels print and no stage label does.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void StartedWithNoProgressShowsTheEnglishMainMenu()
	{
		Play.Start();
		string shown = Play.Do("wait 1");
		foreach (var label in new[] { "StageSelectLabel: Stage select", "HowtoPlayLabel: Howto play", "LeaderboardLabel: Leaderboard" })
			Assert.Contains(label + "\n", shown);
		for (int stage = 1; stage <= 6; stage++) Assert.Contains("Stage" + stage + "Label: Stage " + stage + "\n", shown);
		Assert.DoesNotContain("StageLabel:", shown);
	}
}
