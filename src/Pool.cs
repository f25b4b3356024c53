/*
 * Runs the pool that the player dives into, in one of two modes picked in Start from the saved
 * "reload" flag: idle, where any trigger only splashes, or play, where Stage and Level from
 * PlayerPrefs place the pool, target, player and flip panel. In play mode Update shows a front or
 * back flip prompt, first raising the camera on stages 4 and 5. A dive that ends at a suitable
 * rootJoint angle runs ClearStage, which scores, adds flip bonuses and saves progress. After the
 * sixth level LifeBonus adds the clear bonus, stores the stage high score and advances the stage.
 * NextLoad and MainMenu reload scene 0 with the flag that the next Start reads.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Pool : MonoBehaviour
{
	public GameObject mesh;

	/// <summary>
	/// Set by ClearStage so that one scene load scores at most once, even if the trigger fires
	/// again.
	/// </summary>
	private bool hit;

	public GameObject splash;

	/// <summary>
	/// Static and public: true from a scoring hit until the next play-mode Start clears it.
	/// </summary>
	[NonSerialized]
	public static bool isSplash;

	public GameObject scorePanel;

	public UILabel scoreLabel;

	public AudioClip yearClip;

	public AudioClip perfectClip;

	public AudioClip scoreClip;

	public AudioClip bonusClip;

	public AudioClip clearClip;

	public GameObject player;

	private int stage;

	private int level;

	public GameObject baseObj;

	public GameObject[] @base;

	public GameObject cam;

	[NonSerialized]
	public static bool ready;

	/// <summary>
	/// Update does nothing while this is false; stages 4 and 5 clear it in Start, and DelayStart
	/// sets it again after one second.
	/// </summary>
	private bool delay;

	public Transform rootJoint;

	public GameObject scoreStageLabel;

	private int score;

	public UILabel flipBonusLabel;

	public GameObject flipPanel;

	public Transform targetPositionObj;

	public UILabel stageLabel;

	/// <summary>
	/// True only when the scene was loaded with reload 1; it picks play mode in Update and
	/// OnTriggerEnter, and LifeBonus clears it to end play.
	/// </summary>
	private bool state;

	public GameObject doneLabelObj;

	private UILabel doneLabel;

	/// <summary>
	/// Lets the camera tween on stages 4 and 5 start once rather than every frame.
	/// </summary>
	private bool iTweenState;

	public GameObject frontflip;

	public GameObject backflip;

	/// <summary>
	/// Lives saved before LifeBonus resets them; each is worth 50 points and one bear icon.
	/// </summary>
	private int life;

	public GameObject[] bear;

	private UILabel scorestage;

	public GameObject nextButton;

	public GameObject quitButton;

	public UILabel nextButtonLabel;

	public UILabel quitButtonLabel;

	public Pool()
	{
	}

	public virtual void Start()
	{
		doneLabel = (UILabel)doneLabelObj.GetComponent(typeof(UILabel));
		iTweenState = false;
		stage = PlayerPrefs.GetInt("Stage", 0);
		level = PlayerPrefs.GetInt("Level", 0);
		state = false;
		// A reload value of 1 means play resumes at the saved stage and level. Any other value leaves
		// the scene idle on the first base; 2 is the tutorial, which Howto runs, and sets stage 0.
		if (PlayerPrefs.GetInt("reload", 0) == 1)
			state = true;
		else if (PlayerPrefs.GetInt("reload", 0) == 2)
			stage = 0;
		// Only one base stays active, so @base needs at least stage + 1 entries, and at least one
		// in idle mode.
		for (int i = 0; i < @base.Length; i++) @base[i].SetActive(false);
		if (state)
			@base[stage].SetActive(true);
		else
			@base[0].SetActive(true);
		// The pool and the target share one x. Levels 1 and 4 use 0.03, levels 2 and 5 use 0.18,
		// and every other level uses -0.06.
		if (level == 1 || level == 4)
		{
			var p = transform.position;
			p.x = 0.03f;
			transform.position = p;

			var t = targetPositionObj.position;
			t.x = 0.03f;
			targetPositionObj.position = t;
		}
		else if (level == 2 || level == 5)
		{
			var p = transform.position;
			p.x = 0.18f;
			transform.position = p;

			var t = targetPositionObj.position;
			t.x = 0.18f;
			targetPositionObj.position = t;
		}
		else
		{
			var p = transform.position;
			p.x = -0.06f;
			transform.position = p;

			var t = targetPositionObj.position;
			t.x = -0.06f;
			targetPositionObj.position = t;
		}
		// On by default; stages 4 and 5 turn it off below so that the camera work in Update waits
		// about a second.
		delay = true;
		switch (stage)
		{
			case 1:
				{
					var f = flipPanel.transform.localPosition;
					f.x = -195;
					f.y = -70;
					flipPanel.transform.localPosition = f;

					var pl = player.transform.position;
					pl.x = -0.26f;
					pl.y = 0.36f;
					player.transform.position = pl;
					break;
				}
			case 2:
				{
					var f = flipPanel.transform.localPosition;
					f.x = -170;
					f.y = 135;
					flipPanel.transform.localPosition = f;

					var pl = player.transform.position;
					pl.y = 0.5556682f;
					player.transform.position = pl;
					break;
				}
			case 3:
				{
					var f = flipPanel.transform.localPosition;
					f.x = -120;
					f.y = 345;
					flipPanel.transform.localPosition = f;

					var pl = player.transform.position;
					pl.x = -0.184f;
					pl.y = 0.758f;
					player.transform.position = pl;
					break;
				}
			case 4:
				{
					// Hidden until Update has raised the camera to this stage's height.
					flipPanel.SetActive(false);

					var f = flipPanel.transform.localPosition;
					f.x = -202;
					f.y = 354;
					flipPanel.transform.localPosition = f;

					var pl = player.transform.position;
					pl.x = -0.270616f;
					pl.y = 1.587302f;
					pl.z = 0.1499549f;
					player.transform.position = pl;

					delay = false;
					StartCoroutine(DelayStart());
					break;
				}
			case 5:
				{
					flipPanel.SetActive(false);

					var f = flipPanel.transform.localPosition;
					f.x = -140;
					f.y = 350;
					flipPanel.transform.localPosition = f;

					var pl = player.transform.position;
					pl.x = -0.2095232f;
					pl.y = 3.256143f;
					pl.z = 0.29f;
					player.transform.position = pl;

					delay = false;
					StartCoroutine(DelayStart());
					break;
				}
			default:
				{
					var f = flipPanel.transform.localPosition;
					f.x = -160;
					f.y = -158;
					flipPanel.transform.localPosition = f;
					break;
				}
		}
		// Using the player's own height keeps LookAt from tilting the player, so it only turns
		// toward the target.
		var pt = targetPositionObj.position;
		pt.y = player.transform.position.y;
		player.transform.LookAt(pt);
		if (state)
		{
			ready = false;
			score = PlayerPrefs.GetInt("Score", 0);
			// Both numbers are shown from one, e.g. stage 2 and level 0 read "3-1".
			int stageNumber = stage + 1;
			scorestage = (UILabel)scoreStageLabel.GetComponent("UILabel");
			if (Application.systemLanguage.ToString() == "Japanese")
			{
				scorestage.text = "ステージ : " + stageNumber + "-" + (level + 1) + "\nスコア : " + score;
				stageLabel.text = "ステージ " + stageNumber + "-" + (level + 1);
				nextButtonLabel.text = "次へ";
				quitButtonLabel.text = "メニュー";
			}
			else
			{
				stageLabel.text = "Stage " + stageNumber + "-" + (level + 1);
				scorestage.text = "Stage : " + stageNumber + "-" + (level + 1) + "\nScore : " + score;
			}
			hit = false;
			isSplash = false;
			scorePanel.SetActive(false);
		}
	}

	public virtual void Update()
	{
		if (!state) return;
		if (delay)
		{
			switch (stage)
			{
				case 4:
					// The first frame below the target height starts a three-second tween. Once
					// the camera is above 1.37 the prompt is shown. Any other frame sets the
					// camera to the player's height minus 0.2, clamped, e.g. player 1.0 gives 0.8
					// and player 0.5 gives 0.56.
					if (cam.transform.position.y < 1.387301f && !iTweenState)
					{
						iTweenState = true;
						iTween.MoveTo(cam, iTween.Hash("y", 1.387301f, "time", 3f));
					}
					else if (cam.transform.position.y > 1.37f && !ready)
					{
						ready = true;
						// Levels 0 to 2 prompt a front flip and 3 to 5 a back flip; ScaleFrom
						// grows the prompt from three times its size over two seconds.
						if (level < 3)
						{
							backflip.SetActive(false);
							iTween.ScaleFrom(frontflip, iTween.Hash("y", 3, "x", 3, "time", 2f));
							frontflip.SetActive(true);
						}
						else
						{
							frontflip.SetActive(false);
							iTween.ScaleFrom(backflip, iTween.Hash("y", 3, "x", 3, "time", 2f));
							backflip.SetActive(true);
						}
						flipPanel.SetActive(true);
					}
					else
					{
						float y = Mathf.Clamp(player.transform.position.y - 0.2f, 0.56f, 1.39f);
						var p = cam.transform.position;
						p.y = y;
						cam.transform.position = p;
					}
					break;

				// Same steps as stage 4, with 3.05 as both the tween target and the upper clamp.
				case 5:
					if (cam.transform.position.y < 3.05f && !iTweenState)
					{
						iTweenState = true;
						iTween.MoveTo(cam, iTween.Hash("y", 3.05f, "time", 3f));
					}
					else if (cam.transform.position.y > 3.04f && !ready)
					{
						ready = true;
						if (level < 3)
						{
							backflip.SetActive(false);
							iTween.ScaleFrom(frontflip, iTween.Hash("y", 3, "x", 3, "time", 2f));
							frontflip.SetActive(true);
						}
						else
						{
							frontflip.SetActive(false);
							iTween.ScaleFrom(backflip, iTween.Hash("y", 3, "x", 3, "time", 2f));
							backflip.SetActive(true);
						}
						flipPanel.SetActive(true);
					}
					else
					{
						float y = Mathf.Clamp(player.transform.position.y - 0.2f, 0.56f, 3.05f);
						var p = cam.transform.position;
						p.y = y;
						cam.transform.position = p;
					}
					break;

				default:
					// On the other stages the prompt appears on the first play-mode frame.
					if (!ready)
					{
						if (level < 3)
						{
							backflip.SetActive(false);
							iTween.ScaleFrom(frontflip, iTween.Hash("y", 3, "x", 3, "time", 2f));
							frontflip.SetActive(true);
						}
						else
						{
							frontflip.SetActive(false);
							iTween.ScaleFrom(backflip, iTween.Hash("y", 3, "x", 3, "time", 2f));
							backflip.SetActive(true);
						}
						flipPanel.SetActive(true);
						ready = true;
					}
					break;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// In idle mode each entering collider is disabled and the pool splashes; the splash object
		// is destroyed after half a second.
		if (!state)
		{
			other.collider.enabled = false;
			mesh.SetActive(false);
			splash.SetActive(true);
			Destroy(splash, 0.5f);
		}
		else
		{
			// A score needs touchRelease set, coll clear, no earlier hit, the tag "Player2" and a
			// z angle strictly between 180 and 240.
			if (Charactor.basehit) return;
			float angle = rootJoint.localEulerAngles.z;
			if (Charactor.touchRelease && !Charactor.coll && !hit && other.tag == "Player2" && angle > 180 && angle < 240) StartCoroutine(ClearStage(angle));
		}
	}

	public virtual IEnumerator ClearStage(float angle)
	{
		// Both flags are set before the first yield, so any trigger during the waits cannot start
		// a second ClearStage.
		Charactor.coll = true;
		hit = true;
		mesh.SetActive(false);
		isSplash = true;
		audio.Play();
		splash.SetActive(true);
		int points;
		// Points are 100 minus the distance from 210 degrees, e.g. 223.4 gives 86.6, rounded to
		// 87, and 195 gives 85; the trigger window keeps them between 70 and 100.
		if (angle > 210f)
			points = (int)Mathf.Round(100f - (angle - 210f));
		else
			points = (int)Mathf.Round(100f - (210f - angle));
		// basePoints keeps the score before any flip bonus, so the perfect sound plays only when the
		// angle rounds to exactly 210.
		int basePoints = points;
		Destroy(splash, 0.5f);
		// The splash is already gone at 0.5 s; the score panel follows at 0.8 s.
		yield return new WaitForSeconds(0.8f);
		if (Application.systemLanguage.ToString() == "Japanese")
			scoreLabel.text = "スコア " + points;
		else
			scoreLabel.text = "SCORE " + points;
		audio.clip = scoreClip;
		audio.Play();
		scorePanel.SetActive(true);
		// Level is counted up here, so 6 means the sixth level has been cleared; the buttons stay
		// hidden until LifeBonus shows them.
		level++;
		if (level == 6)
		{
			nextButton.SetActive(false);
			quitButton.SetActive(false);
		}
		iTween.MoveTo(scorePanel, iTween.Hash("x", 0, "time", 0.5f));
		// Each rotation adds 50, e.g. two rotations add 100. rotationState 0 is labelled front
		// flip and any other value back flip.
		if (Charactor.rotationCount > 0)
		{
			if (Charactor.rotationState == 0)
			{
				if (Application.systemLanguage.ToString() == "Japanese")
					flipBonusLabel.text = Charactor.rotationCount + " x フロントフリップボーナス\n+" + (Charactor.rotationCount * 50);
				else
					flipBonusLabel.text = Charactor.rotationCount + " x frontflip bonus\n+" + (Charactor.rotationCount * 50);
			}
			else if (Application.systemLanguage.ToString() == "Japanese")
			{
				flipBonusLabel.text = Charactor.rotationCount + " x バックフリップボーナス\n+" + (Charactor.rotationCount * 50);
			}
			else
			{
				flipBonusLabel.text = Charactor.rotationCount + " x backflip bonus\n+" + (Charactor.rotationCount * 50);
			}
			points += Charactor.rotationCount * 50;
		}
		else
			flipBonusLabel.text = string.Empty;
		yield return new WaitForSeconds(0.3f);
		if (basePoints == 100)
			audio.clip = perfectClip;
		else
			audio.clip = yearClip;
		audio.Play();
		score += points;
		if (Application.systemLanguage.ToString() == "Japanese")
			scorestage.text = "ステージ : " + (stage + 1) + "-" + level + "\nスコア : " + score;
		else
			scorestage.text = "Stage : " + (stage + 1) + "-" + level + "\nScore : " + score;
		// Below six, saving Level and Score lets NextLoad's reload resume at the next level with
		// the running score.
		if (level == 6)
			StartCoroutine(LifeBonus());
		else
		{
			PlayerPrefs.SetInt("Level", level);
			PlayerPrefs.SetInt("Score", score);
			PlayerPrefs.Save();
		}
	}

	public virtual IEnumerator LifeBonus()
	{
		state = false;
		// Lives are read before being reset to 3 for the next stage.
		life = PlayerPrefs.GetInt("Life", 0);
		PlayerPrefs.SetInt("Life", 3);
		PlayerPrefs.SetInt("StageClear" + stage, 1);
		// total is the final score, stored as the high score when it beats it, reported and shown on
		// the stage label. The animated count below only changes score and scoreLabel.
		int total = score + (life * 50);
		if (total > PlayerPrefs.GetInt("StageHighscore" + stage, 0))
			PlayerPrefs.SetInt("StageHighscore" + stage, total);
		GameCenter.sendScore(stage, total);
		bool next = true;
		// Stage 5 is the last one: it stays saved as 5, and next turns off the stage-number
		// adjustment and the Next button below.
		if (stage != 5) stage++; else next = false;
		// Score restarts at zero, so the count below shows only the bonus, rising by one per step
		// up to life × 50.
		score = 0;
		PlayerPrefs.SetInt("Level", 0);
		PlayerPrefs.SetInt("Score", score);
		PlayerPrefs.SetInt("Stage", stage);
		PlayerPrefs.Save();
		yield return new WaitForSeconds(0.5f);
		stageLabel.text = string.Empty;
		flipBonusLabel.text = string.Empty;
		if (Application.systemLanguage.ToString() == "Japanese")
			doneLabel.text = "クリアボーナス";
		else
			doneLabel.text = "Clear Bonus";
		yield return new WaitForSeconds(1.5f);
		audio.clip = bonusClip;
		audio.pitch = 1.6f;
		audio.volume = 0.7f;
		int i = 0;
		// bear needs at least life entries; with zero lives the loop is skipped.
		while (i < life)
		{
			iTween.ScaleTo(bear[i], iTween.Hash("y", 100, "x", 100, "time", 0.5f));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(bear[i], iTween.Hash("y", 0, "x", 0, "time", 1f));
			audio.Play();
			int j = 0;
			while (j < 50)
			{
				score++;
				if (Application.systemLanguage.ToString() == "Japanese")
					scoreLabel.text = "+" + score;
				else
					scoreLabel.text = "+" + score;
				yield return new WaitForSeconds(0.005f);
				j++;
			}
			yield return new WaitForSeconds(0.3f);
			i++;
		}
		// When next is true, stage has already been advanced, so it equals the cleared stage
		// counted from one; on the last stage, stage + 1 gives the same number.
		if (next)
		{
			if (Application.systemLanguage.ToString() == "Japanese")
				scorestage.text = "ステージ : " + stage + "-" + level + "\nスコア : " + total;
			else
				scorestage.text = "Stage : " + stage + "-" + level + "\nScore : " + total;
		}
		else if (Application.systemLanguage.ToString() == "Japanese")
			scorestage.text = "ステージ : " + (stage + 1) + "-" + level + "\nスコア : " + total;
		else
			scorestage.text = "Stage : " + (stage + 1) + "-" + level + "\nScore : " + total;
		audio.clip = clearClip;
		audio.Play();
		doneLabelObj.transform.localPosition = new Vector3(-27.13934f, 105.3813f, 0);
		scoreLabel.text = string.Empty;
		if (next)
		{
			if (Application.systemLanguage.ToString() == "Japanese")
				doneLabel.text = "ステージ" + stage + " クリア！";
			else
				doneLabel.text = "Stage" + stage + " Clear!";
			nextButton.SetActive(true);
		}
		else if (Application.systemLanguage.ToString() == "Japanese")
			doneLabel.text = "ステージ" + (stage + 1) + " クリア！";
		else
			doneLabel.text = "Stage" + (stage + 1) + " Clear!";
		quitButton.SetActive(true);
	}

	public virtual IEnumerator DelayStart()
	{
		// Sets delay every second for as long as the object lives; only the first pass changes
		// anything.
		while (true)
		{
			yield return new WaitForSeconds(1f);
			delay = true;
		}
	}

	/// <summary>
	/// Reload 1 makes the next Start enter play mode with the saved Stage, Level and Score.
	/// </summary>
	public virtual void NextLoad()
	{
		PlayerPrefs.SetInt("reload", 1);
		PlayerPrefs.Save();
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Static form of NextLoad, callable without an instance.
	/// </summary>
	public static void NextLoad2()
	{
		PlayerPrefs.SetInt("reload", 1);
		PlayerPrefs.Save();
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Reload 0 makes the next Start stay idle, and lives go back to 3 before scene 0 loads after
	/// 0.3 s.
	/// </summary>
	public virtual IEnumerator MainMenu()
	{
		PlayerPrefs.SetInt("reload", 0);
		PlayerPrefs.SetInt("Life", 3);
		PlayerPrefs.Save();
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(0);
	}

	public virtual void Main()
	{
	}
}
