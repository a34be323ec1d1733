/*
 * Fills one lottery result slot in the shop. The head sprite comes from the tower template ID, so
 * template 12 uses texture_goods_12_0. Any type other than the default value and GetDebris is
 * shown as a special reward, with its effect delayed by delayTime; plain debris shows its piece
 * count instead.
 */
#region

using Calratec;
using UnityEngine;

#endregion

public class CSystemShopFoodItem : MonoBehaviour
{
    public UISprite HeadSprite;
    public UISprite BgSprite;
    public GameObject DebrisSprite;

    public UILabel DebrisNumber;

    public GameObject Effect;
    public ParticleSystem EffectBg;

    public void InitData(LotteryTower lotteryData, float delayTime)
    {
        HeadSprite.spriteName = "texture_goods_" + lotteryData.towerData.templeteID + "_0";
        if (lotteryData.type != default(ShopLuckDraw) && lotteryData.type != ShopLuckDraw.GetDebris)
        {
            DebrisSprite.SetActive(false);
            DebrisNumber.gameObject.SetActive(false);
            Effect.SetActive(true);   
            EffectBg.startDelay = delayTime;
            BgSprite.spriteName = "texture_goods_SpecialDebrisBar";
            BgSprite.MakePixelPerfect();
            return;
        }

        DebrisSprite.SetActive(true);
        DebrisNumber.gameObject.SetActive(true);
        DebrisNumber.text = lotteryData.number.ToString();
        Effect.SetActive(false);
        BgSprite.spriteName = "texture_goods_bg";
        BgSprite.MakePixelPerfect();
    }
}
