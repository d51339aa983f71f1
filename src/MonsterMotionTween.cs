/*
 * Keeps the Monster's SWF movie clip looping. Each frame it moves the clip to the eat or default
 * label to match MonsterAction, which starts as Eat.
 */
using UnityEngine;
using pumpkin.swf;
using pumpkin.display;

[System.Serializable]
public class MonsterMotionTween : MonoBehaviour
{
	
	
	MovieClip mc1;
	private int originalPosY;
	
	//Tween
	private string MonsterAction;
	
	public MonsterMotionTween ()
	{
		MonsterAction = "Eat";
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		mc1 = (GameObject.Find("Monster/Swf").GetComponent(typeof(MovieClipBehaviour)) as MovieClipBehaviour).movieClip;
		originalPosY = (int) (transform.position.y);
	}
	
	public virtual void Update ()
	{
		// A label ending in _end restarts its base label, so eat_end jumps back to eat after the
		// last four characters are cut.
		if (mc1.currentLabel.IndexOf("_end") >= 0) mc1.gotoAndPlay(mc1.currentLabel.Substring(0, mc1.currentLabel.Length - 4));
		
		if (MonsterAction == "Default" && mc1.currentLabel != "default") mc1.gotoAndPlay("default");
		
		if (MonsterAction == "Eat" && mc1.currentLabel != "eat") mc1.gotoAndPlay("eat");
	}
	
	public virtual void Main ()
	{
	}
	
}
