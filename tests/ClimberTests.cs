using System.Collections.Generic;
using System.Linq;
using pumpkin.display;
using UnityEngine;
using Xunit;
using static Play;

public class ClimberTests
{
	/// <summary>
	/// xUnit builds a new instance for each test method, so each test gets its own freshly loaded
	/// climber scene.
	/// </summary>
	readonly Host host = new Host("climber", 1);

	void StartRun ()
	{
		host.Run("press ButtonStateGame");
		// One frame after the press gives the first Game frame time to run, so callers can look
		// for spawned objects straight away.
		host.Run("wait 1");
	}

	[Fact]
	public void RunGoesFromHomeThroughScoreAndDeathToTheResultAndBackHome ()
	{
		// A fresh scene opens on Home with no window and gameStatus 0; pressing the game button
		// switches to Game with the Help window at once, before any frame runs.
		Assert.Equal(("Home", "", 0), (Dconf.state, Dconf.window, Dconf.gameStatus));
		host.Run("press ButtonStateGame");
		Assert.Equal(("Game", "Help", 1), (Dconf.state, Dconf.window, Dconf.gameStatus));
		Assert.True(GameObject.Find("Tap"));
		host.Run("tap");
		Assert.Equal(("Jump", "Score"), (Dconf.playerAction, Dconf.window));
		Assert.NotEmpty(Named("ScoreColl"));

		// Tapping every 15 frames keeps the player climbing until it dies, and the captured log
		// keeps every sound played on the way.
		string log = Logged(() => Until(host, () => Dconf.playerAction == "Dead", tapEvery: 15));
		Assert.True(Dconf.score >= 2);
		// The score chime rises in pitch with each point, 1 then 1.1, which is why the score must
		// reach at least 2.
		Assert.Contains("powerup04 volume 0.6 pitch 1\n", log);
		Assert.Contains("powerup04 volume 0.6 pitch 1.1\n", log);
		// The damage sound is the last line printed before the Dead state, and the monster is
		// placed 1920 below the player on that frame.
		Assert.EndsWith("Damage1 volume 0.6 pitch 1\n", log);
		Assert.Equal(Position("_Player").y - 1920, Position("Monster").y);

		Until(host, () => Dconf.window == "Result");
		Assert.Equal("GameOver", Dconf.playerAction);
		// By the time Result shows, the monster has risen more than 2200 above the player.
		Assert.True(Position("Monster").y > Position("_Player").y + 2200);
		// The label that is not in use is parked at y 1900, off the screen, while the shown one
		// sits at 190; a first run is always a new best.
		Assert.Equal(new Vector3(0, 190, 0), GameObject.Find("LabelNewBestScore").transform.localPosition);
		Assert.Equal(new Vector3(0, 1900, 0), GameObject.Find("LabelBestScore").transform.localPosition);
		host.Run("wait 1");
		// One frame after Result, score colliders and enemies are gone but the monster stays.
		Assert.Empty(Named("ScoreColl").Concat(Named("EnemyA")).Concat(Named("EnemyB")));
		Assert.Single(Named("Monster"));

		host.Run("press ButtonStateHome");
		host.Run("wait 1");
		Assert.Equal(("Home", "", 0, "Default"), (Dconf.state, Dconf.window, Dconf.gameStatus, Dconf.playerAction));
		Assert.Equal(new Vector3(0, -460, 0), Position("_Player"));
		Assert.Equal(0, Position("Main Camera").y);
		Assert.Empty(Named("Monster"));
		Assert.Single(Named("Earth"));
	}

	[Fact]
	public void LevelsFollowTheTableThenPickAtRandom ()
	{
		StartRun();
		Dictionary<int, string> levels = new Dictionary<int, string>();
		for (int frame = 0; frame < 50; frame++)
		{
			// Each enemy's level is its y divided by 480, so y 960 counts as level 2, and the
			// first six characters of its name give its kind.
			foreach (GameObject enemy in Named("Enemy")) levels[(int) enemy.transform.position.y / 480] = enemy.name.Substring(0, 6);
			// Moving the player to y 20000 on the first frame makes the levels keep spawning
			// upward over the remaining 49 frames.
			if (frame == 0) GameObject.Find("_Player").transform.position = new Vector3(0, 20000, 0);
			host.Run("wait 1");
		}
		int top = levels.Keys.Max();
		// Spawning stays 2000 to 2480 above the player; for example, a top level of 46 gives 22080
		// - 20000 = 2080.
		Assert.InRange(top * 480 - Position("_Player").y, 2000, 2480);
		Assert.Equal(Enumerable.Range(1, top), levels.Keys.OrderBy(l => l));
		Assert.Equal(new[] { "EnemyB", "EnemyB", "EnemyA", "EnemyB", "EnemyB", "EnemyA" }, Enumerable.Range(1, 6).Select(l => levels[l]));
		// Levels 7 to 46 must all exist for this lookup, and past the fixed table of six both
		// kinds appear.
		Assert.Equal(2, Enumerable.Range(7, 40).Select(l => levels[l]).Distinct().Count());
		// The sum holds only if each level adds one score collider that is removed when it is
		// scored.
		Assert.Equal(top, Named("ScoreColl").Length + Dconf.score);
	}

	void PlayToResult (int score)
	{
		// Pressing Home first lets this be called again after an earlier result.
		host.Run("press ButtonStateHome");
		StartRun();
		// The run ends at the target score or at death, whichever comes first.
		Until(host, () => Dconf.score == score || Dconf.playerAction == "Dead", tapEvery: 15);
		Until(host, () => Dconf.window == "Result");
	}

	[Fact]
	public void ResultShowsTheNewBestOnlyWhenTheScoreBeatsTheBest ()
	{
		PlayToResult(1);
		Assert.Equal((1, 1), (Dconf.score, Dconf.isNewBest));
		PlayToResult(1);
		// An equal score is not a new best, so the two labels swap their places.
		Assert.Equal((1, 0), (Dconf.score, Dconf.isNewBest));
		Assert.Equal(new Vector3(0, 190, 0), GameObject.Find("LabelBestScore").transform.localPosition);
		Assert.Equal(new Vector3(0, 1900, 0), GameObject.Find("LabelNewBestScore").transform.localPosition);
	}

	[Fact]
	public void FallingMoreThan480BelowTheCameraKills ()
	{
		StartRun();
		host.Run("tap");
		float lastGap = 0;
		Until(host, () =>
		{
			if (Dconf.playerAction == "Dead") return true;
			// The gap is taken on every frame before death, so lastGap is the last value seen
			// while still alive.
			lastGap = Position("Main Camera").y - Position("_Player").y;
			return false;
		});
		// Death comes once the player falls 480 below the camera; the last live gap lies just
		// under that.
		Assert.InRange(lastGap, 440, 480);
		Assert.Equal(Position("_Player").y - 1920, Position("Monster").y);
		host.Run("wait 3");
		// Over the frames after death the player drifts off the centre line.
		Assert.NotEqual(0, Position("_Player").x);
		Until(host, () => Dconf.window == "Result");
		Assert.Single(Named("Monster"));
		// Switching to any window other than Result removes the monster on the next frame.
		Dconf.ChangeWindow("Help");
		host.Run("wait 1");
		Assert.Empty(Named("Monster"));
	}

	[Fact]
	public void EarthRisesToZeroAndGoes320BelowThePlayer ()
	{
		// On Home, Earth rises over twenty frames and settles at y 0.
		host.Run("wait 20");
		Assert.Equal(0, Position("Earth").y);
		StartRun();
		host.Run("wait 15");
		Assert.Single(Named("Earth"));
		// Earth stays while the player is 319 above it and is removed at 320.
		GameObject.Find("_Player").transform.position = new Vector3(0, 319, 0);
		host.Run("wait 1");
		Assert.Single(Named("Earth"));
		GameObject.Find("_Player").transform.position = new Vector3(0, 320, 0);
		host.Run("wait 1");
		Assert.Empty(Named("Earth"));
	}

	static List<string> Labels (Host host, MovieClip clip, int frames)
	{
		List<string> labels = new List<string>();
		// The label is read before each frame runs, so the first entry comes from the current
		// frame.
		for (int i = 0; i < frames; i++, host.Run("wait 1")) labels.Add(clip.currentLabel);
		return labels;
	}

	[Fact]
	public void MonsterEatsAndEveryEndLabelLoopsBackToItsLabel ()
	{
		StartRun();
		host.Run("tap");
		Until(host, () => Dconf.playerAction == "Dead");
		host.Run("wait 1");
		MovieClip monster = Get<MovieClipBehaviour>("Monster/Swf").movieClip;
		List<string> eating = Labels(host, monster, 45);
		List<string> dying = Labels(host, Dconf.mc_player1, 45);
		Assert.Equal(new[] { "eat", "eat_end" }, eating.Distinct().OrderBy(l => l));
		Assert.Equal(new[] { "dead", "dead_end" }, dying.Distinct().OrderBy(l => l));
		// Within the 45 frames the player's dead_end label shows exactly twice, so dead loops back
		// after reaching its end.
		Assert.Equal(2, dying.Count(l => l == "dead_end"));
	}

	[Fact]
	public void PlayerSpriteNarrowsOnFrames12To18 ()
	{
		StartRun();
		int narrowSprite = 0, narrowPlayer = 0;
		for (int frame = 0; frame < 40; frame++)
		{
			host.Run("wait 1");
			float sprite = GameObject.Find("_Player/Swf").transform.localScale.x, player = GameObject.Find("_Player").transform.localScale.x;
			Assert.Contains(sprite, new[] { 0.8f, 1f });
			Assert.Contains(player, new[] { 54f, 60f });
			if (sprite < 1) narrowSprite++;
			if (player < 60) narrowPlayer++;
		}
		// The sprite's 0.8 scale and the player's 54 scale show on the same number of frames, 14
		// out of 40.
		Assert.Equal((14, 14), (narrowSprite, narrowPlayer));
	}

	[Fact]
	public void UiPrefabsLoadWhenShownInTheirPlacesAndGoWhenHidden ()
	{
		GameObject title = GameObject.Find("Title");
		Assert.Equal(GameObject.Find("_StateHome").transform, title.transform.parent);
		Assert.Equal(new Vector3(0, 300, 0), title.transform.localPosition);
		Assert.Equal(new Vector3(0, 200, 0), GameObject.Find("LabelBestScore").transform.localPosition);
		Assert.Equal(Vector3.zero, GameObject.Find("ButtonStateGame").transform.localPosition);
		StartRun();
		// A destroyed GameObject converts to false, so the title is gone once the game starts.
		Assert.False(title);
		Assert.Equal(new Vector3(16, 150, 0), GameObject.Find("_WindowHelp/Tap").transform.localPosition);
		host.Run("tap");
		host.Run("wait 1");
		// The Tap prefab under the Help window is removed one frame after the first tap.
		Assert.Empty(Named("Tap"));
	}

	/// <summary>
	/// Presses a button, runs one frame and returns what was printed during both.
	/// </summary>
	string PressAndRunAFrame (string button) => Logged(() => { host.Run("press " + button); host.Run("wait 1"); });

	[Fact]
	public void HomeButtonsRaiseTheirRequests ()
	{
		Assert.Contains("leaderboard: connect\nleaderboard: report score\nleaderboard: show\n", PressAndRunAFrame("ButtonStateRanking"));
		string share = PressAndRunAFrame("ButtonStateNativeShare");
		Assert.Contains("native share: screenshot\n", share);
		Assert.DoesNotContain("leaderboard", share);
		string[] walls = { "gamefeat: show wall", "applipromotion: show wall" };
		// Each press opens one of two walls; Single fails if neither or both are printed, and six
		// presses are expected to show both.
		string[] shown = Enumerable.Range(0, 6).Select(_ => walls.Single(PressAndRunAFrame("ButtonStateRecommendGame").Contains)).ToArray();
		Assert.Equal(walls, shown.Distinct().OrderByDescending(w => w));
		Assert.Contains("Application.OpenURL: https://play.google.com/store/search?q=Example%20Studio\n", PressAndRunAFrame("ButtonStateMoreGame"));

		// ChangeFPS shows the frame rate in the debug text; the second click leaves the cleared
		// text empty.
		host.Run("click ButtonChangeFPS");
		host.Run("wait 1");
		Assert.Equal("FPS:50", Dconf.ZDebugText.text);
		host.Run("click ButtonChangeFPS");
		Dconf.ZDebugText.text = "";
		host.Run("wait 1");
		Assert.Equal("", Dconf.ZDebugText.text);
	}

	[Fact]
	public void SoundEffectsPlayTheNamedClipAtItsVolumeAndPitch ()
	{
		string log = Logged(() => { StartRun(); host.Run("tap"); });
		Assert.Contains("AudioSource: reflection volume 0.6 pitch 1\n", log);
		Assert.Contains("AudioSource: Button2 volume 0.5 pitch 1\n", log);
	}
}
