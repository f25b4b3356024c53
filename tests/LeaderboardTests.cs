/*
 * Clears stage 1 after one crash and checks that the only plug-in request reports the stored stage
 * high score, 949.
 */
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
	[Fact]
	public void AClearedStagesHighscoreIsReportedUnderItsLeaderboard()
	{
		Play.Start();
		string asked = Play.Asked(StageTests.ClearStage1);
		Assert.Equal("Binding: reportScore com.example.PoolDive.HighScore0 " + PlayerPrefs.GetInt("StageHighscore0") + "\n", asked);
		Assert.Equal(949, PlayerPrefs.GetInt("StageHighscore0"));
	}
}
