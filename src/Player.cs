/*
 * Drives the player and writes most of the shared Dconf state. Start caches the player's SWF clip
 * and calls Init, which places the player, camera and ground and resets the spawn height. Each
 * frame, Update matches the clip label to Dconf.playerAction. While the game runs, it then handles
 * the monster game-over check, the death sequence, spawning score pickups and enemy pairs 480
 * units apart ahead of the player, tap jumps and an upward-only camera. OnTriggerEnter turns enemy
 * contact into death and score contact into points.
 */
using UnityEngine;
using pumpkin.swf;
using pumpkin.display;

[System.Serializable]
public class Player : MonoBehaviour
{
	/// <summary>
	/// Applied as a downward acceleration in FixedUpdate, and only while the window is Score.
	/// </summary>
	private int gravity = 2000;
	
	private int jumpPower = 1250;
	
	private GameObject prid;
	
	private int quakeTime;
	
	private int scoreQuakeTime;
	
	private int bigTime;
	
	/// <summary>
	/// Number of frames at the start during which the player is lifted 10 units per frame.
	/// </summary>
	private int startMoveCounter = 15;
	
	MovieClip mc1;
	
	private Vector3 originalScale;
	
	/// <summary>
	/// -9999 means no monster yet; createMonster sets it and Init clears it.
	/// </summary>
	float monsterPosY = -9999;
	
	// Use this for initialization
	public virtual void Awake ()
	{
	}
	
	public virtual void Start ()
	{
		Dconf.mc_player1 = (GameObject.Find("_Player/Swf").GetComponent(typeof(MovieClipBehaviour)) as MovieClipBehaviour).movieClip;
		
		Dconf.playerAction = "Default";
		// Same clip as Dconf.mc_player1: Update drives the shared reference, while MotionMcPlayer
		// reads frames from this one.
		mc1 = (GameObject.Find("_Player/Swf").GetComponent(typeof(MovieClipBehaviour)) as MovieClipBehaviour).movieClip;
		
		originalScale = transform.localScale;
		
		Init();
	}
	
	public virtual void Init ()
	{
		Vector3 pos;
		
		// Ground is found by name, so an Earth that survives a restart is not duplicated.
		if (!GameObject.Find("Earth")) createEarth();
		
		transform.position = new Vector3(0, -460, 0);
		rigidbody.velocity = new Vector2(0, 0);
		startMoveCounter = 15;
		Dconf.playerAction = "Default";
		pos = Camera.main.transform.position;
		pos.x = 0;
		Camera.main.transform.position = pos;
		pos = Camera.main.transform.position;
		pos.y = 0;
		Camera.main.transform.position = pos;
		
		//Monster
		monsterPosY = -9999;
		
		//出現アイテムのリセットポイント地点を設定
		Dconf.terrainEndPoint.y = 0;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		Vector3 pos;
		
		if (startMoveCounter > 0)
		{
			startMoveCounter--;
			pos = transform.position;
			pos.y = transform.position.y + 10;
			transform.position = pos;
		}
		
		// Init sets the action back to Default, so a Resurrection request resets the player only
		// once.
		if (Dconf.playerAction == "Resurrection") Init();
		
		//MovieClipのアクション
		if (Dconf.mc_player1.currentLabel.IndexOf("_end") >= 0) Dconf.mc_player1.gotoAndPlay(Dconf.mc_player1.currentLabel.Substring(0, Dconf.mc_player1.currentLabel.Length - 4));
		
		if (Dconf.playerAction == "Default" && Dconf.mc_player1.currentLabel != "default") Dconf.mc_player1.gotoAndPlay("default");
		
		if (Dconf.playerAction == "Jump" && Dconf.mc_player1.currentLabel != "jump") Dconf.mc_player1.gotoAndPlay("jump");
		
		if (Dconf.playerAction == "Fall" && Dconf.mc_player1.currentLabel != "fall") Dconf.mc_player1.gotoAndPlay("fall");
		
		if (Dconf.playerAction == "Dead" && Dconf.mc_player1.currentLabel != "dead") Dconf.mc_player1.gotoAndPlay("dead");
		
		if (Dconf.playerAction == "GameOver" && Dconf.mc_player1.currentLabel != "dead") Dconf.mc_player1.gotoAndPlay("dead");
		
		
		// With gameStatus 0 only the animation sync above runs; there are no gameplay, input or
		// camera updates.
		if (Dconf.gameStatus == 0) return;
		
		if (Dconf.playerAction == "GameOver") return;
		
		
		//アニメーション変更
		MotionMcPlayer();
		
		// The monster is placed 1920 below the player, so a dead player must fall 280 more units
		// under gravity before the game ends.
		if (monsterPosY > transform.position.y + 2200)
		{
			Dconf.GameOver();
			return;
		}
		
		
		//ダメージ判定（しきい値に到達した時に実行される）
		if (Dconf.playerAction != "Dead")
		{
			
			// The camera only ever moves up with the player, so a drop of more than one 480-unit
			// screen below it means the player fell off.
			if (Camera.main.transform.position.y > transform.position.y + 480)
			{
				//一番最初の画面からプレイヤーが落下した時に実行される
				Dconf.playerAction = "Dead";
				AudioManager.AudioFX("Damage1", 0.6f);
				
				createMonster(transform.position.y - (4 * 480));
				
				// Twenty frames of horizontal shake after death.
				quakeTime = 20;
				rigidbody.velocity = new Vector2(0, 0);
			}
			
		}
		
		//ダメージ～リスタートまでの演出
		if (Dconf.playerAction == "Dead")
		{
			//プレイヤー　振動
			if (quakeTime > 0)
			{
				quakeTime--;
				pos = transform.position;
				// Sine with a 5-frame period and 15-unit amplitude around x 0.
				pos.x = Mathf.Sin(2 * Mathf.PI / 5 * quakeTime) * 15;
				transform.position = pos;
			}
			
			
			
			//カメラ 追従 カメラが詰まるバグの回避
			pos = Camera.main.transform.position;
			pos.x = transform.position.x;
			Camera.main.transform.position = pos;
			
			
			pos = Camera.main.transform.position;
			pos.y = transform.position.y;
			Camera.main.transform.position = pos;
			
			//モンスターここまで
			if (monsterPosY + 220 > Camera.main.transform.position.y)
			{
				// Stops the camera from following the player lower than 220 above the monster.
				pos = Camera.main.transform.position;
				pos.y = monsterPosY + 220;
				Camera.main.transform.position = pos;
			}
			
			// While dead, the code below does not run, so there is no spawning, jumping or upward
			// camera.
			return;
		}
		
		
		// Only one 480-unit level is added per frame. After Init the end point is 0 and the player
		// is at -460, so levels 1–4 (up to 1920) are spawned over the first four frames.
		if (Dconf.terrainEndPoint.y < transform.position.y + 2000)
		{
			//１つ上の階層を設定
			Dconf.terrainEndPoint.y = Dconf.terrainEndPoint.y + 480;
			
			
			createScore();
			//題度
			int level = (int) (Dconf.terrainEndPoint.y / 480);
			switch(level)
			{
			case 1:
				//左右
				createEnemyB();
				
				break;
			case 2:
				//左右
				createEnemyB();
				break;
				
			case 3:
				createEnemyA();
				break;
				
			case 4:
				createEnemyB();
				break;
				
			case 5:
				createEnemyB();
				break;
				
			case 6:
				createEnemyA();
				break;
				
			default: 
				// Random.Range on ints excludes the maximum, so this is 0 or 1, a 50% choice.
				if (Random.Range(0, 2) > 0) createEnemyA(); else createEnemyB();
				
				break;
			}
			
			
		}
		
		
		
		
		
		
		//タッチ機能を有効にする 
		if (Input.GetButtonDown("Fire1"))
		{
			AudioManager.AudioFX("Button2", 0.5f);
			
			rigidbody.velocity = new Vector2(0, jumpPower);
			
			Dconf.playerAction = "Jump";
			// The first tap leaves the Help window, and that switches on gravity in FixedUpdate.
			if (Dconf.window == "Help") Dconf.ChangeWindow("Score");
		}
		// A falling velocity overrides Jump, so the animation switches as soon as the jump peaks.
		if (rigidbody.velocity.y < 0) Dconf.playerAction = "Fall";
		
		// The camera follows upward only, which the fall check above relies on.
		if (transform.position.y > Camera.main.transform.position.y)
		{
			pos = Camera.main.transform.position;
			pos.y = transform.position.y;
			Camera.main.transform.position = pos;
		}
	}
	
	public virtual void FixedUpdate ()
	{
		if (Dconf.window == "Score")
		{
			rigidbody.AddForce(new Vector3(0, -gravity, 0), ForceMode.Acceleration);
			
		}
	}
	
	public virtual void OnTriggerEnter (Collider info)
	{
		// Collisions are ignored while dead, so a dead player is not killed again and cannot
		// score.
		if (Dconf.playerAction == "Dead")
		{
			
		}
		else if(info.gameObject.name.IndexOf("Enemy") >= 0 || info.gameObject.name.IndexOf("EnemyColl") >= 0)
		{
			// Any name containing Enemy matches, which covers the EnemyA@ and EnemyB@ names given
			// at spawn.
			AudioManager.AudioFX("Damage1", 0.6f);
			
			Dconf.playerAction = "Dead";
			
			//モンスターを出現
			createMonster(transform.position.y - (4 * 480));
			
			
			
			quakeTime = 20;
			//落下ストップ
			rigidbody.velocity = new Vector2(0, 0);
		}
		else if(info.gameObject.name.IndexOf("ScoreColl") >= 0)
		{
			// Pitch rises by 0.1 per point, so at score 5 it plays at 1.5.
			AudioManager.AudioFXPitch("powerup04", 0.6f, 1 + Dconf.score * 0.1f);
			
			Dconf.score = Dconf.score + 1;
			Destroy(info.gameObject);
			
			//スコアがあふれたときの振動
			scoreQuakeTime = 5;
		}
		
	}
	
	public virtual void createEarth ()
	{
		prid = (GameObject) GameObject.Instantiate(Resources.Load("Earth"), new Vector3(0, -150, 0), Quaternion.Euler(0, 0, 0));
		prid.name = "Earth";
	}
	
	public virtual void createMonster (float monsterY)
	{
		// Kept for the game-over distance check and for the camera floor while dead.
		monsterPosY = monsterY;
		
		prid = (GameObject) GameObject.Instantiate(Resources.Load("Monster/Monster"), new Vector3(0, monsterY, 0), Quaternion.Euler(0, 0, 0));
		
		prid.name = "Monster";
	}
	
	public virtual void createEnemyA ()
	{
		int h = (int) Dconf.terrainEndPoint.y;
		
		//名前の属性のパラメーター
		int count = Random.Range(0, 60);
		// Speed is 45–70 because the maximum is exclusive, and the start phase is 0–59. Both
		// copies share them, and the left copy's x scale is negated so the pair moves as mirrors.
		int speed = Random.Range(45, 71);
		prid = (GameObject) GameObject.Instantiate(Resources.Load("Enemy/EnemyA"), new Vector3(-160, h, 0), Quaternion.Euler(0, 0, 0));
		Vector3 s = prid.transform.localScale;
		
		s.x = -s.x;
		prid.transform.localScale = s;
		
		prid.name = "EnemyA@" + count + "@" + speed;
		prid = (GameObject) GameObject.Instantiate(Resources.Load("Enemy/EnemyA"), new Vector3(160, h, 0), Quaternion.Euler(0, 0, 0));
		prid.name = "EnemyA@" + count + "@" + speed;
	}
	
	public virtual void createEnemyB ()
	{
		int h = (int) Dconf.terrainEndPoint.y;
		
		//名前の属性のパラメーター
		int count = Random.Range(0, 60);
		// Speed, which here is EnemyB's sine period, is 60–119.
		int speed = Random.Range(60, 120);
		prid = (GameObject) GameObject.Instantiate(Resources.Load("Enemy/EnemyB"), new Vector3(-160, h, 0), Quaternion.Euler(0, 0, 0));
		Vector3 s = prid.transform.localScale;
		
		s.x = -s.x;
		prid.transform.localScale = s;
		
		prid.name = "EnemyB@" + count + "@" + speed;
		
		
		prid = (GameObject) GameObject.Instantiate(Resources.Load("Enemy/EnemyB"), new Vector3(160, h, 0), Quaternion.Euler(0, 0, 0));
		prid.name = "EnemyB@" + count + "@" + speed;
	}
	
	public virtual void createScore ()
	{
		int h = (int) Dconf.terrainEndPoint.y;
		// One score pickup is centred on each new level.
		prid = (GameObject) GameObject.Instantiate(Resources.Load("Score/ScoreColl"), new Vector3(0, h, 0), Quaternion.Euler(0, 0, 0));
		prid.name = "ScoreColl";
	}
	
	public virtual void MotionMcPlayer ()
	{
		//事前に変数宣言しておいても良い
		float w = 1f;
		
		float w1;
		
		float w2;
		
		float wx;
		
		float wy;
		
		//振動中ならはみだし判定
		if (12 <= mc1.currentFrame && mc1.currentFrame <= 18)
		{
			// During clip frames 12–18 the sprite is squeezed to 90% width; otherwise the original
			// scale is restored.
			w1 = originalScale.x * 0.9f;
			w2 = originalScale.y;
		}
		else
		{
			//局所的にアニメーションを停止したい場合
			w1 = originalScale.x;
			w2 = originalScale.y;
			
			if (50 <= mc1.currentFrame && mc1.currentFrame <= 80)
			{
			}
		}
		
		// w is a fixed factor of 1, so the scale is exactly w1 by w2.
		wx = w1 * w;
		
		//float型ここから
		
		Vector3 u = transform.localScale;
		
		u.x = wx;
		transform.localScale = u;
		
		
		wy = w2 * w;
		
		Vector3 v = transform.localScale;
		
		v.y = wy;
		transform.localScale = v;
	}
	
	public virtual void Main ()
	{
	}
	
}
