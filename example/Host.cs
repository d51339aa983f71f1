// Runs a scene's frames from typed commands and tells its state in one status line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host
{
	/// <summary>Each kind that the status line counts, and how its objects are named.</summary>
	static readonly (string kind, string name)[] kinds =
	{
		("ScoreColl", "ScoreColl"), ("EnemyA", "EnemyA"), ("EnemyB", "EnemyB"), ("Monster", "Monster"),
		("Earth", "Earth"), ("Kumo", "Kumo"), ("Bard", "Enemy1"),
	};

	readonly string player;

	/// <summary>Builds the scene "climber" or "runner" and runs its first frame.</summary>
	public Host (string scene, int seed)
	{
		if (scene == "climber") Scenes.Climber(seed);
		else if (scene == "runner") Scenes.Runner(seed);
		else throw new ArgumentException("no scene named '" + scene + "': climber or runner");
		player = scene == "climber" ? "_Player" : "_Player1";
		Engine.Frame();
	}

	/// <summary>tap, wait N, press NAME or click NAME; returns the status line after it.</summary>
	public string Run (string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words.FirstOrDefault())
		{
		case "tap":
			Input.fire1Down = true;
			Engine.Frame();
			Input.fire1Down = false;
			break;
		case "wait" when int.TryParse(argument, out int frames):
			for (int i = 0; i < frames; i++) Engine.Frame();
			break;
		case "press":
		case "click":
			GameObject target = GameObject.Find(argument);
			if (!target) Console.WriteLine("no active object named '" + argument + "'");
			else if (words[0] == "click") target.SendMessage("OnMouseDown");
			else
			{
				target.SendMessage("OnPress", true);
				target.SendMessage("OnPress", false);
			}
			break;
		default:
			Console.WriteLine("unknown command '" + command + "': tap, wait N, press NAME, click NAME");
			break;
		}
		return Status();
	}

	public string Status ()
	{
		Vector3 p = GameObject.Find(player).transform.position;
		string counts = string.Join(" ", kinds.Select(k => k.kind + "=" + Engine.objects.Count(o => o.name.StartsWith(k.name))));
		string debugText = Dconf.ZDebugText ? " ZDebugText=" + Dconf.ZDebugText.text?.Replace("\n", "") : "";
		return string.Format(CultureInfo.InvariantCulture,
			"frame={0} state={1} window={2} gameStatus={3} action={4} score={5} player=({6:0.#},{7:0.#}) camera={8:0.#} {9}{10}",
			Engine.frameCount, Dconf.state, Dconf.window, Dconf.gameStatus, Dconf.playerAction, Dconf.score, p.x, p.y,
			Camera.main.transform.position.y, counts, debugText);
	}
}
