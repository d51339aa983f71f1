/*
 * Slides an enemy sideways in a repeating cycle. It slides 240 units in to its spawn x, waits
 * there, then slides 240 units back out, and the sign of its x scale picks which side. The
 * starting phase and the cycle length come from the object's name, split on '@'. It destroys
 * itself once it is 960 units below the player.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA : MonoBehaviour
{
	private float count = 0;
	
	private int speed;
	
	private int dx;
	
	private string[] param;
	
	[System.NonSerialized]
	public const int COUNT = 1;
	
	[System.NonSerialized]
	public const int SPEED = 2;
	
	private int startFlag = 0;
	
	public virtual void Start ()
	{
		// Spawn x, which is the resting point that every cycle slides in to and out from.
		dx = (int) (transform.position.x);
		
		// 名前のパラメーター
		param = name.Split('@');
		
		count = 0;
		// The name needs at least three '@'-separated parts with integers at indexes 1 and 2, such
		// as EnemyA@12@50, or the indexing or Parse throws. Index 1 sets the starting phase and
		// index 2 lengthens the cycle.
		count = int.Parse(param[COUNT]);
		speed = int.Parse(param[SPEED]);
	}
	
	public virtual void FixedUpdate ()
	{
		//左右を決める
		float x = transform.localScale.x;
		
		Vector3 pos;
		
		count += 1.2f;
		
		int speed_movestop = 15;
		int speed_moveNOW = (17 + speed_movestop);
		// Worked example with speed 45: moveNOW is 32 and moveEND is 77. Count values 0–15 slide
		// in, 16–32 hold at dx, and 33–77 slide out. Count grows 1.2 per physics step and wraps to
		// 0 at the end.
		int speed_moveEND = speed + speed_moveNOW;
		
		int speed_move_F = (speed_movestop + 1);
        int speed_move_Fb = (speed_moveEND - speed_moveNOW + 1); 
		if (count >= speed_moveEND) count = 0;
		
		if (x <= 0)
		{
			if (count <= speed_movestop)
			{
				pos = transform.position;
				// Over count 0–15 this goes from dx-240 up to dx-15, and the hold branch then
				// snaps it to dx.
				pos.x = (dx - 240 + (240 * (count % speed_move_F) / speed_move_F));
				transform.position = pos;
			}
			else if (count <= speed_moveNOW)
			{
				pos = transform.position;
				pos.x = dx;
				transform.position = pos;
			}
			else
			{
				if (count >= speed_moveEND) count = 0;
				pos = transform.position;
				pos.x = (dx - 240 * ((count - speed_moveNOW) % speed_move_Fb) / speed_move_Fb);
				transform.position = pos;
			}
		}
		else
		{
			if (count <= speed_movestop)
			{
				pos = transform.position;
				pos.x = (dx + 240 - (240 * (count % speed_move_F) / speed_move_F));
				transform.position = pos;
			}
			else if (count <= speed_moveNOW)
			{
				pos = transform.position;
				pos.x = dx;
				transform.position = pos;
			}
			else
			{
				pos = transform.position;
				pos.x = (dx + 240 * ((count - speed_moveNOW) % speed_move_Fb) / speed_move_Fb);
				transform.position = pos;
			}
		}
		
		/*-------------- EnemyA ------------------*/
		if (transform.position.y <= Dconf._Player1.transform.position.y - 960) Destroy(gameObject);
	}
	
	public virtual void Main ()
	{
	}
	
}
