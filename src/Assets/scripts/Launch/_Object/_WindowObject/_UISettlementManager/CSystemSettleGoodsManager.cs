/*
 * Fills one reward slot on the win screen. With isGetInfo true, it shows the icon and count for
 * the given goods, choosing the icon by template type and the background by ID. With false, it
 * hides the icon and count and resets the background; goodsData is not read in that case, so null
 * is accepted.
 */
using UnityEngine;
using Calratec;

public class CSystemSettleGoodsManager : MonoBehaviour {

	public UISprite Bg,Icon;

	public UILabel Number;

	public GameObject Flag;

	public void SetGoodsInfo(bool isGetInfo, CGoodsData goodsData)
	{
		if(isGetInfo == true)
		{
			Icon.gameObject.SetActive(true);
			Number.gameObject.SetActive(true);
			Flag.SetActive(false);
            // Consumables and food use the ID, so ID 101 gives "texture_goods_101". Towers and
            // tower chips use the template's Data_ plus "_0" and also show Flag for chips. Any
            // other type keeps the previous icon.
            if (goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_CONSUME || goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_FOOD)
            {
                Icon.spriteName = "texture_goods_" + goodsData.ID;
            }
            else if (goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER || goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
            {
                if (goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
                {
                    Flag.SetActive(true);
                }
                Icon.spriteName = "texture_goods_" + goodsData.GetTemplete().Data_ + "_0";
            }
			Number.text = goodsData.Number.ToString();
            // IDs below 400 get the plain background and IDs of 400 or more get the high-goods
            // bar.
            if (goodsData.ID < 400)
            {
                Bg.spriteName = "texture_common_figure_2";
            }
            else
            {
                Bg.spriteName = "texture_common_highgoods_bar";
            }
			Icon.MakePixelPerfect();
			
		}
		else
		{
			Icon.gameObject.SetActive(false);
			Number.gameObject.SetActive(false);
            Bg.spriteName = "texture_common_figure_2";
		}
	}
}
