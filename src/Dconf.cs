using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;

/// <summary>
/// The game's shared state and its state and window changes: one object in the scene, static members.
/// </summary>
[System.Serializable]
public class Dconf : MonoBehaviour
{
	public static string state = "";
	
	public static string window = "";
	
	/// <summary>0 while stopped; the climber's Player runs only while it is not 0.</summary>
	public static int gameStatus;
	
	public static string playerAction = "";
	
	public static int score;
	
	/// <summary>1 when the run that ended beat the best score so far.</summary>
	public static int isNewBest;
	
	public static int coin;
	
	public static int resurrection;
	
	/// <summary>Where the generated terrain or levels end.</summary>
	public static Vector3 terrainEndPoint;
	
	public static MovieClip mc_player1;
	
	public static GameObject _Player1;
	
	public static GameObject _Floor;
	
	public static TextMesh ZDebugText;
	
	public static bool fpsDebugFlag;
	
	// Requests for the ad, leaderboard and share plug-ins, which clear each one they take.
	public static bool gamefeatIconShowFlag;
	
	public static bool gamefeatIconHideFlag;
	
	public static bool leaderBoardConnectFlag;
	
	public static bool leaderBoardReportFlag;
	
	public static bool leaderBoardShowIDFlag;
	
	public static bool nativeShareSchreenShotFlag;
	
	public static bool gamefeatWallShowFlag;
	
	public static bool applipromotiontWallShowFlag;
	
	private static int bestScore;
	
	private static readonly string[] states = { "Home", "Game" };
	
	private static readonly string[] windows = { "Help", "Score", "Result", "Continue" };
	
	/// <summary>Kept from Awake, since a hidden root can no longer be found.</summary>
	private static readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();
	
	public virtual void Awake ()
	{
		_Player1 = GameObject.Find("_Player");
		_Floor = GameObject.Find("_Floor");
		GameObject debugText = GameObject.Find("ZDebugText");
		ZDebugText = debugText ? (TextMesh) debugText.GetComponent(typeof(TextMesh)) : null;
		
		// A loaded scene starts a new session: terrain from the origin, no best score yet.
		terrainEndPoint = Vector3.zero;
		bestScore = 0;
		
		foreach (string s in states) roots["_State" + s] = GameObject.Find("_State" + s);
		foreach (string w in windows) roots["_Window" + w] = GameObject.Find("_Window" + w);
	}
	
	public virtual void Start ()
	{
		ChangeState("Home");
		ChangeWindow("");
		gameStatus = 0;
	}
	
	public virtual void Update ()
	{
		if (fpsDebugFlag && ZDebugText) ZDebugText.text = "FPS:" + Mathf.Round(1 / Time.deltaTime);
	}
	
	/// <summary>Shows _State + s and hides the other states.</summary>
	public static void ChangeState (string s)
	{
		state = s;
		Show("_State", states, s);
	}
	
	/// <summary>Shows _Window + w and hides the other windows; "" hides them all.</summary>
	public static void ChangeWindow (string w)
	{
		window = w;
		Show("_Window", windows, w);
	}
	
	private static void Show (string prefix, string[] names, string shown)
	{
		foreach (string n in names)
		{
			GameObject root = roots[prefix + n];
			if (root) root.SetActive(n == shown);
		}
	}
	
	/// <summary>A new run; Player.Update answers "Resurrection" by resetting the player.</summary>
	public static void GameStart ()
	{
		score = 0;
		isNewBest = 0;
		playerAction = "Resurrection";
	}
	
	/// <summary>Ends the run. isNewBest is set before the Result window loads its labels.</summary>
	public static void GameOver ()
	{
		playerAction = "GameOver";
		if (score > bestScore)
		{
			bestScore = score;
			isNewBest = 1;
		}
		ChangeWindow("Result");
	}
	
	public static void GamePause ()
	{
		gameStatus = 0;
	}
}
