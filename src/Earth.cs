/*
 * Pushes its object up 10 units per frame while it is below y 0, and destroys it once it is 320 or
 * more below the player.
 */
using UnityEngine;

[System.Serializable]
public class Earth : MonoBehaviour
{
	public Earth () {
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		if (transform.position.y < 0) {
			Vector3 pos = transform.position;
			pos.y = transform.position.y + 10;
			transform.position = pos;
		}
		
		if (transform.position.y <= Dconf._Player1.transform.position.y - 320) Destroy(gameObject);
	}
	
	public virtual void Main () {
	}
	
}
