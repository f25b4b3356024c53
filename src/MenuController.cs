/*
 * Drives the title scene by reading the saved "reload" preference: 0 builds the main and
 * stage-select menus, 1 prepares for stage play, and other values (2 comes from Howto) hide the
 * menus for the tutorial. Every navigation method writes "reload" (and, for stages, "Stage",
 * "Level" and "Score"), saves, and reloads scene 0, so Start here and in Howto picks up the new
 * mode. Update maps the Escape key to an ad or a return to the menu, and OnApplicationQuit clears
 * the tutorial mode so it isn't resumed on the next launch.
 */
using System;

[Serializable]
public class MenuController : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Static, so it keeps its value across scene reloads. It is false on the main menu and true
	/// when a stage is being played.
	/// </summary>
	[System.NonSerialized]
	public static bool startFlag;
	
	public UnityEngine.GameObject[] gameObjects;

	public UILabel playButtonLabel;

	public UnityEngine.GameObject stageButtons;

	public UnityEngine.GameObject[] locks;

	public UnityEngine.GameObject[] highscore;

	public UnityEngine.GameObject menuButton;

	public UILabel menuLabel;

	public UILabel[] stageLabel;

	public UnityEngine.GameObject mainMenuButtons;

	public UILabel howtoPlayLabel;

	public UILabel gamecenterLabel;

	public UnityEngine.GameObject StageLabelObj;

	public UILabel doneLabel;

	private int iconId;

	public UnityEngine.GameObject bg2;

	public UnityEngine.GameObject title;

	public UnityEngine.GameObject title_en;

	public UnityEngine.GameObject moreGamesButton;

	public UnityEngine.GameObject recommendButton;

	public UILabel recommendLabel;

	public UILabel moraGamesLabel;

	public UnityEngine.GameObject bearBg;

	/// <summary>
	/// Latch that makes a held Escape key act once. It is cleared only in Start and on focus
	/// changes.
	/// </summary>
	[System.NonSerialized]
	public static bool isPress;

	public virtual void Start()
	{
		MenuController.isPress = false;
		// reload 0 means the main menu.
		if (UnityEngine.PlayerPrefs.GetInt("reload", 0) == 0) {
			BGM.audioFadeOut = true;
			this.bg2.SetActive(true);
			MenuController.startFlag = false;
			var objectIndex = 0;
			var objectCount = this.gameObjects.Length;
			while (objectIndex < objectCount) {
				this.gameObjects[objectIndex].SetActive(false);
				objectIndex++;
			}
			var labelIndex = 0;
			var labelCount = this.stageLabel.Length;
			while (labelIndex < labelCount) {
				if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
					this.stageLabel[labelIndex].text = "ステージ " + (labelIndex + 1);
				} else {
					this.stageLabel[labelIndex].text = "Stage " + (labelIndex + 1);
				}
				labelIndex++;
			}
			if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
				this.title_en.SetActive(false);
				this.playButtonLabel.text = "ステージセレクト";
				this.howtoPlayLabel.text = "遊び方";
				this.gamecenterLabel.text = "ランキング ";
				this.recommendLabel.text = "おすすめアプリ";
				this.moraGamesLabel.text = "他のゲーム";
			} else {
				this.title.SetActive(false);
				this.playButtonLabel.text = "Stage select";
				this.howtoPlayLabel.text = "Howto play";
				this.gamecenterLabel.text = "Leaderboard";
				this.recommendButton.SetActive(false);
				var moreGamesPosition = this.moreGamesButton.transform.localPosition;
				moreGamesPosition.x = 0;
				this.moreGamesButton.transform.localPosition = moreGamesPosition;
			}
			// For each cleared stage i, hides locks[i] and shows its saved highscore. For example,
			// i = 2 reads "StageClear2" and "StageHighscore2", the same key GotoStage4 checks. The
			// lock at index 5 is never touched, and locks must have an entry for each other index
			// below highscore.Length.
			var stageIndex = 0;
			var stageCount = this.highscore.Length;
			while (stageIndex < stageCount) {
				if (UnityEngine.PlayerPrefs.GetInt("StageClear" + stageIndex, 0) > 0) {
					if (stageIndex != 5) {
						this.locks[stageIndex].SetActive(false);
					}
					this.highscore[stageIndex].SetActive(true);
					var highscoreLabel = (UILabel)this.highscore[stageIndex].GetComponent("UILabel");
					if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
						highscoreLabel.text = "ハイスコア\n\n" + UnityEngine.PlayerPrefs.GetInt("StageHighscore" + stageIndex, 0);
					} else {
						highscoreLabel.text = "Highscore\n\n" + UnityEngine.PlayerPrefs.GetInt("StageHighscore" + stageIndex, 0);
					}
				} else {
					this.highscore[stageIndex].SetActive(false);
				}
				stageIndex++;
			}
			this.menuButton.SetActive(false);
			var buttonsPosition = this.mainMenuButtons.transform.localPosition;
			buttonsPosition.y = 135;
			this.mainMenuButtons.transform.localPosition = buttonsPosition;
			// islocal makes the x and y targets local coordinates.
			iTween.MoveTo(this.bearBg, iTween.Hash(
				"y",
				300,
				"x",
				-265,
				"time",
				1f,
				"islocal",
				true
			));
		} else {
			// Stage play: music resumes, all menu UI is hidden, and startFlag marks play as
			// started.
			if (UnityEngine.PlayerPrefs.GetInt("reload", 0) == 1) {
				BGM.audioFadeOut = false;
				BGM.audioPause(false);
				this.bg2.SetActive(false);
				this.mainMenuButtons.SetActive(false);
				this.stageButtons.SetActive(false);
				MenuController.startFlag = true;
				this.menuButton.SetActive(true);
				this.title.SetActive(false);
				this.title_en.SetActive(false);
				this.bearBg.SetActive(false);
			} else {
				// Any other value, including the tutorial's 2, hides the same UI but fades the
				// music and leaves startFlag as it is.
				BGM.audioFadeOut = true;
				this.bg2.SetActive(false);
				this.mainMenuButtons.SetActive(false);
				this.stageButtons.SetActive(false);
				this.menuButton.SetActive(true);
				this.title.SetActive(false);
				this.title_en.SetActive(false);
				this.bearBg.SetActive(false);
			}
		}
		// There is no else branch, so non-Japanese systems keep these labels' existing text.
		if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
			this.menuLabel.text = "メニュー ";
			this.doneLabel.text = "クリア！";
		}
	}

	/// <summary>
	/// Clears the latch whether focus is gained or lost.
	/// </summary>
	public virtual void OnApplicationFocus(bool focusStatus)
	{
		MenuController.isPress = false;
	}

	public virtual void Update()
	{
		// GetKey stays true while held, so the latch limits this to one action until the next
		// reset.
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape) && !MenuController.isPress) {
			MenuController.isPress = true;
			var reload = UnityEngine.PlayerPrefs.GetInt("reload", 0);
			// On the main menu Escape shows an ad; in stage play or the tutorial it returns to the
			// menu. Any other value only sets the latch.
			if (reload == 0) {
				Binding.showBackKeyAd();
			} else {
				if (reload == 1) {
					StartCoroutine(this.MainMenu());
				} else {
					if (reload == 2) {
						StartCoroutine(this.MainMenu());
					}
				}
			}
		}
	}

	/// <summary>
	/// Slides the main buttons off and the stage buttons in, using world x since islocal is not
	/// set.
	/// </summary>
	public virtual void StageSelection()
	{
		iTween.MoveTo(this.mainMenuButtons, iTween.Hash(
			"x",
			-1.5f,
			"time",
			0.8f
		));
		iTween.MoveTo(this.stageButtons, iTween.Hash(
			"x",
			0,
			"time",
			0.8f
		));
	}

	public virtual void Howto()
	{
		// Howto.Start only runs its tutorial when it finds reload == 2 after this reload.
		UnityEngine.PlayerPrefs.SetInt("reload", 2);
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.Application.LoadLevel(0);
	}

	public virtual void GotoMenu()
	{
		iTween.MoveTo(this.stageButtons, iTween.Hash(
			"x",
			1.5f,
			"time",
			0.8f
		));
		// Snaps the main buttons to local x −600 first, so they always slide in from the same
		// side.
		var menuPosition = this.mainMenuButtons.transform.localPosition;
		menuPosition.x = -600;
		this.mainMenuButtons.transform.localPosition = menuPosition;
		iTween.MoveTo(this.mainMenuButtons, iTween.Hash(
			"x",
			0,
			"time",
			0.8f
		));
	}

	/// <summary>
	/// Stage indices are zero-based. Level and Score are reset before the scene reloads in play
	/// mode.
	/// </summary>
	public virtual void GotoStage1()
	{
		UnityEngine.PlayerPrefs.SetInt("Stage", 0);
		UnityEngine.PlayerPrefs.SetInt("Level", 0);
		UnityEngine.PlayerPrefs.SetInt("reload", 1);
		UnityEngine.PlayerPrefs.SetInt("Score", 0);
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.Application.LoadLevel(0);
	}

	public virtual void GotoStage2()
	{
		// Each later stage opens only after the previous one is cleared (StageClear0 for the
		// second stage); otherwise the call does nothing.
		if (UnityEngine.PlayerPrefs.GetInt("StageClear0", 0) > 0) {
			UnityEngine.PlayerPrefs.SetInt("Stage", 1);
			UnityEngine.PlayerPrefs.SetInt("Level", 0);
			UnityEngine.PlayerPrefs.SetInt("reload", 1);
			UnityEngine.PlayerPrefs.SetInt("Score", 0);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel(0);
		}
	}

	public virtual void GotoStage3()
	{
		if (UnityEngine.PlayerPrefs.GetInt("StageClear1", 0) > 0) {
			UnityEngine.PlayerPrefs.SetInt("Stage", 2);
			UnityEngine.PlayerPrefs.SetInt("Level", 0);
			UnityEngine.PlayerPrefs.SetInt("reload", 1);
			UnityEngine.PlayerPrefs.SetInt("Score", 0);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel(0);
		}
	}

	public virtual void GotoStage4()
	{
		if (UnityEngine.PlayerPrefs.GetInt("StageClear2", 0) > 0) {
			UnityEngine.PlayerPrefs.SetInt("Stage", 3);
			UnityEngine.PlayerPrefs.SetInt("Level", 0);
			UnityEngine.PlayerPrefs.SetInt("reload", 1);
			UnityEngine.PlayerPrefs.SetInt("Score", 0);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel(0);
		}
	}

	public virtual void GotoStage5()
	{
		if (UnityEngine.PlayerPrefs.GetInt("StageClear3", 0) > 0) {
			UnityEngine.PlayerPrefs.SetInt("Stage", 4);
			UnityEngine.PlayerPrefs.SetInt("Level", 0);
			UnityEngine.PlayerPrefs.SetInt("reload", 1);
			UnityEngine.PlayerPrefs.SetInt("Score", 0);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel(0);
		}
	}

	public virtual void GotoStage6()
	{
		if (UnityEngine.PlayerPrefs.GetInt("StageClear4", 0) > 0) {
			UnityEngine.PlayerPrefs.SetInt("Stage", 5);
			UnityEngine.PlayerPrefs.SetInt("Level", 0);
			UnityEngine.PlayerPrefs.SetInt("reload", 1);
			UnityEngine.PlayerPrefs.SetInt("Score", 0);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.LoadLevel(0);
		}
	}

	/// <summary>
	/// reload and Life are set at once but saved only after the 0.3 s wait, just before the scene
	/// reload.
	/// </summary>
	public virtual System.Collections.IEnumerator MainMenu()
	{
		UnityEngine.PlayerPrefs.SetInt("reload", 0);
		UnityEngine.PlayerPrefs.SetInt("Life", 3);
		yield return new UnityEngine.WaitForSeconds(0.3f);
		this.menuButton.SetActive(false);
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.Application.LoadLevel(0);
	}

	public virtual void ShowLeaderboard()
	{
		Binding.showLeaderBoard();
	}

	public virtual void OnApplicationQuit()
	{
		// Only the tutorial mode is reset to the menu; a reload of 1 is kept.
		if (UnityEngine.PlayerPrefs.GetInt("reload", 0) == 2) {
			UnityEngine.PlayerPrefs.SetInt("reload", 0);
		}
		UnityEngine.PlayerPrefs.Save();
	}

	public virtual void MoreGames()
	{
		Binding.showMoreGames();
	}

	public virtual void Recommend()
	{
		Binding.showRecommend();
	}

	public virtual void Main()
	{
	}
}
