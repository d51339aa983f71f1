/*
 * Drives the runner scene: it waits for the runner to land, then checks jumps, the camera that
 * follows, and the clouds and birds spawned ahead. JumpsOfFiveTaps counts how often the jump sound
 * is printed during five taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RunnerTests
{
	readonly Host host = new Host("runner", 1);

	Player1swf Runner => Get<Player1swf>("_Player1");

	/// <summary>
	/// Splitting on the clip name gives one more piece than the number of times it was played.
	/// </summary>
	int JumpsOfFiveTaps () => Logged(() => { for (int tap = 0; tap < 5; tap++) host.Run("tap"); }).Split("Button2").Length - 1;

	[Fact]
	public void RunnerLandsRunsJumpsAndMeetsCloudsAndBirdsAhead ()
	{
		Assert.Equal(45, Named("Kumo").Length);
		Until(host, () => Dconf.playerAction == "Default");
		// The runner lands at -121 + 40 with all four jumps ready, and the camera keeps 200 ahead
		// of it.
		Assert.Equal(-121 + 40, Position("_Player1").y);
		Assert.Equal(4, Runner.jumpCount);
		host.Run("wait 1");
		Assert.Equal("run", Dconf.mc_player1.currentLabel);
		Assert.Equal(Position("_Player1") + new Vector3(200, 0, 0), Position("Main Camera"));

		host.Run("tap");
		Assert.Equal(("Jump", 750f), (Dconf.playerAction, Runner.rigidbody.velocity.y));
		host.Run("wait 1");
		// One frame after the 750 jump, the debug text shows the velocity already reduced to 710.
		Assert.Equal("|rx:0\n|ry:710", Dconf.ZDebugText.text);
		Assert.Equal("jump", Dconf.mc_player1.currentLabel);

		Until(host, () => Named("Enemy1").Length > 0);
		Vector3 bird = Position("Enemy1");
		Assert.InRange(bird.x - Position("_Player1").x, 1000 - 7, 1200 - 7);
		Assert.InRange(bird.y, 100, 399);
		Assert.True(Named("Kumo").Length > 45);
		Assert.True(Dconf.terrainEndPoint.x >= Position("_Player1").x + 2000);

		// The cloud whose collider is turned off is above the runner and close to it on x.
		Until(host, () => Named("Kumo").Any(k => !k.collider.enabled));
		GameObject off = Named("Kumo").Single(k => !k.collider.enabled);
		Assert.True(off.transform.position.y > Position("_Player1").y);
		Assert.InRange(off.transform.position.x - Position("_Player1").x, -60 - 25, 30 + 25);
	}

	[Fact]
	public void JumpsAreLimitedToFourAndComeBackOnEachLanding ()
	{
		Assert.Equal(4, JumpsOfFiveTaps());
		// The fifth tap makes no jump and leaves jumpCount at 0.
		Assert.Equal(0, Runner.jumpCount);
		Until(host, () => Runner.rigidbody.velocity.y < 0);
		Assert.True(Position("_Player1").y > 100);
		// While the runner is still high in the air, the camera holds y at 100.
		Assert.Equal(100, Position("Main Camera").y);
		Until(host, () => Dconf.playerAction == "Default");
		Assert.Equal(4, JumpsOfFiveTaps());
	}
}
