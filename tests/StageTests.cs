/*
 * Plays stages through the host commands and checks level layout, controls, scoring, stage clears
 * and lives, mostly through printed labels and PlayerPrefs keys. The dives are strings of hold,
 * release, trigger and wait commands, and ClearStage1 chains six of them behind one crash, with a
 * NextLoad click between dives. The Stage, StageClear and StageHighscore keys count from 0. Level
 * counts the dives done, so labels read one higher. Tests set these keys directly to skip ahead
 * before the next load reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
	// A scored dive on levels 1-3: the spin leaves the root joint at about 209 degrees, one front flip.
	public const string FrontDive = "hold 300 0.2\nrelease\nhold 300 0.8167\nrelease\ntrigger Pool Body\nwait 1.5";
	// A scored dive on levels 4-6: about 194 degrees, one back flip.
	public const string BackDive = "hold 300 0.2\nrelease\nhold 300 0.5\nrelease\ntrigger Pool Body\nwait 1.5";
	/// <summary>
	/// NextLoad loads the scene again, which picks up any preferences set just before; the tests
	/// rely on this.
	/// </summary>
	const string Next = "click Pool NextLoad\nwait 0.1";
	/// <summary>
	/// Hitting the field crashes the player, and 1.2 seconds is enough for the lost life to be
	/// counted.
	/// </summary>
	const string Crash = "collide Player Field\nwait 1.2";

	/// <summary>Stage 1 from the menu after one crash (two lives left), its six levels dived.</summary>
	public static readonly string ClearStage1 = "wait 0.1\nclick Menu GotoStage1\nwait 0.1\n" + Crash + "\nwait 0.1\n"
		+ string.Join("\n" + Next + "\n", FrontDive, FrontDive, FrontDive, BackDive, BackDive, BackDive);

	[Fact]
	public void AStageStartsOnceTheOneBeforeIsClearedAndIsLaidOutByStageAndLevel()
	{
		Play.Start();
		Play.Do("wait 0.1\nclick Menu GotoStage3\nwait 0.1");
		// Stage 3 stays locked while StageClear1 is unset: the click loads nothing, reload stays 0
		// and no stage label is active.
		Assert.Equal(0, PlayerPrefs.GetInt("reload"));
		Assert.False(Play.Object("StageLabel").activeInHierarchy);

		// Setting the key for stage 2 opens stage 3. Life 2 shows as Life1 and Life2 on, with
		// Life3 off.
		PlayerPrefs.SetInt("StageClear1", 1);
		PlayerPrefs.SetInt("Life", 2);
		string shown = Play.Do("click Menu GotoStage3\nwait 0.1");
		Assert.Contains("StageLabel: Stage 3-1\n", shown);
		Assert.Contains("ScoreStageLabel: Stage : 3-1\\nScore : 0\n", shown);
		Assert.Contains("MenuLabel: Menu\n", shown);
		// Only Base3 is active, the base matching stage 3.
		Assert.Equal(new[] { false, false, true, false, false, false }, Enumerable.Range(1, 6).Select(i => Play.Object("Base" + i).activeSelf));
		Assert.Equal(new[] { true, true, false }, Enumerable.Range(1, 3).Select(i => Play.Object("Life" + i).activeSelf));
		var player = Play.Object("Player").transform.position;
		Assert.Equal((-0.26f, 0.5556682f), (player.x, player.y));
		Assert.Equal(-0.06f, Play.Object("Pool").transform.position.x);

		// Level 4 gives the label 3-5 and moves the pool and the target to x 0.03, from -0.06 at
		// the first level.
		PlayerPrefs.SetInt("Level", 4);
		Assert.Contains("StageLabel: Stage 3-5\n", Play.Do(Next));
		Assert.Equal(0.03f, Play.Object("Pool").transform.position.x);
		Assert.Equal(0.03f, Play.Object("Target").transform.position.x);
	}

	[Fact]
	public void TheFlipPromptShowsAtOnceOnLowStagesAndOnceTheCameraHasRisenOnHighOnes()
	{
		Play.Start();
		// Stage 1 is ready within 0.02 seconds with the front flip prompt. At Level 3, labelled
		// 1-4, the back flip prompt replaces it, which matches FrontDive for levels 1-3 and
		// BackDive for 4-6.
		Play.Do("click Menu GotoStage1\nwait 0.02");
		Assert.True(Pool.ready);
		Assert.True(Play.Object("FlipPanel").activeSelf);
		Assert.True(Play.Object("FrontFlip").activeSelf);
		Assert.False(Play.Object("BackFlip").activeSelf);
		PlayerPrefs.SetInt("Level", 3);
		Play.Do("click Pool NextLoad\nwait 0.02");
		Assert.True(Play.Object("BackFlip").activeSelf);
		Assert.False(Play.Object("FrontFlip").activeSelf);

		// These keys open stages 5 and 6. There the panel is still hidden at 3.5 seconds and shown
		// by 4.2, once the camera has risen to the height expected for that stage.
		PlayerPrefs.SetInt("StageClear3", 1);
		PlayerPrefs.SetInt("StageClear4", 1);
		foreach (var (stage, height) in new[] { (5, 1.387301f), (6, 3.05f) })
		{
			Play.Do("click Menu GotoStage" + stage + "\nwait 3.5");
			Assert.False(Play.Object("FlipPanel").activeSelf);
			Play.Do("wait 0.7");
			Assert.True(Play.Object("FlipPanel").activeSelf);
			Assert.Equal(height, Play.Object("MainCamera").transform.position.y, 0.001);
		}
	}

	[Fact]
	public void HoldingCrouchesReleasingJumpsAndHoldingInTheAirSpinsAndCountsFlips()
	{
		Play.Start();
		Play.Do("click Menu GotoStage1\nwait 0.1");
		var player = Play.Object("Player").transform;
		var body = player.GetComponent<Rigidbody>();
		// Presses at y 50 and y 900 change neither the tilt nor the vertical speed.
		Play.Do("hold 50 1\nrelease\nhold 900 1\nrelease");
		Assert.Equal(0, player.localEulerAngles.x, 0.001);
		Assert.Equal(0, body.velocity.y);

		// A 3 second hold at y 300 crouches the player to about 25 degrees with its body asleep;
		// the release wakes it.
		Play.Do("hold 300 3");
		Assert.InRange(player.localEulerAngles.x, 25, 25.2f);
		Assert.True(body.IsSleeping());
		Play.Do("release");
		Assert.False(body.IsSleeping());
		// The launch is 0.12 along the player's up plus 0.0125 along its forward. With the up part
		// taken away, the squared length equals forward squared, so no part of the velocity points
		// sideways.
		var forwardImpulse = body.velocity - player.up * 0.12f;
		float forward = Vector3.Dot(forwardImpulse, player.forward);
		Assert.Equal(0.0125, forward, 0.0001);
		Assert.Equal(forward * forward, Vector3.Dot(forwardImpulse, forwardImpulse), 1e-9);

		var rootJoint = Play.Object("RootJoint").transform;
		Play.Do("hold 300 0.5");
		// Holding in the air spins the root joint, 193.75 degrees after 0.5 seconds, with no full
		// rotation counted yet.
		Assert.Equal(360 - 193.75, rootJoint.localEulerAngles.z, 0.05);
		Assert.Equal(0, Charactor.rotationCount);
		Play.Do("hold 300 0.3167");
		// After 0.8167 seconds in all, the joint has turned 510.42 degrees, past one full turn. It
		// is expected as 360 - 510.42 + 360, about 209.6, with rotationCount now 1.
		Assert.Equal(360 - 510.42 + 360, rootJoint.localEulerAngles.z, 0.05);
		Assert.Equal((1, 0, false), (Charactor.rotationCount, Charactor.rotationState, Charactor.touchRelease));
		Play.Do("release");
		Assert.True(Charactor.touchRelease);
		Assert.Equal(6.865494, Play.Object("Chest").transform.localEulerAngles.z, 0.001);
		// After the release the joint settles near 209.08 degrees, the angle FrontDive depends on
		// to score.
		Assert.Equal(209.08, rootJoint.localEulerAngles.z, 0.05);

		PlayerPrefs.SetInt("Level", 3);
		Play.Do(Next + "\nhold 300 0.2\nrelease\nhold 300 0.5");
		// On level 4 the same half-second spin already gives rotationCount 1 and rotationState 1,
		// where on level 1 it gave a count of 0.
		Assert.Equal((1, 1), (Charactor.rotationCount, Charactor.rotationState));
	}

	[Fact]
	public void ADiveScoresOnlyOnceAfterTheReleaseAndInsideTheAngle()
	{
		Play.Start();
		Play.Do("click Menu GotoStage1\nwait 0.1");
		// A dive whose spin is too short for the angle scores nothing.
		string shown = Play.Do("hold 300 0.2\nrelease\ntrigger Pool Body\nwait 1.5");
		Assert.DoesNotContain("ScoreLabel:", shown);
		// A full spin that is still held, never released, scores nothing either.
		shown = Play.Do("hold 300 0.8167\ntrigger Pool Body\nwait 1.5");
		Assert.DoesNotContain("ScoreLabel:", shown);

		// Once released, the dive scores 99 plus the 50 front flip bonus. Score stores 149 and
		// Level advances to 1.
		shown = Play.Do("release\ntrigger Pool Body\nwait 1.5");
		Assert.Contains("ScoreLabel: SCORE 99\n", shown);
		Assert.Contains("FlipBonusLabel: 1 x frontflip bonus\\n+50\n", shown);
		Assert.Contains("ScoreStageLabel: Stage : 1-1\\nScore : 149\n", shown);
		Assert.Equal((1, 149), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Score")));
		// A second pool trigger on the same level adds nothing.
		Play.Do("trigger Pool Body\nwait 1.5");
		Assert.Equal(149, PlayerPrefs.GetInt("Score"));

		// On level 2 a shorter spin scores 86 with no bonus, so the total is 149 + 86 = 235.
		shown = Play.Do(Next + "\nhold 300 0.2\nrelease\nhold 300 0.4167\nrelease\ntrigger Pool Body\nwait 1.5");
		Assert.Contains("StageLabel: Stage 1-2\n", shown);
		Assert.Contains("ScoreLabel: SCORE 86\n", shown);
		Assert.Contains("FlipBonusLabel: \n", shown);
		Assert.Equal((2, 235), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Score")));
	}

	[Fact]
	public void ClearingAStageCountsTheLifeBonusStoresTheHighscoreAndOpensTheNext()
	{
		Play.Start();
		// After the six dives, StageClear0 and the high score 949 are stored. Stage moves to 1,
		// Level and Score reset to 0, and Life is back at 3.
		Play.Do(ClearStage1);
		Assert.Contains("DoneLabel: Clear Bonus\n", Play.Do("wait 1"));
		Assert.False(Play.Object("NextButton").activeSelf);
		Assert.Equal((1, 949, 1, 0, 0, 3), (PlayerPrefs.GetInt("StageClear0"), PlayerPrefs.GetInt("StageHighscore0"),
			PlayerPrefs.GetInt("Stage"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("Life")));
		// Four more seconds show the clear caption and both buttons; NextButton was hidden while
		// the bonus was counted.
		string shown = Play.Do("wait 4");
		Assert.Contains("DoneLabel: Stage1 Clear!\n", shown);
		Assert.Contains("ScoreStageLabel: Stage : 1-6\\nScore : 949\n", shown);
		Assert.Contains("NextButtonLabel: Next\n", shown);
		Assert.Contains("QuitButtonLabel: Menu\n", shown);

		Assert.Contains("Highscore1: Highscore\\n\\n949\n", Play.Do("click Pool MainMenu\nwait 0.5"));
		// A replay with a lower total, 899 after two crashes, keeps the better high score.
		Assert.Contains("Score : 899\n", Play.Do(ClearStage1.Replace(Crash, Crash + "\n" + Crash) + "\nwait 5"));
		Assert.Contains("Highscore1: Highscore\\n\\n949\n", Play.Do("click Pool MainMenu\nwait 0.5"));
		// Stage 2 now opens from the menu.
		Assert.Contains("StageLabel: Stage 2-1\n", Play.Do("click Menu GotoStage2\nwait 0.1"));

		// These values are saved to the file before the restart, so the program resumes on the
		// last level of stage 6. The 4.5 second wait covers that stage's camera rise before the
		// flip prompt.
		PlayerPrefs.SetInt("Stage", 5);
		PlayerPrefs.SetInt("Level", 5);
		PlayerPrefs.Save();
		Program.Start();
		shown = Play.Do("wait 4.5\n" + BackDive + "\nwait 6");
		Assert.Contains("DoneLabel: Stage6 Clear!\n", shown);
		Assert.DoesNotContain("NextButtonLabel", shown);
		// Clearing the last stage offers no Next button and leaves Stage at 5.
		Assert.Equal((5, 1), (PlayerPrefs.GetInt("Stage"), PlayerPrefs.GetInt("StageClear5")));
	}

	[Fact]
	public void ACrashCostsALifeAndTheLastOneFailsTheStage()
	{
		Play.Start(SystemLanguage.Japanese);
		// Touching the base or the pool causes no crash. Only the field hides the player mesh and
		// puts the ragdoll at the root joint's position.
		string shown = Play.Do("click Menu GotoStage1\nwait 0.1\ncollide Player Base1\ncollide Player Pool");
		Assert.Contains("StageLabel: ステージ 1-1\n", shown);
		Assert.Contains("ScoreStageLabel: ステージ : 1-1\\nスコア : 0\n", shown);
		Assert.True(Play.Object("PlayerMesh").activeSelf);

		Play.Do("collide Player Field");
		Assert.False(Play.Object("PlayerMesh").activeSelf);
		Assert.Equal(Play.Object("RootJoint").transform.position.ToString(), GameObject.FindWithTag("Ragjoint").transform.position.ToString());
		// 1.2 seconds after the crash, one life is gone.
		Play.Do("wait 1.2");
		Assert.Equal(2, PlayerPrefs.GetInt("Life"));
		Assert.Equal(new[] { true, true, false }, Enumerable.Range(1, 3).Select(i => Play.Object("Life" + i).activeSelf));

		string asked = "";
		// Each round sets Score to 50 and loses all remaining lives, after which Life, Level and
		// Score read 0. FailCount reads 2, 1 and 3 after the three rounds, and only the third
		// round asks for showSplash.
		for (int failure = 1; failure <= 3; failure++)
		{
			PlayerPrefs.SetInt("Score", 50);
			asked += Play.Asked(failure == 1 ? Crash + "\n" + Crash : Crash + "\n" + Crash + "\n" + Crash);
			shown = Play.Do("wait 0.1");
			Assert.Equal(failure == 3 ? "Binding: showSplash\n" : "", asked);
			Assert.Equal(new[] { 2, 1, 3 }[failure - 1], PlayerPrefs.GetInt("FailCount"));
			Assert.Contains("ScoreLabel: 失敗\n", shown);
			Assert.Contains("NextButtonLabel: リトライ\n", shown);
			Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("Life"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Score")));
			// Retrying through NextLoad refills the lives, so Life3 is shown again.
			Play.Do(Next);
			Assert.True(Play.Object("Life3").activeSelf);
		}

		Application.systemLanguage = SystemLanguage.English;
		// After the switch to English, the next failure shows English captions, FailCount is again
		// 3, and the retry restarts at 1-1.
		shown = Play.Do(Crash + "\n" + Crash + "\n" + Crash);
		Assert.Contains("ScoreLabel: Fail\n", shown);
		Assert.Contains("NextButtonLabel: Replay\n", shown);
		Assert.Equal(3, PlayerPrefs.GetInt("FailCount"));
		Assert.Contains("StageLabel: Stage 1-1\n", Play.Do(Next));
	}

	[Fact]
	public void TheBackKeyAndBothMenuButtonsLeaveAStageForTheMenu()
	{
		// Each way out, taken after a crash, leads to the menu. For the first 0.2 seconds the
		// stage label still prints, with reload 0 and Life restored to 3. After 0.2 more seconds
		// the menu label prints.
		foreach (var leave in new[] { "key escape", "click Menu MainMenu", "click Pool MainMenu" })
		{
			Play.Start();
			Play.Do("click Menu GotoStage1\nwait 0.1\n" + Crash);
			Assert.Contains("StageLabel: Stage 1-1\n", Play.Do(leave + "\nwait 0.2"));
			Assert.Equal((0, 3), (PlayerPrefs.GetInt("reload"), PlayerPrefs.GetInt("Life")));
			Assert.Contains("StageSelectLabel: Stage select\n", Play.Do("wait 0.2"));
		}
	}
}
