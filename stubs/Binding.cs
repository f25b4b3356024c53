// Stand-in for the native ad and leaderboard plug-in: no ad or leaderboard service is reached; each call
// prints one line saying what was asked.
using System;

public class Binding
{
	public static void showSplash()
	{
		Asked("showSplash");
	}

	public static void showBackKeyAd()
	{
		Asked("showBackKeyAd");
	}

	public static void showLeaderBoard()
	{
		Asked("showLeaderBoard");
	}

	public static void showMoreGames()
	{
		Asked("showMoreGames");
	}

	public static void showRecommend()
	{
		Asked("showRecommend");
	}

	/// <summary>Reports a score to the leaderboard of that id.</summary>
	public static void reportScore(string leaderboardId, int score)
	{
		Asked("reportScore " + leaderboardId + " " + score);
	}

	static void Asked(string what)
	{
		Console.WriteLine("Binding: " + what);
	}
}
