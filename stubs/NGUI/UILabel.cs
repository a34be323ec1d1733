// Stand-in for NGUI's UILabel: its text and its effect settings (outline and the like), kept as NGUI serializes them.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None = 0, Outline = 2, Outline8 = 3 }

    [SerializeField] string mText = "";
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Vector2 mEffectDistance = new Vector2(1f, 1f);
    [SerializeField] bool mApplyGradient;

    // As in NGUI, null reads back as "".
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
    public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
    public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
}
