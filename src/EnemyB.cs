/*
 * Swings an enemy sideways along a sine wave that runs 0 to 240 units out from its spawn x, on the
 * side chosen by its x-scale sign. The phase and period come from its '@'-separated name, and it
 * destroys itself once it is 960 units below the player.
 */
using UnityEngine;

[System.Serializable]
public class EnemyB : MonoBehaviour
{
	private float count = 0;
	
	private int speed;
	
	private int dx;
	
	private string[] param;
	
	[System.NonSerialized]
	public const int COUNT = 1;
	
	[System.NonSerialized]
	public const int SPEED = 2;
	
	public virtual void Start ()
	{
		dx = (int) (transform.position.x);
		
		// 名前のパラメーター
		param = name.Split('@');
		
		count = 0;
		count = int.Parse(param[COUNT]);
		speed = int.Parse(param[SPEED]);
	}
	
	public virtual void FixedUpdate ()
	{
		//左右を決める
		float x = transform.localScale.x;
		
		Vector3 pos;
		
		count += 1.2f;
		
		if (x > 0)
		{
			pos = transform.position;
			// speed is the period in count units, so with speed 60 one full swing takes 50 physics
			// steps at 1.2 per step.
			pos.x = dx + Mathf.Sin(2 * Mathf.PI / speed * count) * 120 + 120;
			transform.position = pos;
		}
		else
		{
			pos = transform.position;
			pos.x = dx - Mathf.Sin(2 * Mathf.PI / speed * count) * 120 - 120;
			transform.position = pos;
		}
		
		/*-------------- EnemyB ------------------*/
		if (transform.position.y <= Dconf._Player1.transform.position.y - 960) Destroy(gameObject);
	}
	
	public virtual void Main ()
	{
	}
	
}
