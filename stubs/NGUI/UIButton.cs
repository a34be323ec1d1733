// Stand-in for NGUI's UIButton and UIToggle. A click (the OnClick message) runs the button's onClick delegates while it
// is enabled, as NGUI's does; a button with a collider is enabled while both it and its collider are.
// A toggle keeps its checked state.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    static UIButton current_;

    // Not serialized here: the stand-in's callbacks cannot be pointed at a copy's objects, so a copy starts with none.
    [NonSerialized] public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value; else enabled = value;
        }
    }

    void OnClick()
    {
        if (current_ != null || !isEnabled) return;
        current_ = this;
        try { EventDelegate.Execute(onClick); } finally { current_ = null; }
    }
}

public class UIToggle : MonoBehaviour
{
    [SerializeField] bool mIsActive = true;

    public bool value { get { return mIsActive; } set { mIsActive = value; } }
}
