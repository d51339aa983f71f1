/*
 * Scrolls the material's main texture by adding changeOffset to a stored offset on each physics
 * step, wrapping each axis into the range -1 to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureMove : MonoBehaviour
{
    private float offsetX;

    private float offsetY;

    public Vector2 changeOffset;

    private float width;

    private float height;

    private float seg;

    public TextureMove()
    {
        this.changeOffset = new Vector2(0f, 0f);
    }

    public virtual void FixedUpdate()
    {
        // Each axis is updated only when its step is nonzero, so an axis with no step keeps the
        // offset the material already has.
        if (this.changeOffset.x != 0f)
        {
            this.offsetX += this.changeOffset.x;
            // Wraps by one whole texture. With a step of 0.3, 0.9 becomes 1.2 and then 0.2, which
            // looks the same on a repeating texture.
            if (this.offsetX > 1f)
            {
                this.offsetX -= 1f;
            }
            if (this.offsetX < -1f)
            {
                this.offsetX += 1f;
            }
            Vector2 mainTextureOffset = base.renderer.material.mainTextureOffset;
            mainTextureOffset.x = this.offsetX;
            base.renderer.material.mainTextureOffset = mainTextureOffset;
        }
        if (this.changeOffset.y != 0f)
        {
            this.offsetY += this.changeOffset.y;
            if (this.offsetY > 1f)
            {
                this.offsetY -= 1f;
            }
            if (this.offsetY < -1f)
            {
                this.offsetY += 1f;
            }
            Vector2 verticalTextureOffset = base.renderer.material.mainTextureOffset;
            verticalTextureOffset.y = this.offsetY;
            base.renderer.material.mainTextureOffset = verticalTextureOffset;
        }
    }

    public virtual void Main()
    {
    }

    public virtual void Start()
    {
        this.width = base.transform.localScale.x;
        this.height = base.transform.localScale.y;
        // seg is one divided by the X scale; for example, a scale of 200 gives 0.005.
        this.seg = 1f / this.width;
    }
}
