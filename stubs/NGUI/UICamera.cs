// Stand-in for NGUI's UICamera: the UI's event camera, and the way a touch reaches an object. A host delivers a touch
// as NGUI does: UICamera.Notify(go, "OnPress", true), Notify(go, "OnPress", false), Notify(go, "OnClick", null)
// (Notify(go, "OnDrag", Vector2 delta) for a drag), each a SendMessage to that object if it is active.
// currentCamera is the camera last set, or else the Camera of the first enabled UICamera in the scene.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list_ = new List<UICamera>();
    static Camera currentCamera_;
    static bool notifying_;

    public static Camera currentCamera
    {
        get
        {
            if (currentCamera_ != null) return currentCamera_;
            foreach (UICamera c in list_) { Camera cam = c.GetComponent<Camera>(); if (cam != null) return cam; }
            return null;
        }
        set { currentCamera_ = value; }
    }

    void OnEnable() { list_.Add(this); }
    void OnDisable() { list_.Remove(this); }

    // As NGUI's: a message sent while another is being delivered is dropped.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (notifying_) return;
        notifying_ = true;
        try { if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj); }
        finally { notifying_ = false; }
    }
}
