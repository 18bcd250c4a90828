/*
 * Builds the game's two scenes in code and registers them in Engine.Scenes by build index, so
 * Register must run before Application.LoadLevel can open either one. Game makes every object
 * under "UI Root" and wires each script field that is set here to objects made in the same call.
 * The names passed to Make, Sprite, Label and Button are the names that Host commands and the
 * tests look objects up by, so renaming one breaks those lookups. The three falling shapes are
 * built and then taken out of the scene, so only copies of them ever fall.
 */
using UnityEngine;

/// <summary>
/// Builds the game's two scenes in code, wiring every field the scripts read, as the scene files
/// would; the scene files themselves are not part of the project.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Plain colours, alpha 1 unless given; faint is white at alpha 0.3 and becomes the extra-life
	/// hearts' a_alpha, the colour the tests expect on a spent heart.
	/// </summary>
	static readonly Color red = new Color(1, 0, 0);
	static readonly Color green = new Color(0, 1, 0);
	static readonly Color blue = new Color(0, 0, 1);
	static readonly Color white = new Color(1, 1, 1);
	static readonly Color grey = new Color(0.5f, 0.5f, 0.5f);
	static readonly Color faint = new Color(1, 1, 1, 0.3f);

	public static void Register () {
		// Clearing first keeps the list at two entries when Register runs again, as it does in
		// every test's Begin, so build index 0 stays Menu and 1 stays Game.
		Engine.Scenes.Clear();
		Engine.Scenes.Add(Menu);
		Engine.Scenes.Add(Game);
	}

	/// <summary>Scene 0: opens the game at once.</summary>
	static void Menu () {
		Make("StartGame", null).AddComponent<StartGame>();
	}

	/// <summary>Scene 1: the game, its powers, shop, challenges and settings.</summary>
	static void Game () {
		GameObject cam = Make("Camera", null, 0, 0, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>().clip = Clip("Ambience", 60);
		// Tagged "Music"; the restart test expects exactly this one object with that tag after a
		// reload. The clip lengths of 30, 40 and 50 s are what the music test runs past.
		Music music = Make("Music", null, 0, 0, "Music").AddComponent<Music>();
		music.SoundClip = new AudioClip[] { Clip("Track1", 30), Clip("Track2", 40), Clip("Track3", 50) };
		Make("Adv", null, 0, 0, "Adv").AddComponent<AdmobMIRETRA>();
		Transform root = Make("UI Root", null).transform;

		// The block sits three parents below the object whose animation shakes on a wrong hit.
		Transform shake = Make("Shake", root).transform;
		shake.gameObject.AddComponent<Animation>();
		Transform holder = Make("Holder", shake).transform;
		Scroll scroll = holder.gameObject.AddComponent<Scroll>();
		scroll.leftPivot = Make("LeftPivot", holder, -200).transform;
		scroll.rightPivot = Make("RightPivot", holder, 200).transform;
		// 550 is what the Sense slider's starting value 0.5 gives between sens.min 300 and
		// sens.max 800 (300 + 0.5 × 500); sliding to 1 gives 800, as the swipe test expects.
		scroll.speed = 550;
		scroll.minY = -1000;
		scroll.maxY = 1000;
		// Body is an extra level between Holder and the block. The block gets a Collider because
		// Host.Hit refuses hits while that collider is off.
		GameObject block = Sprite("Block", Make("Body", holder).transform, white, 0, -400);
		block.AddComponent<Collider>();
		block.AddComponent<AudioSource>();
		Player pl = block.AddComponent<Player>();
		pl.speed = 5;
		pl.a_plus = 0.1f;
		// Red, green, blue in this order: the tests map the shape colour names "Red", "Green",
		// "Blue" to these by index.
		pl.colors = new Color[] { red, green, blue };
		pl.On_Off = new Color[] { white, grey, white };
		pl.LevelUP = Clip("LevelUp", 1);
		pl.GameOver = Clip("GameOver", 2);
		pl.Hit = Clip("Hit", 0.5f);
		pl.Current = Make("Current", shake, 0, 75);
		pl.CurrentSprite = Sprite("CurrentSprite", pl.Current.transform, white);
		pl.LevelUp = Sprite("LevelUp", shake, white).GetComponent<UISprite>();
		pl.points = Make("Points", shake).AddComponent<ParticleSystem>();
		pl.score = Tween(Label("Score", root, "0", -250, 600));
		pl.level = Tween(Label("Level", root, "1", 250, 600));
		pl.Maxlvl = 50;
		// 49 rows for Maxlvl 50, indexes 0 to 48, each built with its type's field defaults. The
		// tests expect levels past the last row to keep the timing of diff[Maxlvl - 2].
		pl.diff = new Player.Levels_Difficult[pl.Maxlvl - 1];
		for (int i = 0; i < pl.diff.Length; i++)
			pl.diff[i] = new Player.Levels_Difficult();

		// Spawn starts with the timing of Player's first difficulty row.
		GameObject spawnObj = Make("Spawn", shake);
		Spawn spawn = spawnObj.AddComponent<Spawn>();
		spawn.min_obj_on_Spawner = 1;
		spawn.max_obj_on_Spawner = 3;
		spawn.minT_Change_Spawner = 0.43f;
		spawn.maxT_Change_Spawner = 1.25f;
		spawn.minT_obj_spwn = 0.98f;
		spawn.maxT_obj_spwn = 1.07f;
		pl.spawn = spawn;
		// Each shape's col string pairs with the colour of the same index in pl.colors, and its
		// burst child gets the same colour.
		GameObject[] shapes = { Shape("Square", "Red", "boomR", red), Shape("Circule", "Green", "boomG", green), Shape("Triangle", "Blue", "boomB", blue) };
		// Left and right spawners sit at x -300 and 300, two top ones at x -100 and 100 and y 600.
		// The spawner test checks that shapes at x ±300 are pushed toward the middle.
		spawn.Left = Spawner("LeftS", spawnObj, -300, 300, shapes);
		spawn.Right = Spawner("RightS", spawnObj, 300, 300, shapes);
		spawn.Top = Spawner("TopS1", spawnObj, -100, 600, shapes);
		spawn.Top1 = Spawner("TopS2", spawnObj, 100, 600, shapes);

		GameObject panel = Make("Panel", root);
		pl.Panel = panel;
		pl.scoreLose = Label("ScoreLose", panel.transform, "");
		pl.Hscore = Label("Hscore", panel.transform, "");
		pl.Reward = Label("Reward", panel.transform, "");
		Restart restart = Button("Restart", panel.transform).AddComponent<Restart>();
		restart.pl = pl;
		// Deactivated last, after its labels and Restart are wired. While the scene is built the
		// engine defers every Awake, and afterwards it awakens only active objects, so no script
		// under Panel gets Awake until the panel is shown.
		panel.SetActive(false);

		Transform powers = Make("PowersPanel", root, 0, -600).transform;
		pl.PowersPanel = powers.gameObject;
		ChangeLvl change = Button("ChangeLvl", powers).AddComponent<ChangeLvl>();
		change.pl = pl;
		change.Pow = "ChangeLvl";
		// enabled and disabled here are Color members of the power scripts, which hide
		// Behaviour.enabled. The bool the engine checks before Start and Update is left untouched.
		change.enabled = white;
		change.disabled = grey;
		Magnet magnet = Button("Magnet", powers).AddComponent<Magnet>();
		magnet.pl = pl;
		magnet.Pow = "Magnet";
		magnet.duration = 5;
		magnet.bg = Sprite("MagnetBg", powers, grey);
		magnet.enabled = white;
		magnet.disabled = grey;
		magnet.mag = magnet.gameObject.AddComponent<FollowPlayer>();
		magnet.mag.pl = pl;
		magnet.mag.speed = 2;
		// This is FollowPlayer's real Behaviour.enabled. Off, its Update does not run, so shapes
		// are drawn toward the block only once a Magnet tap turns it on for the power's duration.
		magnet.mag.enabled = false;
		SlowMotion slow = Button("SlowMotion", powers).AddComponent<SlowMotion>();
		slow.pl = pl;
		slow.Pow = "SlowMotion";
		slow.duration = 5;
		slow.bg = Sprite("SlowMotionBg", powers, grey);
		slow.enabled = white;
		slow.disabled = grey;
		x2 doubler = Button("x2", powers).AddComponent<x2>();
		doubler.pl = pl;
		doubler.Pow = "x2";
		doubler.duration = 5;
		doubler.bg = Sprite("x2Bg", powers, grey);
		doubler.enabled = white;
		doubler.disabled = grey;
		ExtraLifes hearts = Make("Hearts", powers).AddComponent<ExtraLifes>();
		// "ExtraLife" is the same key as the shop row's Pow and the PlayerPrefs count the tests
		// read.
		hearts.Pow = "ExtraLife";
		hearts.a_norm = white;
		hearts.a_alpha = faint;
		hearts.hearts = new UISprite[3];
		for (int i = 0; i < 3; i++)
			hearts.hearts[i] = Sprite("Heart" + (i + 1), hearts.transform, white).GetComponent<UISprite>();
		pl.ex_l = hearts;

		Transform shop = Make("Shop", root).transform;
		// Each row's pow must match a power's Pow string and its PlayerPrefs key. The cost is the
		// first price: the tests see ExtraLife go 30, 50, 65 with a max of 3.
		Shop(shop, "ExtraLife", 30, 3, hearts);
		Shop(shop, "ChangeLvl", 20, 3, hearts);
		Shop(shop, "Magnet", 15, 3, hearts);
		Shop(shop, "SlowMotion", 15, 3, hearts);
		Shop(shop, "x2", 15, 3, hearts);

		Transform goals = Make("Challenges", root).transform;
		I_PX_Achiv hits = Label("Hits", goals, "").gameObject.AddComponent<I_PX_Achiv>();
		// Stage 1 targets: 29 hits, level 2 and a best score of 40. The stage test expects 29 / 58
		// hits and 40 / 160 best once all three are met.
		hits.total = 29;
		hits.on = Sprite("HitsOn", goals, white);
		hits.off = Sprite("HitsOff", goals, grey);
		hits.chalangeLabel = Label("HitsGoal", goals, "");
		Reach_12_lvl_Achiv reach = Label("Reach", goals, "").gameObject.AddComponent<Reach_12_lvl_Achiv>();
		reach.lvl_max = 2;
		reach.on = Sprite("ReachOn", goals, white);
		reach.off = Sprite("ReachOff", goals, grey);
		reach.chalangeLabel = Label("ReachGoal", goals, "");
		Score_Achiv best = Label("Best", goals, "").gameObject.AddComponent<Score_Achiv>();
		best.scr_max = 40;
		best.on = Sprite("BestOn", goals, white);
		best.off = Sprite("BestOff", goals, grey);
		best.chalangeLabel = Label("BestGoal", goals, "");
		Double_hit_Achiv twice = Make("DoubleHit", goals).AddComponent<Double_hit_Achiv>();
		twice.reward = 10;
		twice.on = new GameObject[] { Sprite("DoubleHitOn", goals, white) };
		twice.off = new GameObject[] { Sprite("DoubleHitOff", goals, grey) };
		// The "on" sprite starts inactive; the double-hit test expects it found after two quick
		// catches and a reload.
		twice.on[0].SetActive(false);
		Stages stages = Make("Stages", goals).AddComponent<Stages>();
		stages.reach = reach;
		stages.i_px = hits;
		stages.scr_a = best;
		stages.stage_label = Label("Stage", goals, "");
		stages.st_rw = Label("StageReward", goals, "");

		Scores scores = Make("Scores", root).AddComponent<Scores>();
		// The three best scores come from PlayerPrefs "_1" to "_3"; a missing one shows "0".
		scores._1 = Label("Best1", scores.transform, "");
		scores._2 = Label("Best2", scores.transform, "");
		scores._3 = Label("Best3", scores.transform, "");
		Label("Pixels", root, "").gameObject.AddComponent<pixels>();
		SoundOnOff sound = Button("SoundOnOff", root).AddComponent<SoundOnOff>();
		sound.cols = new Color[] { white, grey };
		GameObject sense = Make("Sense", root);
		// 0.5 is the slider's value before Sense runs; the reload test expects a saved value of 1
		// to replace it.
		sense.AddComponent<UIScrollBar>().scrollValue = 0.5f;
		Sense sens = sense.AddComponent<Sense>();
		sens.scr = scroll;
		sens.min = 300;
		sens.max = 800;
		Blick blick = Make("HintBlink", root).AddComponent<Blick>();
		blick.obj = Label("Hint", root, "Swipe to move").gameObject;
		// With 0.5 s the test finds the hint gone after 0.6 s and back after 1.1 s.
		blick.time = 0.5f;
		RotationObj spin = Sprite("Decor", root, white).AddComponent<RotationObj>();
		spin.Dirrection = new Vector3(0, 0, 1);
		// The test expects the z angle to grow by about 33 in 1.1 s (30 × 1.1).
		spin.speed = 30;
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to the parent; with a null
	/// parent they are world coordinates.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Sprite (string name, Transform parent, Color color, float x = 0, float y = 0) {
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<UISprite>().color = color;
		return go;
	}

	static UILabel Label (string name, Transform parent, string text, float x = 0, float y = 0) {
		UILabel label = Make(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Stores the starting scale and 1.2 times it; each Toggle of the TweenScale swaps between the
	/// two.
	/// </summary>
	static UILabel Tween (UILabel label) {
		TweenScale tween = label.gameObject.AddComponent<TweenScale>();
		tween.from = label.transform.localScale;
		tween.to = label.transform.localScale * 1.2f;
		return label;
	}

	/// <summary>
	/// Host.Click only taps objects whose Collider exists and is enabled, so every button gets one.
	/// </summary>
	static GameObject Button (string name, Transform parent) {
		GameObject go = Sprite(name, parent, white);
		go.AddComponent<Collider>();
		return go;
	}

	static AudioClip Clip (string name, float length) {
		return new AudioClip { name = name, length = length };
	}

	/// <summary>A falling shape kept out of the scene, with its burst child.</summary>
	static GameObject Shape (string name, string col, string boom, Color color) {
		// Tag "Obj" is how Host.Hit, Host.Show, FollowPlayer and the tests find falling shapes.
		// Engine.Prefab therefore takes the shape and its burst child out of the scene, or the
		// template itself would be found as a falling shape.
		GameObject go = Sprite(name, null, color);
		go.tag = "Obj";
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>();
		go.AddComponent<Obj>().col = col;
		GameObject burst = Make(boom, go.transform);
		burst.AddComponent<ParticleSystem>().startColor = color;
		burst.AddComponent<AudioSource>().clip = Clip("Pop", 0.3f);
		return Engine.Prefab(go);
	}

	static GameObject Spawner (string name, GameObject parent, float x, float y, GameObject[] shapes) {
		GameObject go = Make(name, parent.transform, x, y);
		go.AddComponent<Spawner>().Objs = shapes;
		return go;
	}

	static void Shop (Transform shop, string pow, int cost, int max, ExtraLifes hearts) {
		// The object names "Buy" + pow, "Buy" + pow + "Count" and "Buy" + pow + "Cost" are what
		// the click commands and tests address. The cost label starts as the cost followed by a
		// colon, e.g. "30:".
		GameObject go = Button("Buy" + pow, shop);
		Buy buy = go.AddComponent<Buy>();
		buy.Pow = pow;
		buy.cost = cost;
		buy.max = max;
		buy.ex_l = hearts;
		buy.sp = Sprite("Buy" + pow + "Icon", go.transform, white).GetComponent<UISprite>();
		buy.sp.gameObject.AddComponent<TweenScale>();
		buy.countLabel = Label("Buy" + pow + "Count", go.transform, "");
		buy.costLabel = Label("Buy" + pow + "Cost", go.transform, cost + ":");
	}
}
