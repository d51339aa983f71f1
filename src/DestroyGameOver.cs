/*
 * Destroys its game object on the first frame the shared player action reads GameOver.
 */
using UnityEngine;

[System.Serializable]
public class DestroyGameOver : MonoBehaviour
{
	public DestroyGameOver () {
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		if (Dconf.playerAction == "GameOver") Destroy(gameObject);
	}
	
	public virtual void Main () {
	}
	
}
