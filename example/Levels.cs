// The start's level builder: what Unity's scene files would hold for the logo (or the debug menu),
// the main menu and the game, with the prefabs, names, tags and fields that the scripts look up.
using System;
using UnityEngine;

/// <summary>
/// Engine.Load calls Build after removing the old level's root objects that are not kept, then
/// sends Awake to every object Build added, so each field set here is in place before any Awake
/// runs.
/// </summary>
static class Levels
{
	/// <summary>With --debug, level 0 is the debug menu instead of the logo.</summary>
	public static bool Debug;

	/// <summary>
	/// Every level above 1 builds the game; level 0 depends on Debug, which Program.Start sets
	/// before it loads level 0.
	/// </summary>
	public static void Build(int level)
	{
		if (level == 0 && Debug)
			BuildDebugMenu();
		else if (level == 0)
			BuildLogo();
		else if (level == 1)
			BuildMenu();
		else
			BuildGame();
	}

	/// <summary>
	/// Each object joins the scene at once through the GameObject constructor; setting
	/// transform.parent keeps the world position, so a child made at the origin stays at the
	/// origin.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null)
	{
		var o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// The button runs onClick when the OnClick message reaches it while enabled; Program's click
	/// command sends that message to the object found by this name.
	/// </summary>
	static UIButton Button(string name, Action click, GameObject parent = null)
	{
		UIButton b = Obj(name, parent).AddComponent<UIButton>();
		b.onClick = click;
		return b;
	}

	static UILabel Label(string name, GameObject parent = null)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	/// <summary>
	/// The Renderer gives the text object something to hide or show: Program.Show lists a text mesh
	/// only while that renderer is enabled.
	/// </summary>
	static tk2dTextMesh Text(string name, GameObject parent = null)
	{
		GameObject o = Obj(name, parent);
		o.AddComponent<Renderer>();
		return o.AddComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// Each call builds a fresh object with four separate AudioSources, one per AudioManager field;
	/// Engine.Prefab then takes it out of the scene, so Load neither wakes nor updates it.
	/// </summary>
	static GameObject AudioPrefab()
	{
		GameObject o = Obj("AudioManager");
		AudioManager a = o.AddComponent<AudioManager>();
		a.CannonSound = o.AddComponent<AudioSource>();
		a.GameOver = o.AddComponent<AudioSource>();
		a.Button = o.AddComponent<AudioSource>();
		a.Music = o.AddComponent<AudioSource>();
		return Engine.Prefab(o);
	}

	static void BuildLogo()
	{
		// The sprite and its tweener share one object, so Show reports the tween under the name
		// Logo.
		LogoMenu logo = Obj("LogoMenu").AddComponent<LogoMenu>();
		logo.AudioPrefab = AudioPrefab();
		GameObject sprite = Obj("Logo");
		logo.Logo = sprite.AddComponent<UISprite>();
		logo.LogoTweener = sprite.AddComponent<UITweener>();
	}

	static void BuildDebugMenu()
	{
		DebugHandler d = Obj("DebugHandler").AddComponent<DebugHandler>();
		GameObject values = Obj("DebugValues");
		values.AddComponent<DebugValues>();
		// Prefab runs after DebugValues is added, so the whole object leaves the scene with its
		// component and gets no Awake from Load.
		d.DebugValuePrefab = Engine.Prefab(values);
		GameObject music = Obj("AudioObject");
		music.AddComponent<AudioSource>();
		d.AudioObject = Engine.Prefab(music);
		// Defaults equal GameHandler.SetDefaultValues.
		d.ForceProgress = Slider("Force", 0, 100000, 60550);
		d.GravityProgress = Slider("Gravity", 0, 3000, 1650);
		d.DragProgress = Slider("Drag", 0, 1, 0.03f, true);
		d.CameraProgress = Slider("CameraSpeed", 0, 10, 2, true);
		d.MoveChance = Slider("MoveChance", 0, 100, 10, false, true);
		// Lives runs 0 to 10 and starts at 0; each UIToggle below starts off and flips on each
		// OnClick.
		d.Lives = Slider("Lives", 0, 10, 0);
		d.BGCheckbox = Obj("Background").AddComponent<UIToggle>();
		d.MICheckbox = Obj("MoveIncrease").AddComponent<UIToggle>();
		d.Music = Obj("Music").AddComponent<UIToggle>();
		Button("Start", d.OnStart);
		Button("Defaults", d.OnDefaults);
	}

	/// <summary>
	/// UIProgressBar clamps its value to 0..1, while Min, Max and Default hold the slider's own
	/// range; hooking onChange to OnUpdateProgress lets Program's slide command, which sets the
	/// value and then calls onChange, reach the slider.
	/// </summary>
	static GameSlider Slider(string name, float min, float max, float defaultValue, bool decimals = false, bool percent = false)
	{
		GameObject o = Obj(name);
		// The label shares the slider's object, so Show prints it as "text name: ..." and it
		// starts empty.
		o.AddComponent<UILabel>();
		GameSlider s = o.AddComponent<GameSlider>();
		s.bar = o.AddComponent<UIProgressBar>();
		s.bar.onChange = s.OnUpdateProgress;
		s.Min = min;
		s.Max = max;
		s.Default = defaultValue;
		s.UseDecimal = decimals;
		s.UsePercent = percent;
		return s;
	}

	static void BuildMenu()
	{
		Obj("AdHandler").AddComponent<AdHandler>();
		MenuHandler m = Obj("MenuHandler").AddComponent<MenuHandler>();
		GameObject play = Obj("PlayHandler");
		play.AddComponent<GooglePlayHandler>();
		// The Play handler stays out of the scene as a prefab, while AdHandler above is built live
		// and is woken by Load.
		m.PlayPrefab = Engine.Prefab(play);
		m.AudioPrefab = AudioPrefab();
		m.BGTweener = Obj("BGTweener").AddComponent<UITweener>();
		m.ButtonGoogle = Button("Google", m.SignIn);
		m.ButtonPlay = Button("Play", m.Play);
		m.ButtonLeader = Button("Leader", m.Leaderboards);
		m.ButtonAchieve = Button("Achieve", m.Achievements);
		m.ButtonSignOut = Button("SignOut", m.SignOut);
		Button("Tweet", m.OnTweet);
		Button("Facebook", m.OnFacebook);
		GameObject sound = Obj("SoundButton");
		SoundButton s = sound.AddComponent<SoundButton>();
		// The sound toggle's button sits on the SoundButton's own object and runs OnPressed when
		// clicked.
		s.OnSprite = sound.AddComponent<UIButton>();
		s.OnSprite.onClick = s.OnPressed;
	}

	/// <summary>
	/// One clip instance shared by every barrel's animator, clones included: Instantiate remaps
	/// only references to the original's own parts, and the clip is not one of them.
	/// </summary>
	static readonly tk2dSpriteAnimationClip Shoot = new tk2dSpriteAnimationClip { name = "Shoot", fps = 20, frames = 4, eventFrame = 2 };

	/// <summary>
	/// Barrels are triggers of radius 50 and the bird's collider has radius 20, so Physics.Step
	/// sends OnTriggerEnter once the centres are closer than 70. Example: the bird at (200, 250,
	/// 0.1) and Barrel1 at (200, 250, -0.5) lie 0.6 apart, so the bird enters Barrel1 on the first
	/// frame's physics step.
	/// </summary>
	static GameObject Barrel(string name, int number, float x, float y, bool move)
	{
		GameObject o = Obj(name);
		o.transform.position = new Vector3(x, y, -0.5f);
		o.tag = "Barrel";
		Barrel b = o.AddComponent<Barrel>();
		b.Number = number;
		b.Move = move;
		b.MoveRate = 0.25f;
		Collider c = o.AddComponent<Collider>();
		c.isTrigger = true;
		c.radius = 50;
		o.AddComponent<Renderer>();
		o.AddComponent<tk2dSpriteAnimator>().DefaultClip = Shoot;
		return o;
	}

	static void BuildGame()
	{
		GameHandler g = Obj("GameHandler").AddComponent<GameHandler>();
		Barrel("Barrel1", 1, 200, 250, false);
		Barrel("Barrel2", 2, 635, 300, false);
		// The prefab barrels sit at the origin with number 0 and leave the scene, so
		// FindGameObjectsWithTag("Barrel") finds only Barrel1 and Barrel2.
		g.BarrelPrefab = Engine.Prefab(Barrel("Barrel", 0, 0, 0, false));
		g.BarrelMovePrefab = Engine.Prefab(Barrel("BarrelMove", 0, 0, 0, true));
		GameObject score = Obj("Score");
		ScoreHandler s = score.AddComponent<ScoreHandler>();
		s.text = Text("ScoreText", score);
		s.livesText = Text("LivesText", score);
		// Prefab also removes the two text children recursively, so they leave the scene with
		// their parent.
		g.ScorePrefab = Engine.Prefab(score);

		GameObject bird = Obj("Bird");
		bird.transform.position = new Vector3(200, 250, 0.1f);
		g.bird = bird.AddComponent<Bird>();
		bird.AddComponent<Rigidbody>();
		bird.AddComponent<Collider>().radius = 20;
		bird.AddComponent<Renderer>();
		// The timer's text is hidden at first, so Show skips it until something enables its
		// renderer.
		g.bird.timer = Text("BarrelTimer").gameObject.AddComponent<BarrelTimer>();
		g.bird.timer.renderer.enabled = false;
		GameObject fireLine = Obj("FireLine");
		fireLine.AddComponent<Renderer>().enabled = false;
		// The bird and GameHandler hold the same hidden sprite; Show lists it only once its
		// renderer is enabled.
		g.bird.FireLine = g.FireLine = fireLine.AddComponent<tk2dSprite>();

		GameObject cam = Obj("Main Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		// The tag lets Camera.main find this camera and makes Show print a camera line.
		cam.tag = "MainCamera";
		g.camera = cam.AddComponent<Camera>();
		CameraFollow follow = cam.AddComponent<CameraFollow>();
		follow.Target = bird.transform;
		follow.Offset = new Vector2(-200, 0);
		g.Background = Obj("Background");
		g.Background.AddComponent<Renderer>();
		g.TapAnim = Obj("TapAnim");
		g.TapAnim.AddComponent<SpritePulse>();

		// The labels and buttons are children, so deactivating the menu hides them from Find and
		// Show through activeInHierarchy.
		GameObject over = Obj("GameOverMenu");
		g.GameOverMenu = over.AddComponent<UISprite>();
		over.AddComponent<UITweener>();
		Label("LabelScore", over);
		Label("LabelHighScore", over);
		Button("Replay", g.OnReplay, over);
		Button("Menu", g.OnMenu, over);
		Button("Tweet", g.OnTweet, over);
		Button("Facebook", g.OnFacebook, over);
	}
}
