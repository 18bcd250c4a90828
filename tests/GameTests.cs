/*
 * Plays the game through the host's scenes and commands, one xunit test per feature. Each test
 * first calls Fresh or Begin, which drops the previous scene, clears PlayerPrefs, seeds Random
 * and, in Begin, builds the game and keeps its Player in pl. Commands go through Host.Do, and the
 * Do helper fails the test on any reply, so a command that cannot be followed shows up as a
 * failure. Shape, Hit and Lift advance the game in frames of 0.016 s. Assertions read Player
 * fields, PlayerPrefs, Time and the objects Engine.Objects still lists.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game offers, played through the host's scenes and commands, then
/// the rules those rest on.
/// </summary>
public class GameTests {

	/// <summary>
	/// Set by Begin; Shape and Hit compare against pl.color, so both need a Begin first.
	/// </summary>
	Player pl;

	/// <summary>Drops the last scene, clears PlayerPrefs (then sets the given pairs) and seeds Random.</summary>
	static void Fresh (params object[] prefs) {
		// Reset must come before the Begin that builds the next scene. Seed 7 fixes Random's
		// sequence, so the shapes and timings a test meets repeat from run to run.
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = 7;
		// Prefs come as key, value pairs; each value must be a boxed int, and an odd count throws
		// IndexOutOfRangeException.
		for (int i = 0; i < prefs.Length; i += 2)
			PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
	}

	Player Begin (params object[] prefs) {
		Fresh(prefs);
		Host.Begin();
		return pl = Host.Find("Block").GetComponent<Player>();
	}

	static void Do (string line) {
		Assert.Equal("", Host.Do(line));
	}

	/// <summary>Plays until a shape of the block's colour (or, with match false, of another) falls.</summary>
	GameObject Shape (bool match) {
		// At most 6000 frames of 0.016 s, about 96 s of game time, before giving up.
		for (int i = 0; i < 6000; i++) {
			GameObject shape = Engine.Objects.Find(o => o.CompareTag("Obj") && (o.GetComponent<Obj>().col == pl.color) == match);
			if (shape != null)
				return shape;
			Do("run 0.016");
		}
		throw new Exception("no shape fell");
	}

	/// <summary>Lets such a shape strike the block and returns its colour.</summary>
	string Hit (bool match) {
		GameObject shape = Shape(match);
		// Naming the shape makes Host.Hit use exactly this one and not simply the oldest.
		Do("hit " + shape.name);
		return shape.GetComponent<Obj>().col;
	}

	/// <summary>Lifts the player by Player's own level change, in frames of their own.</summary>
	void Lift (int levels) {
		for (int i = 0; i < levels; i++) {
			Do("run 0.016");
			// The level change runs between two frames so that each level's own changes get a
			// frame to settle.
			pl.ChangeLevel(true);
			Do("run 0.016");
		}
	}

	static Color SpriteColor (string name) {
		return Host.Find(name).GetComponent<UISprite>().color;
	}

	static void Reload () {
		Application.LoadLevel(1);
		// 0.05 s is three frames of 1/60 s; the first one's Flush clears the old objects and
		// builds the scene again.
		Do("run 0.05");
	}

	[Fact]
	public void StartGameOpensTheGameScene () {
		Begin();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(Host.Find("StartGame"));
		Assert.Equal(75, pl.to.y);
	}

	[Fact]
	public void CatchScoresAndClimbsAndAMissTurnsTheBlock () {
		Begin();
		Hit(true);
		Assert.Equal(5, pl.cur_scr);
		// One catch takes to.y from 75 to 93 (+18) and the score to 5; the label shows it a few
		// frames later.
		Assert.Equal(93, pl.to.y);
		Do("run 0.05");
		Assert.Equal("5", pl.score.text);

		string col = Hit(false);
		// The miss then drops to.y by 90, from 93 to 3, turns the block to the missed shape's
		// colour and clears every falling shape.
		Assert.Equal(3, pl.to.y);
		Assert.Equal(col, pl.color);
		Assert.DoesNotContain(Engine.Objects, o => o.CompareTag("Obj"));
		Color c = pl.colors[Array.IndexOf(new[] { "Red", "Green", "Blue" }, col)];
		Assert.Equal(c, SpriteColor("Block"));
		Assert.Equal(c, SpriteColor("CurrentSprite"));
		Assert.Equal(c.g, pl.LevelUp.color.g);
		Assert.Equal(c, pl.points.startColor);
		// Both strikes count, the catch and the miss.
		Assert.Equal(2, PlayerPrefs.GetInt("total_px_hit"));
	}

	[Fact]
	public void ReachingTheTopLevelsUpOnce () {
		Begin();
		pl.to.y = 188;
		Do("run 0.1");
		Assert.Equal(2, pl.lvl);
		Do("run 1");
		for (int i = 0; i < 7; i++)
			Hit(true);
		// After the level-up to.y is back at 75, and seven catches of 18 give 75 + 7 × 18 = 201.
		Assert.Equal(201, pl.to.y);
		Do("run 0.016");
		Assert.Equal("3", pl.level.text);
		Assert.Equal(20 * 2 + 7 * 10 + 20 * 3, pl.cur_scr);
		Assert.Equal(pl.diff[2].maxT_obj_spwn, pl.spawn.maxT_obj_spwn);
		Assert.Equal(pl.diff[2].minT_Change_Spawner, pl.spawn.minT_Change_Spawner);
		Assert.DoesNotContain(Engine.Objects, o => o.CompareTag("Obj"));
		Assert.Equal(75, pl.to.y);
		Do("run 0.066");
		Assert.Equal(3, pl.lvl);
		Assert.Equal(pl.On_Off[0], SpriteColor("CurrentSprite"));

		// Past the last filled row of the table, the levels keep its timing.
		pl.lvl = pl.Maxlvl - 1;
		pl.to.y = 188;
		Do("run 0.1");
		Assert.Equal(pl.Maxlvl, pl.lvl);
		Assert.Equal(75, pl.to.y);
		Assert.Equal(pl.diff[pl.Maxlvl - 2].maxT_obj_spwn, pl.spawn.maxT_obj_spwn);
		pl.ChangeLevel(true);
		// ChangeLevel itself keeps counting past Maxlvl, here to 51.
		Assert.Equal(pl.Maxlvl + 1, pl.lvl);
	}

	[Fact]
	public void FallingToTheBottomEndsTheGameAndKeepsTheBest () {
		// A saved best of 10 is beaten by the 15 scored here, so "_1" becomes 15.
		Begin("_1", 10);
		Lift(2);
		Hit(true);
		Hit(false);
		Hit(false);
		Do("run 0.5");
		Assert.True(pl.Panel.activeSelf);
		Assert.False(pl.PowersPanel.activeSelf);
		Assert.Equal("2", pl.Reward.text);
		Assert.Equal(2, PlayerPrefs.GetInt("px_count"));
		Assert.Equal("15", pl.scoreLose.text);
		Assert.Equal(15, PlayerPrefs.GetInt("_1"));
		Assert.Equal("15", pl.Hscore.text);
		// Once the game ends the block's collider is off, so a further hit is refused.
		Assert.Equal("the block takes no hits now\n", Host.Do("hit"));
	}

	[Fact]
	public void AnExtraLifeIsSpentOnceThenTheGameEnds () {
		Begin("ExtraLife", 1);
		Assert.Equal(pl.ex_l.a_norm, pl.ex_l.hearts[0].color);
		Hit(false);
		Hit(false);
		Do("run 0.016");
		// The first two misses spend the one extra life: height back to 75, count 0 and the first
		// heart faded. The next two end the game.
		Assert.Equal(75, pl.to.y);
		Assert.Equal(0, PlayerPrefs.GetInt("ExtraLife"));
		Assert.Equal(pl.ex_l.a_alpha, pl.ex_l.hearts[0].color);
		Assert.False(pl.Panel.activeSelf);

		Hit(false);
		Hit(false);
		Do("run 0.016");
		Assert.True(pl.Panel.activeSelf);
	}

	[Fact]
	public void SpawnersTakeTurnsAndPushShapesSideways () {
		Begin();
		Do("run 12");
		var shapes = Engine.Objects.FindAll(o => o.CompareTag("Obj"));
		Assert.NotEmpty(shapes);
		// Exactly one of the four spawners is active at a time.
		Assert.Equal(1, (pl.spawn.Left_act ? 1 : 0) + (pl.spawn.Right_act ? 1 : 0) + (pl.spawn.Top_act ? 1 : 0) + (pl.spawn.Top1_act ? 1 : 0));
		Assert.True(shapes.Exists(o => o.transform.localPosition.x == -300));
		Assert.True(shapes.Exists(o => o.transform.localPosition.x == 300));
		foreach (GameObject o in shapes) {
			Assert.Equal(-10, o.GetComponent<UISprite>().depth);
			Assert.Equal(pl.spawn.transform, o.transform.parent);
			float push = o.rigidbody.velocity.x;
			if (o.transform.localPosition.x == -300)
				Assert.InRange(push, 10, 34);
			else if (o.transform.localPosition.x == 300)
				Assert.InRange(push, -34, -10);
			else
				Assert.InRange(push, -13, 12);
		}
	}

	[Fact]
	public void SwipesMoveTheHolderWithinItsLimitsAtTheSavedSpeed () {
		Begin();
		Transform holder = Host.Find("Holder").transform;
		Do("slide Sense 1");
		Do("run 0.016");
		Assert.Equal(800, holder.GetComponent<Scroll>().speed);
		Assert.Equal(1, PlayerPrefs.GetFloat("Sense"));
		Do("touch Began 100 0");
		Do("touch Moved 190 0");
		Assert.Equal(100, holder.localPosition.x, 2);
		Do("touch Moved 900 0");
		// A larger swipe stops at 170, and one the other way at -170.
		Assert.Equal(170, holder.localPosition.x);
		Do("touch Moved -2000 0");
		Assert.Equal(-170, holder.localPosition.x);

		Reload();
		Assert.Equal(1, Host.Find("Sense").GetComponent<UIScrollBar>().scrollValue);
	}

	[Fact]
	public void ExtraLivesCostMoreEachTimeUpToTheMax () {
		Begin("px_count", 200);
		for (int i = 0; i < 4; i++) {
			Do("click BuyExtraLife");
			Do("run 0.016");
		}
		// 200 − 30 − 50 − 65 = 55; the fourth click, past the max of 3, takes nothing.
		Assert.Equal(200 - 30 - 50 - 65, PlayerPrefs.GetInt("px_count"));
		Assert.Equal(3, PlayerPrefs.GetInt("ExtraLife"));
		Assert.Equal("3/3", Host.Find("BuyExtraLifeCount").GetComponent<UILabel>().text);
		Assert.Equal(pl.ex_l.a_norm, pl.ex_l.hearts[2].color);
	}

	[Fact]
	public void ABuyWithTooFewPointsChangesNothing () {
		Begin("px_count", 40);
		Do("click BuyExtraLife");
		Do("run 0.016");
		// After one buy at 30 from 40 the price shows 50 and the 10 left is too little for either
		// button.
		Assert.Equal("50:", Host.Find("BuyExtraLifeCost").GetComponent<UILabel>().text);
		Do("click BuyExtraLife");
		Do("click BuyMagnet");
		Assert.Equal(10, PlayerPrefs.GetInt("px_count"));
		Assert.Equal(1, PlayerPrefs.GetInt("ExtraLife"));
		Assert.Equal(0, PlayerPrefs.GetInt("Magnet"));
		Assert.Equal("1/3", Host.Find("BuyExtraLifeCount").GetComponent<UILabel>().text);
	}

	[Fact]
	public void LevelSkipLocksForFiveLevelsAndHidesWhenSpent () {
		Begin("ChangeLvl", 2);
		// A tap in the frame of a catch, or of a miss, does not find the shapes they removed.
		Hit(true);
		Do("click ChangeLvl");
		Assert.Equal(2, pl.lvl);
		Assert.Equal("2", pl.level.text);
		Assert.Equal(75, pl.to.y);
		Assert.Equal(1, PlayerPrefs.GetInt("ChangeLvl"));
		Do("run 0.016");
		Assert.Equal("ChangeLvl takes no taps now\n", Host.Do("click ChangeLvl"));
		Lift(3);
		Assert.Equal("ChangeLvl takes no taps now\n", Host.Do("click ChangeLvl"));
		Lift(1);
		Hit(false);
		Do("click ChangeLvl");
		// Lift(3) then Lift(1) take the level from 2 to 6, still locked after the first three; the
		// miss and the skip take it to 7.
		Assert.Equal(7, pl.lvl);
		Assert.Equal(75, pl.to.y);
		Do("run 0.016");
		// With the count spent the button's object is no longer active, so Find returns null.
		Assert.Null(Host.Find("ChangeLvl"));
	}

	[Fact]
	public void MagnetDrawsShapesOfTheBlocksColourForItsDuration () {
		Begin("Magnet", 2);
		FollowPlayer mag = Host.Find("Magnet").GetComponent<FollowPlayer>();
		Do("click Magnet");
		Assert.True(mag.enabled);
		Transform shape = Shape(true).transform;
		float before = Math.Abs(shape.position.x - pl.transform.position.x);
		Do("run 0.2");
		Assert.True(Math.Abs(shape.position.x - pl.transform.position.x) < before);
		Do("run 5");
		Assert.False(mag.enabled);
		Assert.False(Host.Find("Magnet").collider.enabled);
	}

	[Fact]
	public void SlowMotionHalvesTheSpeedForItsDuration () {
		Begin("SlowMotion", 1);
		Do("click SlowMotion");
		Assert.Equal(0.5f, Time.timeScale);
		Do("run 9");
		// 9 s at half speed is 4.5 s of game time, still under the 5 s duration; 2 more seconds
		// reach 5.5 s.
		Assert.Equal(0.5f, Time.timeScale);
		Do("run 2");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PowersEndAlsoWhenOneFrameStepsPastTheEndOfTheTimer () {
		// Durations of 0.2 s fall between frame ends of 1/60 s, so the last frame carries the
		// timer past zero.
		Begin("Magnet", 1, "SlowMotion", 1, "x2", 1);
		Magnet magnet = Host.Find("Magnet").GetComponent<Magnet>();
		magnet.duration = 0.2f;
		Host.Find("SlowMotion").GetComponent<SlowMotion>().duration = 0.2f;
		Host.Find("x2").GetComponent<x2>().duration = 0.2f;
		Do("click Magnet");
		Do("click SlowMotion");
		Do("click x2");
		Do("run 1");
		Assert.False(magnet.mag.enabled);
		Assert.Equal(1, Time.timeScale);
		// "Multiply" back at 1 shows double scoring has ended.
		Assert.Equal(1, PlayerPrefs.GetInt("Multiply"));
	}

	[Fact]
	public void DoubleScoreDoublesCatchesForItsDurationThenLocksForFiveLevels () {
		Begin("x2", 2);
		Lift(2);
		Hit(true);
		// At level 3 a catch is worth 15 and 18 of height; under x2 the next one gives 30 and 36.
		Assert.Equal(15, pl.cur_scr);
		Assert.Equal(93, pl.to.y);
		GameObject shape = Shape(true);
		Do("click x2");
		Do("hit " + shape.name);
		Assert.Equal(15 + 30, pl.cur_scr);
		Assert.Equal(93 + 36, pl.to.y);
		// 5.5 s outlasts the 5 s duration, so the following catch is back to 15 and 18.
		Do("run 5.5");
		Hit(true);
		Assert.Equal(15 + 30 + 15, pl.cur_scr);
		Assert.Equal(93 + 36 + 18, pl.to.y);
		Lift(4);
		Assert.Equal("x2 takes no taps now\n", Host.Do("click x2"));
		Lift(1);
		Do("click x2");
		Assert.Equal(2, PlayerPrefs.GetInt("Multiply"));
	}

	[Fact]
	public void StagesAdvanceOnlyWhenAllThreeChallengesAreMet () {
		// Hits and level targets are met by the saved values; the best score is not until "_1"
		// reaches 40.
		Begin("total_px_hit", 29, "Lvl_Max", 2);
		Do("run 0.05");
		Assert.Equal("STAGE 1", Host.Find("Stage").GetComponent<UILabel>().text);
		Assert.Equal("29 / 29", Host.Find("Hits").GetComponent<UILabel>().text);
		Assert.NotNull(Host.Find("HitsOn"));
		Assert.Null(Host.Find("BestOn"));

		PlayerPrefs.SetInt("_1", 40);
		Do("run 0.05");
		Assert.Equal("STAGE 2", Host.Find("Stage").GetComponent<UILabel>().text);
		Assert.Equal(2, PlayerPrefs.GetInt("px_count"));
		Assert.Equal("29 / 58", Host.Find("Hits").GetComponent<UILabel>().text);
		Assert.Equal("40 / 160", Host.Find("Best").GetComponent<UILabel>().text);
		Assert.Null(Host.Find("HitsOn"));
	}

	[Fact]
	public void TwoQuickCatchesPayTheDoubleHitRewardOnce () {
		Begin();
		// Waits for two falling shapes of the block's colour so that both catches come in quick
		// succession.
		while (Engine.Objects.FindAll(o => o.CompareTag("Obj") && o.GetComponent<Obj>().col == pl.color).Count < 2)
			Do("run 0.1");
		Hit(true);
		Hit(true);
		Do("run 0.016");
		Reload();
		Assert.Equal(10, PlayerPrefs.GetInt("px_count"));
		Assert.NotNull(Host.Find("DoubleHitOn"));
		Reload();
		// A second reload pays nothing more, so the reward of 10 is paid once.
		Assert.Equal(10, PlayerPrefs.GetInt("px_count"));
	}

	[Fact]
	public void ScoresAndPointsShowWhatIsSaved () {
		Begin("_1", 120, "_2", 80, "px_count", 33);
		Assert.Equal("120", Host.Find("Best1").GetComponent<UILabel>().text);
		Assert.Equal("80", Host.Find("Best2").GetComponent<UILabel>().text);
		Assert.Equal("0", Host.Find("Best3").GetComponent<UILabel>().text);
		Assert.Equal("33", Host.Find("Pixels").GetComponent<UILabel>().text);
	}

	[Fact]
	public void RestartReloadsWithOneMusicPlayerAndAsksForABanner () {
		Fresh();
		// Engine.Reset inside Fresh sets the platform to LinuxPlayer, so Android must be set after
		// Fresh and before the scene is built.
		Application.platform = RuntimePlatform.Android;
		Host.Begin();
		pl = Host.Find("Block").GetComponent<Player>();
		GameObject music = Host.Find("Music");
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The console is captured to count banner requests and is restored in finally, so a
		// failing step cannot leave later tests writing into this buffer.
		Console.SetOut(output);
		try {
			Hit(true);
			Hit(false);
			Hit(false);
			Do("run 0.05");
			Do("click Restart");
			Do("run 0.05");
		}
		finally {
			Console.SetOut(console);
		}
		// One catch of 5 is the saved best after the loss.
		Assert.Equal(5, PlayerPrefs.GetInt("_1"));
		Assert.NotSame(pl, Host.Find("Block").GetComponent<Player>());
		Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("Music"));
		Assert.True(music.audio.isPlaying);
		// One banner request for each of the two loads of the game scene.
		Assert.Equal(2, output.ToString().Split("banner requested").Length - 1);
	}

	[Fact]
	public void SoundSwitchesOffAndTheChoiceIsAppliedAtStart () {
		Begin();
		SoundOnOff sound = Host.Find("SoundOnOff").GetComponent<SoundOnOff>();
		Do("click SoundOnOff");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, NGUITools.soundVolume);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(sound.cols[1], SpriteColor("SoundOnOff"));
		// Volume is put back by hand so the reload shows that the saved choice mutes it again.
		AudioListener.volume = 1;
		Reload();
		Assert.Equal(0, AudioListener.volume);
		Do("click SoundOnOff");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, NGUITools.soundVolume);
		Assert.Equal(sound.cols[0], SpriteColor("SoundOnOff"));
	}

	[Fact]
	public void MusicPlaysTheNextClipAndFollowsTheOption () {
		Begin();
		GameObject music = Host.Find("Music");
		int changes = 0;
		for (int i = 0; i < 6; i++) {
			AudioClip before = music.audio.clip;
			Assert.True(music.audio.isPlaying);
			// Runs 0.1 s past the current clip's end, so every pass reaches an end.
			Do("run " + (before.length - music.audio.time + 0.1f));
			changes += before == music.audio.clip ? 0 : 1;
		}
		// A clip picked twice in a row is picked again once, so most ends change the clip.
		Assert.InRange(changes, 4, 6);
		PlayerPrefs.SetInt("Option_Music", 0);
		music.GetComponent<Music>().Check();
		Assert.False(music.audio.isPlaying);
		PlayerPrefs.SetInt("Option_Music", 1);
		music.GetComponent<Music>().Check();
		Assert.True(music.audio.isPlaying);
	}

	[Fact]
	public void HintBlinksAndDecorationSpins () {
		Begin();
		Transform decor = Host.Find("Decor").transform;
		float angle = decor.localEulerAngles.z;
		Do("run 0.6");
		Assert.Null(Host.Find("Hint"));
		Do("run 0.5");
		Assert.NotNull(Host.Find("Hint"));
		// 0.6 + 0.5 = 1.1 s at 30 per second is 33, checked to one decimal place.
		Assert.Equal(30 * 1.1f, decor.localEulerAngles.z - angle, 1);
	}
}
