// Stand-in for NGUI's UITexture: a widget showing one texture. (NGUI types it Texture; the engine stand-in has
// Texture2D only.)
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] Texture2D mTexture;

    public Texture2D mainTexture { get { return mTexture; } set { mTexture = value; } }
}
