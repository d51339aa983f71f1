/*
 * Handles button presses by the GameObject's name. On release, each recognised button plays a
 * click sound and then changes state or sets request flags on the shared static Dconf. One name
 * opens a store search page instead. A name that matches no branch does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ButtonAction : MonoBehaviour {
	private string url_moregames;

	public ButtonAction() {
	}
	
	public virtual void Start() {
		// Assigned in Start rather than at declaration; only the ButtonStateMoreGame branch of
		// OnPress reads it.
		url_moregames = "https://play.google.com/store/search?q=Example%20Studio";
	}
	

	public virtual void Update() {
	}

	public virtual void OnPress(bool isDown) {
		// マウスダウンでは何もしない
		if (isDown == true) {
			return;
		}
		if (name == "") {
			return;
		}
		// The window is cleared and gameStatus is set before GameStart is called, so GameStart
		// sees the Home status of 0.
		if (name == "ButtonStateHome") {
			Dconf.resurrection = 1;
			AudioManager.AudioFX("reflection", 0.6f);
			Dconf.ChangeState("Home");
			Dconf.ChangeWindow("");
			Dconf.gameStatus = 0;
			Dconf.GameStart();
			Dconf.gamefeatIconShowFlag = true;
		}else if (name == "ButtonStateGame") {
			AudioManager.AudioFX("reflection", 0.6f);
			Dconf.ChangeState("Game");
			Dconf.ChangeWindow("Help");
			Dconf.gameStatus = 1;
			Dconf.GameStart();
			Dconf.gamefeatIconHideFlag = true;
		}else if (name == "ButtonStateRanking") {
			AudioManager.AudioFX("reflection", 0.6f);
			Dconf.leaderBoardConnectFlag = true;
			Dconf.leaderBoardReportFlag = true;
			Dconf.leaderBoardShowIDFlag = true;
		}else if (name == "ButtonStateNativeShare") {
			AudioManager.AudioFX("reflection", 0.6f);
			Dconf.nativeShareSchreenShotFlag = true;

		}else if (name == "ButtonStateRecommendGame") {
			AudioManager.AudioFX("reflection", 0.6f);
			// Integer Random.Range excludes its maximum, so it returns 1 or 2, and each wall has
			// an even chance.
			if (Random.Range(1, 3) == 1) {
				Dconf.gamefeatWallShowFlag = true;
			}else {
				Dconf.applipromotiontWallShowFlag = true;
			}

		}else if (name == "ButtonStateMoreGame") {
			Application.OpenURL(url_moregames);
		}
	}

	public virtual void OnMouseDown() {
		// Each mouse-down on this object's collider flips the debug flag.
		if (name == "ButtonChangeFPS") {
			if (Dconf.fpsDebugFlag == true) {
				Dconf.fpsDebugFlag = false;
			}else {
				Dconf.fpsDebugFlag = true;
			}
		}
	}
	public virtual void OnMouseUp() {
	}

	public virtual void Main() {
	}
}
