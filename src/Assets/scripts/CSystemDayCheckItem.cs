/*
 * Fills one daily check-in reward cell from a goods entry: name, amount, icon, day title, claimed
 * marker and highlight. White or black colours show whether the reward can be taken.
 */
using UnityEngine;
using Calratec;
public class CSystemDayCheckItem : MonoBehaviour
{
    public UILabel Title_;
    public UILabel Number_;
    public UILabel Name_;

    public UISprite NumberBg_;
    public UISprite Bg_;
    public UISprite IconBg_;
    public UISprite Icon_;

    public GameObject isGetGift_;
    public GameObject Renewed_;

    /// <summary>
    /// isget shows the claimed marker. canget chooses white colours with an outlined amount, or
    /// else black colours with no effect. Renewed_ is hidden first and is shown again only by the
    /// checks below.
    /// </summary>
    public void SetInfo(bool isget,bool canget, int index, CGoodsData goodsdata)
    {
        Renewed_.SetActive(false);

        Name_.text = goodsdata.GetTemplete().StrName_;
        Number_.text = goodsdata.Number.ToString();
        
        // Food and consumable icons are named from the goods ID. Tower and tower chip icons use
        // the template's Data_ with a "_0" suffix. For any other type the previous sprite stays.
        if (goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_FOOD || goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_CONSUME)
        {
            Icon_.spriteName = "texture_goods_" + goodsdata.ID;
        }
        else if (goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER || goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
        {
            Icon_.spriteName = "texture_goods_" + goodsdata.GetTemplete().Data_ + "_0";
        }


        if (canget)
        {
            // Renewed_ appears only on a takeable, unclaimed cell whose index is past the taken
            // count. With GetCount 2, index 2 qualifies only once today is taken (<=), while index
            // 3 qualifies in both cases.
            if (!isget)
            {
                if (!ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.IsGetToday)
                {
                    if (ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount < index)
                    {
                        Renewed_.SetActive(true);                    
                    }
                }
                else if (ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount <= index)
                {
                    Renewed_.SetActive(true);                                  
                }

                
            }

            
            IconBg_.color = Color.white;
            Bg_.color = Color.white;
            Icon_.color = Color.white;

            NumberBg_.color = Color.white;
            Name_.color = Color.white;
            Number_.color = Color.white;
            Number_.effectStyle = UILabel.Effect.Outline8;
        }
        else
        {
            IconBg_.color = Color.black;
            Bg_.color = Color.black;
            Icon_.color = Color.black;

            NumberBg_.color = Color.black;
            Name_.color = Color.black;
            Number_.color = Color.black;
            Number_.effectStyle = UILabel.Effect.None;
        }

        if (isget == true)
        {
            isGetGift_.SetActive(true);
        }
        else
        {
            isGetGift_.SetActive(false);
        }

        ShowIndex(index);
    }

    /// <summary>
    /// Sets the title for indexes 0 to 6, the first to the seventh day; any other index keeps the
    /// old title.
    /// </summary>
    private void ShowIndex(int index)
    {
        switch (index)
        {
            case 0:
                Title_.text = "第一天";
                break;
            case 1:
                Title_.text = "第二天";
                break;
            case 2:
                Title_.text = "第三天";
                break;
            case 3:
                Title_.text = "第四天";
                break;
            case 4:
                Title_.text = "第五天";
                break;
            case 5:
                Title_.text = "第六天";
                break;
            case 6:
                Title_.text = "第七天";
                break;
            default:
                break;
        }
    }
}
