// Builds scene 0 as the game's scene holds it, since engine scenes are not written: every script in src/
// on its object, the fields the scripts read, tags and first active states. Art and sound are
// blank placeholders: sprites are bare objects, an AudioClip a named object. One scene serves the menu, stage
// play and the tutorial, as the stored "reload" value says. A label holds English text only where no script
// sets it in English.
using UnityEngine;

/// <summary>
/// Builds every object of the one loaded scene when Engine.LoadLevel runs the host's builder: UI
/// parts and labels, the menu, the pool and its platforms, and the player with its joints. It then
/// wires each script's fields to those objects. Engine.loading stays true while Build runs, so no
/// Awake runs here; LoadLevel calls each new behaviour's Awake only after Build returns, and every
/// field set below is in place by then. Objects join the scene in the order they are made, and
/// Frame walks them in that order, so creation order here is also the order of Awake, Start and
/// Update. Part, Label, Body and Joint are the small makers that the rest of Build uses.
/// </summary>
public static class Scene0
{
	public static void Build()
	{
		// BGM and GameCenter are the first objects made, so their Awake and Start run before those
		// of any other script in this scene.
		new GameObject("BGM").AddComponent<BGM>().mainBgm = new AudioClip("bgm");
		new GameObject("GameCenter").AddComponent<GameCenter>();

		var uiRoot = new GameObject("UIRoot");
		var root = uiRoot.AddComponent<UIRoot>();
		root.manualHeight = 720;
		root.minimumHeight = 320;
		root.maximumHeight = 1536;
		uiRoot.AddComponent<UIRootScale>();

		// The stage's HUD and score panel.
		var stageLabel = Label("StageLabel", null, "");
		var scoreStageLabel = Label("ScoreStageLabel", null, "");
		var lives = Part("Lives", null, true);
		var bear = new[] { Part("Life1", lives, true), Part("Life2", lives, true), Part("Life3", lives, true) };
		var flipPanel = Part("FlipPanel", null, true);
		var frontflip = Part("FrontFlip", flipPanel, true);
		var backflip = Part("BackFlip", flipPanel, true);
		// The score panel starts inactive, and as the parent of its labels and buttons it keeps
		// them out of activeInHierarchy, and so out of the host's printed labels, until it is
		// activated.
		var scorePanel = Part("ScorePanel", null, false);
		// Transform has no position hierarchy, so this moves the panel object alone; its children
		// keep their own zero positions.
		scorePanel.transform.localPosition = new Vector3(1000, 0, 0);
		var scoreLabel = Label("ScoreLabel", scorePanel, "");
		var flipBonusLabel = Label("FlipBonusLabel", scorePanel, "");
		var doneLabel = Label("DoneLabel", scorePanel, "Clear!");
		var nextButton = Part("NextButton", scorePanel, true);
		var nextButtonLabel = Label("NextButtonLabel", nextButton, "Next");
		var quitButton = Part("QuitButton", scorePanel, true);
		var quitButtonLabel = Label("QuitButtonLabel", quitButton, "Menu");

		// The tutorial's text and replay button.
		var howtoScript = Part("HowtoScript", null, false);
		// HowtoLabel is itself active, but its parent HowtoScript is not, so the label stays
		// hidden until HowtoScript is switched on; HowtoButtonLabel below works the same way under
		// HowtoButton.
		var howtoLabel = Label("HowtoLabel", howtoScript, "");
		var howtoButton = Part("HowtoButton", null, false);
		var howtoButtonLabel = Label("HowtoButtonLabel", howtoButton, "");
		// Prefab takes FontMin out of the scene list, so Engine.Find cannot reach it and its
		// UIFont never gets Awake, Start or Update; the Ragdoll below is handled the same way.
		var fontMin = Engine.Prefab(new GameObject("FontMin"));
		fontMin.AddComponent<UIFont>();

		// The main menu and the stage select.
		var menuButton = Part("MenuButton", null, true);
		var bg2 = Part("Background2", null, true);
		var title = Part("Title", null, true);
		var titleEn = Part("TitleEn", null, true);
		var bearBg = Part("BearBackground", null, true);
		bearBg.transform.localPosition = new Vector3(-265, -400, 0);
		var mainMenuButtons = Part("MainMenuButtons", null, true);
		var moreGamesButton = Part("MoreGamesButton", mainMenuButtons, true);
		moreGamesButton.transform.localPosition = new Vector3(150, -120, 0);
		var recommendButton = Part("RecommendButton", mainMenuButtons, true);
		recommendButton.transform.localPosition = new Vector3(-150, -120, 0);
		var stageButtons = Part("StageButtons", null, true);
		stageButtons.transform.localPosition = new Vector3(1.5f, 0, 0);
		var menu = new GameObject("Menu").AddComponent<MenuController>();
		// The four HUD objects that the menu script holds as one group: the two stage labels,
		// Lives and FlipPanel.
		menu.gameObjects = new[] { stageLabel.gameObject, scoreStageLabel.gameObject, lives, flipPanel };
		menu.playButtonLabel = Label("StageSelectLabel", mainMenuButtons, "");
		menu.howtoPlayLabel = Label("HowtoPlayLabel", mainMenuButtons, "");
		menu.gamecenterLabel = Label("LeaderboardLabel", mainMenuButtons, "");
		menu.moraGamesLabel = Label("MoreGamesLabel", moreGamesButton, "More games");
		menu.recommendLabel = Label("RecommendLabel", recommendButton, "");
		menu.stageButtons = stageButtons;
		// Six slots each, filled by the loop as Stage1Label to Stage6Label, Lock1 to Lock6 and
		// Highscore1 to Highscore6, all under StageButtons; a highscore entry is kept as its
		// label's GameObject.
		menu.stageLabel = new UILabel[6];
		menu.locks = new GameObject[6];
		menu.highscore = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			menu.stageLabel[i] = Label("Stage" + (i + 1) + "Label", stageButtons, "");
			menu.locks[i] = Part("Lock" + (i + 1), stageButtons, true);
			menu.highscore[i] = Label("Highscore" + (i + 1), stageButtons, "").gameObject;
		}
		menu.menuButton = menuButton;
		menu.menuLabel = Label("MenuLabel", menuButton, "Menu");
		menu.mainMenuButtons = mainMenuButtons;
		menu.doneLabel = doneLabel;
		menu.bg2 = bg2;
		menu.title = title;
		menu.title_en = titleEn;
		menu.moreGamesButton = moreGamesButton;
		menu.recommendButton = recommendButton;
		menu.bearBg = bearBg;

		// The pool, its platforms and the camera that watches the dive.
		var cam = Part("MainCamera", null, true);
		cam.transform.position = new Vector3(0, 0.56f, -1.5f);
		var bases = new GameObject[6];
		// Base1 to Base6 share the tag Base; FindWithTag returns the first active match in
		// creation order, so it returns Base1 while Base1 is active.
		for (int i = 0; i < 6; i++) bases[i] = Body("Base" + (i + 1), "Base");
		var target = Part("Target", null, true);
		target.transform.position = new Vector3(-0.06f, 0, 1.2f);
		var poolObj = Body("Pool", "Pool");
		poolObj.transform.position = new Vector3(-0.06f, 0, 1.2f);
		// This is the Pool object's only AudioSource, so Component.audio on the Pool script
		// returns the splash source.
		poolObj.AddComponent<AudioSource>().clip = new AudioClip("splash");
		var splash = Part("Splash", null, false);

		// The player: its joints, its mesh, the part that enters the water, and the ragdoll for a crash.
		var player = Body("Player", "Player");
		player.transform.position = new Vector3(-0.26f, 0.2f, 0);
		player.AddComponent<Rigidbody>();
		// Likewise the Player's only AudioSource, holding the crash clip for Charactor and Howto.
		player.AddComponent<AudioSource>().clip = new AudioClip("crash");
		var mesh = Part("PlayerMesh", player, true);
		// A second collider body, tagged Player2, parented to Player only so that it goes inactive
		// along with it; its position stays its own.
		Body("Body", "Player2").transform.parent = player.transform;
		var rootJoint = Joint("RootJoint", player, 0, 0);
		// RootJoint alone gets a position, 0.1 above the player's own (-0.26, 0.2, 0).
		rootJoint.position = new Vector3(-0.26f, 0.3f, 0);
		var chest = Joint("Chest", player, 0, 6.865494f);
		var head = Joint("Head", player, 0, 0);
		var leftFoot = Joint("LeftFoot", player, 0, 85.66769f);
		var leftKnee = Joint("LeftKnee", player, 0, 0);
		var rightFoot = Joint("RightFoot", player, 0, 265.6677f);
		var rightKnee = Joint("RightKnee", player, 0, 29.7713f);
		var leftShoulder = Joint("LeftShoulder", player, 180, 0).gameObject;
		// Show reads the angles back through eulerAngles, so RightShoulder's x of 200 prints as
		// (340, 180, 180), which is the same turn.
		var rightShoulder = Joint("RightShoulder", player, 200, 0).gameObject;
		var ragdoll = Engine.Prefab(new GameObject("Ragdoll"));
		// Instantiate copies the tag, so every clone of this prefab, named Ragdoll(Clone), is
		// tagged Ragjoint too.
		ragdoll.tag = "Ragjoint";

		// The Pool object was made before Player, so in each frame Pool's Start and Update run
		// ahead of Charactor's and Howto's.
		var pool = poolObj.AddComponent<Pool>();
		pool.mesh = Part("PoolWater", null, true);
		pool.splash = splash;
		pool.scorePanel = scorePanel;
		pool.scoreLabel = scoreLabel;
		pool.yearClip = new AudioClip("year");
		pool.perfectClip = new AudioClip("perfect");
		pool.scoreClip = new AudioClip("score");
		pool.bonusClip = new AudioClip("bonus");
		pool.clearClip = new AudioClip("clear");
		pool.player = player;
		// The @ lets base, a C# keyword, serve as the field's name.
		pool.@base = bases;
		pool.cam = cam;
		pool.rootJoint = rootJoint;
		pool.scoreStageLabel = scoreStageLabel.gameObject;
		pool.flipBonusLabel = flipBonusLabel;
		pool.flipPanel = flipPanel;
		pool.targetPositionObj = target.transform;
		pool.stageLabel = stageLabel;
		pool.doneLabelObj = doneLabel.gameObject;
		pool.frontflip = frontflip;
		pool.backflip = backflip;
		pool.bear = bear;
		pool.nextButton = nextButton;
		pool.quitButton = quitButton;
		pool.nextButtonLabel = nextButtonLabel;
		pool.quitButtonLabel = quitButtonLabel;

		// Charactor is added before Howto on the same object, so its Awake, Start and Update come
		// first each time.
		var charactor = player.AddComponent<Charactor>();
		charactor.mesh = mesh;
		charactor.ragdoll = ragdoll;
		charactor.leftShoulder = leftShoulder;
		charactor.rightShoulder = rightShoulder;
		charactor.scorePanel = scorePanel;
		charactor.scoreLabel = scoreLabel;
		charactor.sLabel = stageLabel;
		// The same AudioClip object as the pool's score clip, not a copy of it.
		charactor.scoreClip = pool.scoreClip;
		charactor.lifeClip = new AudioClip("life");
		charactor.playerChest = chest;
		charactor.playerHead = head;
		charactor.playerLeftFoot = leftFoot;
		charactor.playerLeftKnee = leftKnee;
		charactor.playerRightFoot = rightFoot;
		charactor.playerRightKnee = rightKnee;
		charactor.rootJoint = rootJoint;
		charactor.bear = bear;
		charactor.bearObj = lives;
		charactor.frontflip = frontflip;
		charactor.backflip = backflip;
		charactor.buttonLabel = nextButtonLabel;
		charactor.howtoScriptObj = howtoScript;

		// Howto gets the same joint Transforms and HUD objects as Charactor, so both scripts act
		// on one set of parts.
		var howto = player.AddComponent<Howto>();
		howto.leftShoulder = leftShoulder;
		howto.rightShoulder = rightShoulder;
		howto.sLabel = stageLabel;
		howto.playerChest = chest;
		howto.playerHead = head;
		howto.playerLeftFoot = leftFoot;
		howto.playerLeftKnee = leftKnee;
		howto.playerRightFoot = rightFoot;
		howto.playerRightKnee = rightKnee;
		howto.rootJoint = rootJoint;
		howto.bearObj = lives;
		howto.frontflip = frontflip;
		howto.backflip = backflip;
		howto.howtoScriptObj = howtoScript;
		howto.howtoLabelObj = howtoLabel.gameObject;
		howto.howtoButton = howtoButton;
		howto.howtoButtonLabel = howtoButtonLabel;
		howto.fontMin = fontMin;

		// The ground beside the pool, and the scene's helper scripts.
		Body("Field", "Field");
		// The floor has no Collider and keeps the default tag Untagged; it carries only the pain
		// sound and the Floor script.
		var floor = new GameObject("Floor");
		floor.AddComponent<AudioSource>().clip = new AudioClip("pain");
		floor.AddComponent<Floor>();
		var nudger = new GameObject("Nudger");
		nudger.transform.position = new Vector3(0, 3.92f, -13.9f);
		nudger.AddComponent<PositionNudger>().gSkin = new GUISkin();
		new GameObject("ScreenScaler").AddComponent<ScreenScaler>().scaleObj = new[] { title.transform, titleEn.transform };
		new GameObject("Ring").AddComponent<Spinner>().mySpeed = new Vector3(0, 2, 0);
	}

	/// <summary>
	/// Sets the object's own active state; a parent is linked only for the active state, never for
	/// position.
	/// </summary>
	static GameObject Part(string name, GameObject parent, bool active)
	{
		var part = new GameObject(name);
		if (parent != null) part.transform.parent = parent.transform;
		part.SetActive(active);
		return part;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		// A label's own object is always made active, and an empty text still prints as "name: "
		// whenever the label is shown.
		var label = Part(name, parent, true).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>An object the physics would touch: a collider and the tag the scripts test.</summary>
	static GameObject Body(string name, string tag)
	{
		var body = new GameObject(name);
		body.tag = tag;
		body.AddComponent<Collider>();
		return body;
	}

	/// <summary>A joint of the player at its rest angles about x and z.</summary>
	static Transform Joint(string name, GameObject player, float x, float z)
	{
		// The angles are stored as a quaternion and read back in 0..360, so they can print
		// differently from the numbers given.
		var joint = Part(name, player, true).transform;
		joint.localEulerAngles = new Vector3(x, 0, z);
		return joint;
	}
}
