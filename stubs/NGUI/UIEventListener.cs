// Stand-in for NGUI's UIEventListener: delegates for the touch messages its object gets (OnClick, OnPress, OnDrag),
// each called with that object. Get adds one to an object that has none.
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    // Code sets these at run time; Unity does not serialize delegates, so a copy starts with none.
    [NonSerialized] public VoidDelegate onClick;
    [NonSerialized] public BoolDelegate onPress;
    [NonSerialized] public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
