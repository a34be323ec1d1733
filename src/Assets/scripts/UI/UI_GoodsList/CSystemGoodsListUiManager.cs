/*
 * Shows a grid of goods entries and closes with a tween that may hand off to the goods panel. On
 * enable it hooks the close button and the newbie-guide callback, builds one prefab instance per
 * GoodsList entry and starts the open animation. While the guide is unfinished, it also registers
 * the close button as a guide target. A click or a guide callback plays a sound and calls
 * TweenEnd. When the tween finishes, OnTweenEndCallBack opens the goods panel if any towers are
 * pending, then closes this window.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemGoodsListUiManager : CBaseWindow
{
    public GameObject CloseButton;

    public UIGrid Grid_;

    public UIPanel ScrollPanel_;

    public GameObject GoodsPrefab_;


    void OnEnable()
    {
        // Guide callbacks go to the same handler as the button, so the guide can end the window
        // the same way a click does.
        Messenger.AddListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

        UIEventListener.Get(CloseButton).onPress += OnCloseButtonClick;

        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;

        SetInfo();

        AnimationStart(false);

        // The close button is registered under "goodslist_Button" only while the newbie guide is
        // still in progress.
        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
    {
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("goodslist_Button", CloseButton);
    }
        
    }

    void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

        UIEventListener.Get(CloseButton).onPress -= OnCloseButtonClick;

        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;

    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        // The goods panel is queued at priority 99 only when TowerList has entries. This happens
        // before this window is closed.
        if (ISingleton<CSystemGoodsInfoDataManager>.Instance().TowerList.Count > 0)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 99);
        }
        ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
    }

    void OnButtonClickCallBack(GameObject Obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        TweenEnd();
    }

    /// <summary>
    /// SetInfo adds one instantiated child to Grid_ per entry in GetGoodsList_ and repositions the
    /// grid once at the end.
    /// </summary>
    void SetInfo()
    {
        List<CGoodsData> GoodsList = ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList_;
        for (int i = 0; i < GoodsList.Count; i++)
        {
            GameObject Obj = Instantiate(GoodsPrefab_) as GameObject;
            // Assigning transform.parent keeps world scale, so localScale is reset afterwards to
            // give each entry its prefab size inside the grid.
            Obj.transform.parent = Grid_.transform;
            Obj.SetActive(true);
            Obj.transform.localScale = Vector3.one;
            // Towers and tower chips take their icon from the template's Data_ with an "_0"
            // suffix, while other goods use their own ID. Only chips show the Debris marker.
            if (GoodsList[i].GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER || GoodsList[i].GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
            {
                Obj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "texture_goods_" + GoodsList[i].GetTemplete().Data_ + "_0";
                if (GoodsList[i].GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER)
                {
                    Obj.transform.FindChild("Debris").gameObject.SetActive(false);
                }
                else
                {
                    Obj.transform.FindChild("Debris").gameObject.SetActive(true);
                } 
            }
            else
            {
                Obj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "texture_goods_" + GoodsList[i].ID;
                Obj.transform.FindChild("Debris").gameObject.SetActive(false);
            }
            
            // The label joins the template name, "X" and the count, so a name "Gold" with Number 5
            // reads "GoldX5".
            Obj.transform.FindChild("Number").GetComponent<UILabel>().text = GoodsList[i].GetTemplete().StrName_ + "X" + GoodsList[i].Number;
            // Each instance is named after its index in GoodsList, such as "0" or "1".
            Obj.name = i.ToString();
        }
        Grid_.Reposition();
    } 

    private void OnCloseButtonClick(GameObject obj, bool press)
    {
        // Press feedback is handed to CGlobleConfig only for the close button.
        if (obj == CloseButton)
    {
            CGlobleConfig.OnPressHandleEvent(obj, press);
    }
    }
}
