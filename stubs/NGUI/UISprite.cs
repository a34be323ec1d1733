// Stand-in for NGUI's UISprite and UISpriteAnimation. A sprite keeps the name of its atlas picture and its fill amount;
// there is no atlas, so a sprite animation (which steps through an atlas's frames) has nothing to play.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName;
    [SerializeField] float mFillAmount = 1f;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    // 0..1, as NGUI clamps it.
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp(value, 0f, 1f); } }
}

public class UISpriteAnimation : MonoBehaviour { }
