// Stand-in for the ad (gamefeat, applipromotion), leaderboard and native share plug-ins, which
// can't be had here: each frame it takes the requests raised in Dconf's flags, clears them and
// logs what the plug-in would be asked.
using UnityEngine;

public class NativePlugins : MonoBehaviour
{
	public virtual void Update ()
	{
		Take(ref Dconf.gamefeatIconShowFlag, "gamefeat: show icon");
		Take(ref Dconf.gamefeatIconHideFlag, "gamefeat: hide icon");
		Take(ref Dconf.leaderBoardConnectFlag, "leaderboard: connect");
		Take(ref Dconf.leaderBoardReportFlag, "leaderboard: report score");
		Take(ref Dconf.leaderBoardShowIDFlag, "leaderboard: show");
		Take(ref Dconf.nativeShareSchreenShotFlag, "native share: screenshot");
		Take(ref Dconf.gamefeatWallShowFlag, "gamefeat: show wall");
		Take(ref Dconf.applipromotiontWallShowFlag, "applipromotion: show wall");
	}

	static void Take (ref bool flag, string request)
	{
		if (!flag) return;
		flag = false;
		print(request);
	}
}
