/*
 * Narrows this object to 80% of its starting X scale while the player movie clip is on frames 12
 * through 18. On every other frame it restores the full width.
 */
using System;
using pumpkin.display;
using UnityEngine;

[Serializable]
public class PlayerMotionTween : MonoBehaviour
{
    private MovieClip mc1;

    private Vector3 originalScale;

    private int jumpFrame;

    private int fallFrame;

    public virtual void Start()
    {
        this.mc1 = ((MovieClipBehaviour) GameObject.Find("_Player/Swf").GetComponent(typeof(MovieClipBehaviour))).movieClip;
        // The scale is stored once, and each frame sets X from this stored value, so narrowing
        // never compounds.
        this.originalScale = base.transform.localScale;
        print("ScaleX:" + base.transform.localScale.x + "\nScaleY:" + base.transform.localScale.y + "\nScaleZ:" + base.transform.localScale.z);
    }

    public virtual void Update()
    {
        if ((12 <= this.mc1.currentFrame) && (this.mc1.currentFrame <= 18))
        {
            Vector3 localScale = base.transform.localScale;
            localScale.x = this.originalScale.x * 0.8f;
            base.transform.localScale = localScale;
        }
        else
        {
            Vector3 restoredScale = base.transform.localScale;
            restoredScale.x = this.originalScale.x;
            base.transform.localScale = restoredScale;
        }
    }

    public virtual void Main()
    {
    }
}
