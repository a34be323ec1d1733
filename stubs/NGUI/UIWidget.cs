// Stand-in for NGUI's UIRect and UIWidget: the base of panels and of labels, sprites and textures.
// Nothing is drawn: a widget keeps its colour (and so its alpha) and its size in pixels, as NGUI serializes them.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }

    // NGUI rounds the position to whole pixels and the scale to one (a sprite also takes its atlas size, which the
    // stand-in has no atlas to read).
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z));
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(s.x < 0 ? -1f : 1f, s.y < 0 ? -1f : 1f, 1f);
    }
}
