/*
 * Destroys its game object on the first frame the shared state reads Home or the window reads
 * Help.
 */
using UnityEngine;

[System.Serializable]
public class DestroyGameStart : MonoBehaviour
{
	public DestroyGameStart () {
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		if (Dconf.state == "Home") Destroy(gameObject);
		else if (Dconf.window == "Help")
		{
			Destroy(gameObject);
		}
	}
	
	public virtual void Main () {
	}
	
}
