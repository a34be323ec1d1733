// Stand-in for NGUI's UITweener: the base of the tweens. Enabled, a tween waits `delay` seconds, then moves its factor
// from 0 to 1 over `duration` seconds in Update (in real time, so also while the game is paused, if ignoreTimeScale
// is set, as it is by default), easing it by `method` and applying it (OnUpdate). At the end of a Style.Once tween it
// applies the end value and turns itself off, then, with UITweener.current set to it, runs its onFinished delegates
// and sends callWhenFinished to eventReceiver. PlayReverse plays from the end back to the start.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear = 0, EaseOut = 2 }
    public enum Style { Once = 0 }

    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    // Set by code at run time: the stand-in's callbacks cannot be pointed at a copy's objects, so a copy starts with none.
    [NonSerialized] public List<EventDelegate> onFinished = new List<EventDelegate>();
    // A property, not a field, so that the engine stand-in does not wire it to a blank child.
    public GameObject eventReceiver { get; set; }
    public string callWhenFinished;

    bool started_;
    float startTime_;
    float factor_;
    float sign_ = 1f;   // +1 forward, -1 in reverse

    // NGUI's RealTime.deltaTime: the frame's unscaled step (the engine's frames are of fixed length).
    internal static float RealDeltaTime { get { return Time.frameCount == 0 ? 0f : Engine.frameStep; } }

    float AmountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * sign_; } }

    // As NGUI's, a tween takes its first step when it starts.
    protected virtual void Start() { Update(); }

    void Update()
    {
        float delta = ignoreTimeScale ? RealDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        if (!started_) { started_ = true; startTime_ = time + delay; }
        if (time < startTime_) return;

        factor_ += AmountPerDelta * delta;
        if (duration == 0f || factor_ > 1f || factor_ < 0f)
        {
            factor_ = Mathf.Clamp(factor_, 0f, 1f);
            Sample(factor_, true);
            enabled = false;
            if (current == this) return;
            UITweener before = current;
            current = this;
            try
            {
                EventDelegate.Execute(onFinished);
                if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
            }
            finally { current = before; }
        }
        else Sample(factor_, false);
    }

    void OnDisable() { started_ = false; }

    void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp(factor, 0f, 1f);
        if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        sign_ = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    // Gets go's tween of type T (adding one if it has none) and starts it afresh over `duration`.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.started_ = false;
        comp.duration = duration;
        comp.factor_ = 0f;
        comp.sign_ = 1f;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }

    // The end of Begin for a tween whose `to` is set: a zero duration lands at once.
    protected void EndBegin()
    {
        if (duration > 0f) return;
        Sample(1f, true);
        enabled = false;
    }
}
