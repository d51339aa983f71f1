/*
 * Checks how enemies move and leave, how the background texture scrolls and how anchors place
 * themselves. Levels starts a climb and runs four frames with Help still shown, so the first
 * levels exist. Pair takes the two lowest enemies of a kind, orders them by x scale into left and
 * right, and reads the count and speed from the '@' fields of the name. GoesBelowThePlayer checks
 * that an enemy is removed once the player is 960 above it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PartsTests
{
	/// <summary>The climber's first levels, spawned while the Help window shows.</summary>
	static Host Levels ()
	{
		Host host = new Host("climber", 1);
		host.Run("press ButtonStateGame");
		host.Run("wait 4");
		return host;
	}

	static (GameObject right, GameObject left, int count, int speed) Pair (string kind)
	{
		// The lowest two share a level; the mirrored one has the smaller x scale and becomes left.
		GameObject[] pair = Named(kind).OrderBy(e => e.transform.position.y).Take(2).OrderBy(e => e.transform.localScale.x).ToArray();
		string[] param = pair[0].name.Split('@');
		return (pair[1], pair[0], int.Parse(param[1]), int.Parse(param[2]));
	}

	static void GoesBelowThePlayer (Host host, GameObject enemy)
	{
		GameObject.Find("_Player").transform.position = new Vector3(0, enemy.transform.position.y + 959, 0);
		host.Run("wait 1");
		Assert.True(enemy);
		GameObject.Find("_Player").transform.position = new Vector3(0, enemy.transform.position.y + 960, 0);
		host.Run("wait 1");
		Assert.False(enemy);
	}

	[Fact]
	public void EnemyASlidesInHoldsAndSlidesOut ()
	{
		Host host = Levels();
		(GameObject right, GameObject left, int count, int speed) = Pair("EnemyA");
		List<float> xs = new List<float>();
		for (int frame = 0; frame < 200; frame++, host.Run("wait 1"))
		{
			Assert.Equal(-right.transform.position.x, left.transform.position.x);
			xs.Add(right.transform.position.x);
		}
		Assert.All(xs, x => Assert.InRange(x, 160, 400));
		int start = xs.IndexOf(400);
		// The slide in moves 240 over 16 steps of 1.2 per frame, so the first step lands at 382
		// and twelve steps later the enemy is at 184.
		Assert.Equal(400 - 240 * 1.2f / 16, xs[start + 1], 3);
		Assert.Equal(184, xs[start + 12], 3);
		// It holds at 160 for 14 frames, then slides out by 240 / (speed + 1) per step, with 27 *
		// 1.2 - 32 = 0.4 steps done by frame 27.
		Assert.All(xs.GetRange(start + 13, 14), x => Assert.Equal(160, x));
		Assert.Equal(160 + 240 * (27 * 1.2f - 32) / (speed + 1), xs[start + 27], 3);
		// A full cycle lasts about (speed + 32) / 1.2 frames.
		Assert.InRange(xs.IndexOf(400, start + 1) - start, (speed + 32) / 1.2f - 1, (speed + 32) / 1.2f + 1);
		GoesBelowThePlayer(host, right);
	}

	[Fact]
	public void EnemyBSwingsBetweenItsPlaceAnd240Out ()
	{
		Host host = Levels();
		(GameObject right, GameObject left, int count, int speed) = Pair("EnemyB");
		// Spawned in the first of the four frames, so three steps have run.
		for (int steps = 3; steps < 100; steps++, host.Run("wait 1"))
		{
			// The enemy swings around x 280 by 120, so between 160 and 400, and its phase starts
			// at count and advances 1.2 per frame.
			float expected = 280 + 120 * (float) Math.Sin(2 * Math.PI / speed * (count + 1.2f * steps));
			Assert.InRange(right.transform.position.x, expected - 0.01f, expected + 0.01f);
			Assert.Equal(-right.transform.position.x, left.transform.position.x);
		}
		GoesBelowThePlayer(host, right);
	}

	[Fact]
	public void TextureMoveScrollsAndWrapsWithinMinusOneToOne ()
	{
		Host host = new Host("runner", 1);
		Get<TextureMove>("Background").changeOffset = new Vector2(0.3f, -0.3f);
		host.Run("wait 4");
		Vector2 offset = Get<Renderer>("Background").material.mainTextureOffset;
		// Four frames of 0.3 reach 1.2, which wraps to 0.2; x ends 0.01 above that.
		Assert.Equal(0.2f + 0.01f, offset.x, 4);
		Assert.Equal(-0.2f, offset.y, 4);
	}

	[Fact]
	public void AnchorsPlaceByTheirIdAndMarginAroundTheCamera ()
	{
		Host host = new Host("climber", 1);
		Anchor anchor = Get<Anchor>("ButtonChangeFPS");
		Transform camera = GameObject.Find("Main Camera").transform;
		camera.position = new Vector3(5, 1000, 0);
		// Ids 1 to 9 form a grid of rows at the top, middle and bottom of a 640 by 960 view around
		// the camera, with a 60 margin.
		float[] xs = { -320 + 60, 60, 320 - 60, -320 + 60, 60, 320 + 60, -320 + 60, 60, 320 + 60 };
		float[] ys = { 480 - 60, 480 - 60, 480 - 60, -60, -60, -60, -480 - 60, -480 - 60, -480 - 60 };
		for (int id = 1; id <= 9; id++)
		{
			anchor.anchorID = id;
			host.Run("wait 1");
			Assert.Equal(new Vector3(5 + xs[id - 1], 1000 + ys[id - 1], 0), anchor.transform.position);
		}
		// With id 0 the anchor stays where it was, even when the camera moves.
		anchor.anchorID = 0;
		camera.position = Vector3.zero;
		host.Run("wait 1");
		Assert.Equal(new Vector3(5 + 320 + 60, 1000 - 480 - 60, 0), anchor.transform.position);

		host.Run("press ButtonStateGame");
		host.Run("tap");
		Transform label = GameObject.Find("LabelScore").transform;
		Assert.Equal(new Vector3(0, 480 - 100, 0), label.localPosition);
		host.Run("wait 20");
		Assert.True(camera.position.y > 0);
		// The score label keeps its local position while the camera climbs.
		Assert.Equal(new Vector3(0, 480 - 100, 0), label.localPosition);
	}
}
