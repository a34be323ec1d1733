// Stand-in for NGUI's UIPanel, SpringPanel and UIDragScrollView. A panel keeps its draw depth, its alpha and its clip
// region (baseClipRegion: centre x, y and size; clipOffset: how far the clipped view has scrolled).
// A spring panel moves its panel's object towards `target` each frame, shifting the clip offset by as much, as a
// scroll view does, and turns itself off on arrival. Dragging a scroll view is UIScrollView's work, which the game
// does not use: a drag-scroll-view forwards nothing.
using System;
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] int mDepth;
    [SerializeField] float mAlpha = 1f;
    [SerializeField] Vector4 mClipRange;
    [SerializeField] Vector2 mClipOffset;

    public int depth { get { return mDepth; } set { mDepth = value; } }
    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp(value, 0f, 1f); } }
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = SpringLerp(before, target, strength, UITweener.RealDeltaTime);
        bool arrived = (after - target).magnitude < 0.1f;
        if (arrived) { after = target; enabled = false; }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector2 offset = panel.clipOffset;
            panel.clipOffset = new Vector2(offset.x - (after.x - before.x), offset.y - (after.y - before.y));
        }
    }

    // NGUIMath.SpringLerp: per millisecond, a step of strength/1000 of the way left.
    static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = (int)Math.Round(deltaTime * 1000f);
        float step = Mathf.Clamp(0.001f * strength, 0f, 1f);
        float t = 1f - (float)Math.Pow(1f - step, ms);
        return from + (to - from) * t;
    }
}

public class UIDragScrollView : MonoBehaviour { }
