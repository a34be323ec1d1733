// Stand-ins for NGUI's TweenPosition (transform.localPosition), TweenScale (transform.localScale), TweenRotation
// (transform.localRotation, by Euler angles) and TweenAlpha (the
// alpha of the object's widget or panel, or else of the first one under it): each moves its value from `from` to `to`
// as its UITweener runs. Begin(go, duration, to) starts go's tween of that kind from the current value.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        comp.EndBegin();
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        comp.EndBegin();
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor); }

    public static TweenRotation Begin(GameObject go, float duration, Vector3 eulers)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = Vector3.zero;
        comp.to = eulers;
        comp.EndBegin();
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect rect_;

    UIRect Rect()
    {
        if (rect_ == null) rect_ = GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>();
        return rect_;
    }

    public float value
    {
        get { UIRect r = Rect(); return r != null ? r.alpha : 1f; }
        set { UIRect r = Rect(); if (r != null) r.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.EndBegin();
        return comp;
    }
}
