/*
 * Drives the main menu and shared scene objects through Play's command lines, checking printed
 * labels, which objects are active, positions and stored preferences. Each test starts with
 * Play.Start, which sets a fresh preferences file, the language and the screen size. Preferences
 * set with SetInt before a wait are read by the menu. Language switches made mid-test are checked
 * only after a later command loads the menu or tutorial again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheMainMenuShowsClearedStagesHighscoresAndTheButtonsForItsLanguage()
	{
		Play.Start(SystemLanguage.Japanese);
		// StageClear0 and StageClear5 mark stages 1 and 6 cleared. The keys count from 0, while
		// object and label names count from 1, so Highscore1 shows StageHighscore0 and Highscore6
		// shows 0, since no high score was set for it.
		PlayerPrefs.SetInt("StageClear0", 1);
		PlayerPrefs.SetInt("StageHighscore0", 500);
		PlayerPrefs.SetInt("StageClear5", 1);
		// The preferences are set before any frame runs, and the wait of 1.1 seconds lets the menu
		// print its labels.
		string shown = Play.Do("wait 1.1");
		Assert.Contains("Stage1Label: ステージ 1\n", shown);
		// The label text holds literal backslash-n pairs, so the expected lines double the
		// backslash.
		Assert.Contains("Highscore1: ハイスコア\\n\\n500\n", shown);
		Assert.Contains("Highscore6: ハイスコア\\n\\n0\n", shown);
		// Stage 2 has no clear flag, so no high score line is printed for it.
		Assert.DoesNotContain("Highscore2", shown);
		// With these preferences, Lock1 is the only lock expected to be hidden.
		Assert.Equal(new[] { false, true, true, true, true, true }, Enumerable.Range(1, 6).Select(i => Play.Object("Lock" + i).activeSelf));
		// The Japanese title is shown and the English one hidden; the English check further down
		// expects the reverse.
		Assert.Equal((true, false), (Play.Object("Title").activeSelf, Play.Object("TitleEn").activeSelf));
		Assert.True(Play.Object("RecommendButton").activeSelf);
		foreach (var hidden in new[] { "StageLabel", "ScoreStageLabel", "Lives", "FlipPanel", "MenuButton" })
			Assert.False(Play.Object(hidden).activeSelf, hidden);
		// These are the layout positions expected for a Japanese start at 1280 by 720.
		Assert.Equal(135, Play.Object("MainMenuButtons").transform.localPosition.y);
		Assert.Equal("(-265, 300, 0)", Play.Object("BearBackground").transform.localPosition.ToString());

		// The tutorial round trip loads the menu again, so the new language is read. The output
		// checked is what the final half-second wait on the menu printed.
		Application.systemLanguage = SystemLanguage.English;
		Assert.Contains("Highscore1: Highscore\\n\\n500\n", Play.Do("click Menu Howto\nkey escape\nwait 0.5"));
		Assert.Equal((false, true), (Play.Object("Title").activeSelf, Play.Object("TitleEn").activeSelf));
		Assert.False(Play.Object("RecommendButton").activeSelf);
		// In English the recommend button is hidden and the more-games button is expected at x 0.
		Assert.Equal(0, Play.Object("MoreGamesButton").transform.localPosition.x);
	}

	[Fact]
	public void StageSelectSlidesTheStageButtonsInAndBackOut()
	{
		Play.Start();
		var main = Play.Object("MainMenuButtons").transform;
		var stages = Play.Object("StageButtons").transform;
		// The 0.1 wait lets the menu start before the click. At 0.4 seconds into the slide, the
		// main buttons are strictly between their start at 0 and their end at -1.5.
		Play.Do("wait 0.1\nclick Menu StageSelection\nwait 0.4");
		Assert.InRange(main.localPosition.x, -1.4f, -0.1f);
		Play.Do("wait 0.4");
		// After 0.8 seconds in all, the slide is over: the main buttons are at -1.5 and the stage
		// buttons at 0.
		Assert.Equal((-1.5f, 0f), (main.localPosition.x, stages.localPosition.x));
		Play.Do("click Menu GotoMenu");
		// Right after GotoMenu, the main buttons are expected far to the left, between -600 and
		// -500. The 0.8 second wait then brings them to 0 and the stage buttons to 1.5.
		Assert.InRange(main.localPosition.x, -600, -500);
		Play.Do("wait 0.8");
		Assert.Equal((0f, 1.5f), (main.localPosition.x, stages.localPosition.x));
	}

	[Fact]
	public void TheTutorialPlaysItsTimelineAndReplays()
	{
		Play.Start();
		string shown = Play.Do("click Menu Howto\nwait 0.1");
		// The reload key reads 2 in the tutorial, 1 while on a stage and 0 after leaving a stage,
		// as the tests here assert.
		Assert.Equal(2, PlayerPrefs.GetInt("reload"));
		Assert.Contains("StageLabel: Howto play\n", shown);
		Assert.Contains("HowtoLabel: Touch the screen.\n", shown);
		var label = Play.Object("HowtoLabel");
		// The tutorial caption uses the font on the Howto component's fontMin object, shown at
		// scale 23.
		Assert.Same(Engine.Find("Player").GetComponent<Howto>().fontMin.GetComponent<UIFont>(), label.GetComponent<UILabel>().font);
		Assert.Equal("(23, 23, 1)", label.transform.localScale.ToString());
		Assert.False(Play.Object("HowtoButton").activeSelf);

		var player = Play.Object("Player").transform;
		// Each wait moves the timeline into the next caption's span. Waits of 0.1, 4, 3, 4, 3 and
		// 2 seconds add up to 16.1, when Replay appears; the last line's wait of 16 after a
		// restart relies on this.
		Assert.Contains("HowtoLabel: The distance jumped changes\\ndepending on the length of time\\ntouching the screen.\n", Play.Do("wait 4"));
		// By this caption the player has crouched, tipped between 5 and 10.2 degrees about x.
		Assert.InRange(player.localEulerAngles.x, 5, 10.2f);
		Assert.Contains("HowtoLabel: Release your fingers to jump.\n", Play.Do("wait 3"));
		// The scripted release has launched the body, so its vertical velocity is no longer zero.
		Assert.NotEqual(0, player.GetComponent<Rigidbody>().velocity.y);
		Assert.Contains("HowtoLabel: Touch the screen\\nafter you jump to spin around!\n", Play.Do("wait 4"));
		// The spin has turned the root joint 64.125 degrees the negative way, which is expected as
		// 360 minus 64.125.
		Assert.Equal(360 - 64.125, Play.Object("RootJoint").transform.localEulerAngles.z, 0.01);
		Assert.Contains("HowtoLabel: Release your fingers to land\\non your stomach.\n", Play.Do("wait 3"));
		Assert.Equal(85.66769, Play.Object("LeftFoot").transform.localEulerAngles.z, 0.001);
		shown = Play.Do("wait 2");
		Assert.Contains("HowtoLabel: Landing anywhere but on your stomach\\nwill result in disqualification.\n", shown);
		Assert.Contains("HowtoButtonLabel: Replay\n", shown);

		// Clicking Howto again restarts the timeline at its first caption and hides the button.
		Assert.Contains("HowtoLabel: Touch the screen.\n", Play.Do("click Menu Howto\nwait 0.1"));
		Assert.False(Play.Object("HowtoButton").activeSelf);
		Application.systemLanguage = SystemLanguage.Japanese;
		// After the switch to Japanese, a full 16 second run ends with the Japanese Replay
		// caption.
		Assert.Contains("HowtoButtonLabel: もう一度\n", Play.Do("click Menu Howto\nwait 16"));
	}

	[Fact]
	public void TheServiceButtonsAskThePlugInAndTheBackKeyAsksOnceUntilFocusReturns()
	{
		Play.Start();
		Assert.Equal("Binding: showLeaderBoard\nBinding: showMoreGames\nBinding: showRecommend\n",
			Play.Asked("wait 0.1\nclick Menu ShowLeaderboard\nclick Menu MoreGames\nclick Menu Recommend"));
		// A second back-key press asks for nothing more.
		Assert.Equal("Binding: showBackKeyAd\n", Play.Asked("key escape\nkey escape"));
		// The focus command allows one more back-key request.
		Assert.Equal("Binding: showBackKeyAd\n", Play.Asked("focus\nkey escape"));
	}

	[Fact]
	public void QuittingForgetsTheTutorialButResumesAStage()
	{
		Play.Start();
		// This quits from inside the tutorial; after the restart, the menu is shown rather than
		// the tutorial.
		Play.Do("click Menu Howto\nwait 0.1\nquit");
		Program.Start();
		Assert.Contains("StageSelectLabel: Stage select\n", Play.Do("wait 0.1"));

		// Quitting after one scored dive leaves reload at 1 and the level advanced, so the restart
		// resumes at stage 1-2.
		Play.Do("click Menu GotoStage1\nwait 0.1\n" + StageTests.FrontDive + "\nquit");
		Assert.Equal(1, PlayerPrefs.GetInt("reload"));
		Program.Start();
		Assert.Contains("StageLabel: Stage 1-2\n", Play.Do("wait 0.1"));
	}

	[Fact]
	public void OneBgmLivesThroughReloadsPlaysOnAStageAndFadesOnTheMenu()
	{
		Play.Start();
		Play.Do("click Menu GotoStage1\nwait 0.1\nclick Pool NextLoad\nwait 0.1");
		// Loading another level still leaves exactly one BGM object, and BGM.musicAudio is its
		// source.
		Assert.Single(Engine.Objects, o => o.name == "BGM");
		var music = Play.Object("BGM").GetComponent<AudioSource>();
		Assert.Same(BGM.musicAudio, music);
		// On a stage the music plays looped at volume 0.3.
		Assert.Equal((true, true, 0.3f), (music.isPlaying, music.loop, music.volume));

		Play.Do("click Menu MainMenu\nwait 0.5");
		float fading = music.volume;
		Play.Do("wait 0.1");
		// On the menu the volume falls by 0.06 every 0.1 seconds, 0.6 a second. One more second
		// therefore empties any volume up to 0.3, and it then reads 0.
		Assert.Equal(fading - 0.06, music.volume, 0.001);
		Play.Do("wait 1");
		Assert.Equal(0, music.volume);
	}

	[Fact]
	public void TheIdlePoolSplashesWhateverFallsIn()
	{
		Play.Start();
		// With no dive running, a body entering the pool trigger loses its collider, the water is
		// hidden and a splash is shown. The splash object is gone half a second later.
		Play.Do("wait 0.1\ntrigger Pool Body");
		Assert.False(Play.Object("Body").GetComponent<Collider>().enabled);
		Assert.False(Play.Object("PoolWater").activeSelf);
		Assert.True(Play.Object("Splash").activeSelf);
		Play.Do("wait 0.5");
		Assert.Null(Play.Object("Splash"));
	}

	[Fact]
	public void TheFloorsPainSoundPlaysOnceAScene()
	{
		Play.Start();
		// The pain sound plays only once a scene. After a pause, a second click stays silent; only
		// the floor of a newly loaded scene plays it again.
		var sound = Play.Object("Floor").GetComponent<AudioSource>();
		Play.Do("wait 0.1\nclick Floor PainSound");
		Assert.True(sound.isPlaying);
		sound.Pause();
		Play.Do("click Floor PainSound");
		Assert.False(sound.isPlaying);
		Play.Do("click Menu Howto\nwait 0.1\nclick Floor PainSound");
		Assert.True(Play.Object("Floor").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ThePositionNudgerMovesByItsButtonsInsideItsBox()
	{
		Play.Start();
		var nudged = Play.Object("Nudger").transform;
		// Each press holds a point for the given seconds, and the position carries over between
		// presses. Half a second moves x from 0 to -2.4, 4.8 a second. The next full second stops
		// at -3.2, the box edge. The other limits shown are y 0.8 to 9.1 and z -19.9 to -5.5. The
		// short last press brings the object to (0, 3.92, -13.9).
		var presses = new[]
		{
			("press 800 680 0.5", "(-2.4, 3.92, -13.9)"), ("press 800 680 1", "(-3.2, 3.92, -13.9)"),
			("press 660 680 2", "(3.2, 3.92, -13.9)"), ("press 810 715 2", "(3.2, 0.8, -13.9)"),
			("press 650 715 2", "(3.2, 9.1, -13.9)"), ("press 730 710 3", "(3.2, 9.1, -19.9)"),
			("press 730 610 3", "(3.2, 9.1, -5.5)"), ("press 730 680 0.1", "(0, 3.92, -13.9)"),
		};
		foreach (var (press, position) in presses)
		{
			Play.Do(press);
			Assert.Equal(position, nudged.position.ToString());
		}
	}

	[Fact]
	public void TheScreenScalerShrinksItsObjectsOnNarrowScreensOnly()
	{
		// At 360 by 640 the title is scaled to half; at 1280 by 640 it stays at 1.
		foreach (var (width, scale) in new[] { (360, "(0.5, 0.5, 0.5)"), (1280, "(1, 1, 1)") })
		{
			Play.Start(width: width, height: 640);
			Play.Do("wait 0.1");
			Assert.Equal(scale, Play.Object("Title").transform.localScale.ToString());
		}
	}

	[Fact]
	public void TheSpinnerTurnsItsObjectEveryFrame()
	{
		Play.Start();
		var ring = Play.Object("Ring").transform;
		Play.Do("wait 0.5");
		// 60 degrees in half a second is 30 frames of 1/60 second each, so 2 degrees a frame or
		// 120 a second.
		Assert.Equal(60, ring.localEulerAngles.y, 0.01);
	}

	[Fact]
	public void UIRootScaleKeepsTheRootConstrainedToTheScreensHeight()
	{
		// Both cases fit manualHeight = height × 1280 / width, for example 768 × 1280 / 1024 =
		// 960. The ratio is the screen height over manualHeight, so 768 / 960 = 0.8.
		foreach (var (width, height, manual) in new[] { (1280, 720, 720), (1024, 768, 960) })
		{
			Play.Start(width: width, height: height);
			Play.Do("wait 0.1");
			var root = Play.Object("UIRoot").GetComponent<UIRoot>();
			Assert.Equal((UIRoot.Scaling.Constrained, manual, 1, int.MaxValue), (root.scalingStyle, root.manualHeight, root.minimumHeight, root.maximumHeight));
			Assert.Equal((float)height / manual, Play.Object("UIRoot").GetComponent<UIRootScale>().ratio);
		}
	}
}
