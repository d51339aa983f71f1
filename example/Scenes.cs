// The two scenes as Unity's editor would hold them: objects with the scripts on them, the prefabs
// and clips that Resources.Load asks for (blank art), and blank timelines.
using System;
using System.Linq;
using UnityEngine;
using pumpkin.display;

/// <summary>
/// Builds each scene before Engine.Load, so no script wakes while the scene is being built; every
/// Awake and OnEnable comes in Load, once all objects exist.
/// </summary>
public static class Scenes
{
	/// <summary>Each label a script asks for: 20 frames, then its _end frame.</summary>
	static readonly string[] timeline = new[] { "default", "jump", "fall", "dead", "run", "eat" }
		.SelectMany(label => new[] { label }.Concat(Enumerable.Repeat<string>(null, 19)).Append(label + "_end")).ToArray();

	/// <summary>The climber: Player with its levels, the Home and Game states and the windows.</summary>
	public static void Climber (int seed)
	{
		// Begin must come first, since Engine.Clear marks the previous scene's objects destroyed
		// and empties the assets.
		Begin(seed);
		Make("Dconf", null, typeof(Dconf), typeof(NativePlugins));
		GameObject player = Box(Make("_Player", null, typeof(Player), typeof(Rigidbody), typeof(Collider)), 60, 60, false);
		Clip(Make("Swf", player, typeof(MovieClipBehaviour), typeof(PlayerMotionTween)));
		GameObject home = Loaders("_StateHome", "NGUI/_StateHome/", "Title", "LabelBestScore", "ButtonStateGame",
			"ButtonStateRanking", "ButtonStateNativeShare", "ButtonStateRecommendGame", "ButtonStateMoreGame");
		Anchor fpsAnchor = Get<Anchor>(Box(Make("ButtonChangeFPS", home, typeof(ButtonAction), typeof(Collider), typeof(Anchor)), 80, 80, false));
		fpsAnchor.anchorID = 3;
		fpsAnchor.margin = new Vector3(60, 60, 0);
		Make("_StateGame", null);
		Loaders("_WindowHelp", "NGUI/_WindowHelp/", "Tap");
		AnchorNGUI scoreAnchor = Get<AnchorNGUI>(Make("LabelScore", Make("_WindowScore", null), typeof(AnchorNGUI)));
		scoreAnchor.anchorID = 2;
		scoreAnchor.margin = new Vector3(0, 100, 0);
		Loaders("_WindowResult", "NGUI/_WindowResult/", "Title", "LabelResultScore", "LabelBestScore", "LabelNewBestScore", "ButtonStateHome");
		Make("_WindowContinue", null);
		Make("ZDebugText", null, typeof(TextMesh));

		// Resources.Add pulls a GameObject and its children out of Engine.objects, so these
		// prefabs are neither found by GameObject.Find nor woken by Load; only their Instantiate
		// copies join the scene.
		Resources.Add("Earth", Make("Earth", null, typeof(Earth)));
		GameObject monster = Make("Monster", null, typeof(MonsterMotionTween), typeof(DestroyGameStart));
		Clip(Make("Swf", monster, typeof(MovieClipBehaviour)));
		Resources.Add("Monster/Monster", monster);
		foreach (Type enemy in new[] { typeof(EnemyA), typeof(EnemyB) })
		{
			// A prefab's name is its type's name, so its path is, for example, "Enemy/EnemyA".
			Resources.Add("Enemy/" + enemy.Name, Box(Make(enemy.Name, null, enemy, typeof(Collider), typeof(DestroyGameOver)), 320, 40, true));
		}
		Resources.Add("Score/ScoreColl", Box(Make("ScoreColl", null, typeof(Collider), typeof(DestroyGameOver)), 40, 40, true));
		// Called last so that every object built above is in place when Awake runs.
		Engine.Load();
	}

	/// <summary>The runner: Player1swf on generated clouds, with birds and a scrolling background.</summary>
	public static void Runner (int seed)
	{
		Begin(seed);
		Make("Dconf", null, typeof(Dconf));
		GameObject player = Box(Make("_Player1", null, typeof(Player1swf), typeof(Rigidbody), typeof(Collider)), 60, 80, false);
		Clip(Make("Player1swf", player, typeof(MovieClipBehaviour)));
		Make("_Floor", null);
		Make("ZDebugText", null, typeof(TextMesh));
		GameObject background = Make("Background", null, typeof(Renderer), typeof(TextureMove));
		background.transform.localScale = new Vector3(4, 1, 1);
		Get<TextureMove>(background).changeOffset = new Vector2(0.01f, 0);

		foreach (string cloud in new[] { "KumoLeft", "KumoMid", "KumoRight" }) Resources.Add("Floor/" + cloud, Make(cloud, null, typeof(Collider)));
		// Trigger boxes get OnTriggerEnter rather than letting a falling body rest on them.
		Resources.Add("Enemy/Bard", Box(Make("Bard", null, typeof(Collider)), 60, 40, true));
		Engine.Load();
	}

	static void Begin (int seed)
	{
		Engine.Clear();
		Screen.width = 640;
		Screen.height = 960;
		// Setting the seed replaces the generator, so the same seed gives the same sequence of
		// Range calls.
		UnityEngine.Random.seed = seed;
		// The tag is what Camera.main looks for; Status reads its height.
		Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
		// AudioManager loads "Sound/" + name; these clips have names, which PlayOneShot logs.
		foreach (string clip in new[] { "reflection", "Button2", "Damage1", "powerup04" }) Resources.Add("Sound/" + clip, new AudioClip { name = clip });
	}

	static GameObject Make (string name, GameObject parent, params Type[] components)
	{
		GameObject o = new GameObject(name);
		// The parent setter keeps the world position, so a child made at the origin stays there.
		if (parent != null) o.transform.parent = parent.transform;
		foreach (Type type in components) o.AddComponent(type);
		return o;
	}

	/// <summary>
	/// Returns null when the object has no component of that type; callers pass only types they
	/// have just added.
	/// </summary>
	static T Get<T> (GameObject o) where T : Component => (T) o.GetComponent(typeof(T));

	static GameObject Box (GameObject o, float width, float height, bool trigger)
	{
		o.transform.localScale = new Vector3(width, height, 1);
		// The box is the transform's localScale, so width and height set the collider's size.
		Get<Collider>(o).isTrigger = trigger;
		return o;
	}

	/// <summary>
	/// Must be set before Load, because MovieClipBehaviour.Awake builds its MovieClip from
	/// frameLabels.
	/// </summary>
	static void Clip (GameObject o) => Get<MovieClipBehaviour>(o).frameLabels = timeline;

	/// <summary>A root with one LoadUIprfAll for each NGUI prefab FOLDER + name; names Button* are buttons.</summary>
	static GameObject Loaders (string root, string folder, params string[] names)
	{
		GameObject r = Make(root, null);
		foreach (string name in names)
		{
			LoadUIprfAll loader = Get<LoadUIprfAll>(Make("Load" + name, r, typeof(LoadUIprfAll)));
			loader.folder = folder;
			loader.loadUIprf = name;
			// A prefab is stored at folder + name, for example "NGUI/_StateHome/Title"; names
			// starting with Button get a ButtonAction, so that press and click messages reach a
			// script.
			Resources.Add(folder + name, Make(name, null, name.StartsWith("Button") ? new[] { typeof(ButtonAction) } : new Type[0]));
		}
		return r;
	}
}
