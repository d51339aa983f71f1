// Helpers for playing the example's scenes through the host, as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and Dconf are static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static Vector3 Position (string name) => GameObject.Find(name).transform.position;

	public static T Get<T> (string name) where T : Component => (T) GameObject.Find(name).GetComponent(typeof(T));

	public static GameObject[] Named (string prefix) => Engine.objects.Where(o => o.name.StartsWith(prefix)).ToArray();

	/// <summary>Runs frames until the condition holds, tapping every tapEvery frames if given.</summary>
	public static void Until (Host host, Func<bool> condition, int tapEvery = 0)
	{
		for (int frame = 1; !condition(); frame++)
		{
			Assert.True(frame < 2000, "the condition never came");
			host.Run(tapEvery > 0 && frame % tapEvery == 0 ? "tap" : "wait 1");
		}
	}

	/// <summary>What the stand-ins log while the action runs.</summary>
	public static string Logged (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}
}
