/*
 * Drives one flash-sale slot in the shop. InitData stores the sale window and item, picks the
 * icon, background and category from the item ID, and sets the buy button from the sale state and
 * whether this slot was already bought. Clicking the buy button re-checks that state, then either
 * completes the purchase at once when diamonds suffice or offers a recharge dialog; clicking the
 * icon opens the hero preview for tower items. A purchase builds the sold and granted item lists
 * by category, charges diamonds, writes logs and player data, marks the slot bought under the key
 * saleID*1000+itemID, and opens a goods window. InitData must run before any click or order event
 * arrives, since every handler reads propData_ and flashSaleTime_.
 */
using System;
using System.Collections.Generic;
using LitJson;
using NtUniSdk.Unity3d;
using Calratec;
using UnityEngine;

/// <summary>
/// 限时出售Item类
/// </summary>
public class CSystemShopLimitItem : MonoBehaviour
{
    /// <summary>
    /// 物品Icon
    /// </summary>
    public UISprite HeadSprite;

    /// <summary>
    /// 物品标记
    /// </summary>
    public GameObject Flag;

    /// <summary>
    /// 疯狂抢购按钮
    /// </summary>
    public UIButton PanicButton;

    /// <summary>
    /// 疯狂按钮状态
    /// </summary>
    public UISprite PanicButtonBg;

    /// <summary>
    /// 物品名称
    /// </summary>
    public UILabel Name;

    /// <summary>
    /// 物品个数
    /// </summary>
    public UILabel Number;

    /// <summary>
    /// 价格
    /// </summary>
    public GameObject PriceObj;

    /// <summary>
    /// 价格数值
    /// </summary>
    public UILabel Cost;

    /// <summary>
    /// Background behind the icon; UpdateLimitHeadName swaps its sprite and size by item category.
    /// </summary>
    public UISprite HeadBg;

    /// <summary>
    /// 保存当前对象的 FlashSaleTime 数据
    /// </summary>
    private FlashSaleTime flashSaleTime_;

    /// <summary>
    /// 保存当前对象的 限时出售的道具数据
    /// </summary>
    private PropData propData_;

    /// <summary>
    /// 是否已经支付
    /// </summary>
    public bool ispay_;

    /// <summary>
    /// 限时商品类型(0塔，1通用，2材料)
    /// </summary>
    private int Type_;



    #region 事件回调

    /// <summary>
    /// MonoBehaviour.OnEnable callback
    /// </summary>
    void OnEnable()
    {
        // The buy button and the icon share one click handler, which tells them apart by the
        // sender; OnDisable removes the same three subscriptions so a hidden slot ignores clicks
        // and order events.
        UIEventListener.Get(PanicButton.gameObject).onClick += OnButtonClickCallBack;
        UIEventListener.Get(HeadSprite.gameObject).onClick += OnButtonClickCallBack;
        // Every enabled slot receives the limit-pay broadcast with a product ID and an order flag,
        // and each filters it by its own SMSAgent_ value in OnOrderLimitCallBack.
        Messenger.AddListener<int, bool>(OnOrderLimitCallBack, ESystemEventType.EN_ORDER_SUCCE_LimitPay);
    }

    /// <summary>
    /// MonoBehaviour.OnDisable callback
    /// </summary>
    void OnDisable()
    {
        UIEventListener.Get(PanicButton.gameObject).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(HeadSprite.gameObject).onClick -= OnButtonClickCallBack;
        Messenger.RemoveListener<int, bool>(OnOrderLimitCallBack, ESystemEventType.EN_ORDER_SUCCE_LimitPay);
    }

    /// <summary>
    /// 响应点击方法
    /// </summary>
    private void OnButtonClickCallBack(GameObject obj)
    {
        if (obj == PanicButton.gameObject)
        {
            // UpdateLimitButton returns true only while the sale is Selling and this slot is not
            // yet bought, so the button state is also refreshed before the purchase is allowed.
            if (UpdateLimitButton())
            {
                // Set before the diamond check so OnOrderLimitCallBack accepts the matching
                // product ID; on the dialog path it stays true, so a later limit-pay broadcast for
                // this SMSAgent_ still completes the purchase.
                ispay_ = true;
                if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(propData_.Diamond_))
                {
                    // Called directly with isorder left false, so AddDiamond is skipped; the cost
                    // is taken later by CoustDiamond in OnBuyLimitItemHandleEvent.
                    OnOrderLimitCallBack(propData_.SMSAgent_);
                }
                else
                {
                    ShowDialog();
                }
            }
        }
        else if (obj == HeadSprite.gameObject)
        {
            CGoodsTemplete templete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(propData_.ID_);
            if (templete.Type_ == EGoodsType.EN_GOODS_TOWER || templete.Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
            {
                
                // The tower is looked up by the last two digits of the goods ID, e.g. ID 1203
                // gives tower 3; if no tower data is found the click does nothing.
                CTowerData tower = CGameData.Instance().GetTowerData(templete.ID_ % 100);
                if (tower != null)
                {
                    ISingleton<CSystemHeroPreviewDataManager>.Instance().SetSelectHero(tower);
                    ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_HEROINFO_PANEL);
                }
            }
        }
    }
    #region   弹出框
    //是否是充值信息弹出框
    private void ShowDialog()
    {
        CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,
            EDialogType.EN_DIALOG_TYPE_TIPS);
        dialog.ShowDialog("钻石不足，是否充值", "提示");
        dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        dialog.DestoryOnClick(true);
        // Dialog button presses go to OnDialogClickHandleEvent.
        dialog.delegate_ = OnDialogClickHandleEvent;
    }
    private void OnOrderLimitCallBack(int pid, bool isorder = false)
    {
        // Acts only for this slot's product and only after a buy click set ispay_; clearing ispay_
        // first keeps a repeated broadcast from buying twice.
        if (pid == propData_.SMSAgent_ && ispay_)
        {
            ispay_ = false;
            // When isorder is true, AddDiamond is called with the item's Diamond_ before the
            // purchase completes; the direct path from a click skips this call.
            if (isorder)
            {
                // 扣除钻石
                CGameData.Instance().AddDiamond(propData_.Diamond_, true);
            }
            OnBuyLimitItemHandleEvent(propData_.ID_);
        }
    }
    #endregion

    /// <summary>
    /// 限时抢购按钮响应事件
    /// </summary>
    /// <param name="id"></param>
    private void OnBuyLimitItemHandleEvent(int id)
    {
        // Returns early for an ID from another item; the call from OnOrderLimitCallBack always
        // passes this slot's own ID.
        if (id != propData_.ID_)
        {
            return;
        }

        // sellListData is what gets logged as the resource change and goodsList is what is handed
        // to the goods window; the two differ only for category 0.
        List<CSellGoods> sellListData = new List<CSellGoods>();
        List<CGoodsData> goodsList = new List<CGoodsData>();

        if (Type_ == 0)
        {
            CGoodsData goodsdata = new CGoodsData();
            goodsdata.ID = propData_.ID_;
            goodsdata.Number = propData_.Number_;
            goodsList.Add(goodsdata);

            // For category 0 the template's Data_ names a tower; if the player already owns it,
            // the log records item 400 plus the tower ID with the tower's GetNeedNumber_ count
            // instead of the bought item, e.g. tower ID 7 logs item 407.
            if (CGameData.Instance().IsHaveTower(ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(propData_.ID_).Data_))
            {
                CTowerTemplete tower = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(propData_.ID_).Data_);
                CSellGoods goods = new CSellGoods();
                goods.item_id = 400 + tower.ID_;
                goods.item_num = tower.GetNeedNumber_;
                sellListData.Add(goods);
            }
            else
            {
                CSellGoods goods = new CSellGoods();
                goods.item_id = propData_.ID_;
                goods.item_num = propData_.Number_;
                sellListData.Add(goods); 
            }
        }
        else if (Type_ == 1)
        {
            CSellGoods goods = new CSellGoods();
            goods.item_id = propData_.ID_;
            goods.item_num = propData_.Number_;
            sellListData.Add(goods);

            CGoodsData goodsdata = new CGoodsData();
            goodsdata.ID = propData_.ID_;
            goodsdata.Number = propData_.Number_;
            goodsList.Add(goodsdata);
        }
        else if (Type_ == 2)
        {
            CSellGoods goods = new CSellGoods();
            goods.item_id = propData_.ID_;
            goods.item_num = propData_.Number_;
            sellListData.Add(goods);

            CGoodsData goodsdata = new CGoodsData();
            goodsdata.ID = propData_.ID_;
            goodsdata.Number = propData_.Number_;
            goodsList.Add(goodsdata);
        }

        // The result of SetGoodsList decides which window opens at the end: GOODS_PANEL when true,
        // GOODSLIST_PANEL otherwise.
        bool isOpen = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodsList);
        ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
        CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(13, string.Empty, "[]", 0, 0, JsonMapper.ToJson(sellListData), string.Empty);
        // CoustDiamond's return value splits the spend log: Diamond_ minus it and it, e.g.
        // Diamond_ 100 with a return of 30 logs 70 and 30.
        int cost = CGameData.Instance().CoustDiamond(propData_.Diamond_);
        CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("LimitBuy", propData_.Diamond_ - cost, cost);
        CGameData.Instance().GetWriteGameLogMgr().CreateLimitBuyLog(propData_.ID_);
        // Crystal and player data are written and the logs saved and sent before the slot is
        // marked bought; the final UpdateLimitButton then shows it as sold out.
        ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
        CGameData.Instance().SaveWriteGameLogData();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        // The key joins sale window and item, e.g. sale ID 3 and item 405 give 3405, so the item
        // can be bought once per sale window; UpdateLimitButton reads the same key.
        ISingleton<CSystemShopDataManager>.Instance().AddLimit(flashSaleTime_.ID * 1000 + propData_.ID_);
        if (isOpen)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
        }
        else
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL);
        }
        UpdateLimitButton();
    }


    private void OnDialogClickHandleEvent(int number)
    {
        // Only button 1 opens the shop's pay view, through a broadcast; any other value does
        // nothing here.
        if (number == 1)
        {
            Messenger.Broadcast(EUIEventType.EN_UI_SHOP_SHOPPAYSHOW);
        }
    }

    #endregion

    #region 界面状态 更新

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData(FlashSaleTime fsTime, PropData proData)
    {
        // Both fields must be set before the two updates below, which read them.
        flashSaleTime_ = fsTime;
        propData_ = proData;
        UpdateLimitHeadName();
        UpdateLimitButton();
    }

    /// <summary>
    /// 更新道具名称和头像
    /// </summary>
    private void UpdateLimitHeadName()
    {
        CGoodsTemplete goodsTemplete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(propData_.ID_);
        // With no template nothing is shown and Type_ keeps its previous value, which
        // OnBuyLimitItemHandleEvent then uses as the category.
        if (goodsTemplete != null)
        {
            // IDs 301 to 399 are category 0 with the special background at 112 pixels; 401 to 499
            // are category 1 with the flag shown; everything else, including exactly 300, 400 and
            // 500, is category 2 and builds the icon name from the item ID itself.
            if (propData_.ID_ > 300 && propData_.ID_ < 400)
            {
                HeadSprite.spriteName = "texture_goods_" + goodsTemplete.Data_ + "_" + 0;
                HeadBg.spriteName = "texture_goods_SpecialDebrisBar";
                HeadBg.SetDimensions(112, 112);
                Flag.SetActive(false);
                Type_ = 0;
            }
            else if (propData_.ID_ > 400 && propData_.ID_ < 500)
            {
                HeadSprite.spriteName = "texture_goods_" + goodsTemplete.Data_ + "_" + 0;
                HeadBg.spriteName = "texture_goods_bg";
                HeadBg.SetDimensions(100, 100);
                Flag.SetActive(true);
                Type_ = 1;
            }
            else
            {
                HeadSprite.spriteName = "texture_goods_" + propData_.ID_;
                HeadBg.spriteName = "texture_goods_bg";
                HeadBg.SetDimensions(100, 100); 
                Flag.SetActive(false);
                Type_ = 2;
            }
            // The name label gets the template name followed by x and the count, e.g. a count of 5
            // appends x5.
            Name.text = string.Format("{0} x{1}", goodsTemplete.StrName_, propData_.Number_);
            Number.text = propData_.Number_.ToString();
            Cost.text = propData_.Diamond_.ToString();
        }
    }

    /// <summary>
    /// 更新LimitButton上的显示状态
    /// </summary>
    private bool UpdateLimitButton()
    {
        // Only the Selling state can return true; UnSellStart shows the not-started sprite, and
        // any other state leaves the button's enabled flag and sprite as they were.
        if (flashSaleTime_.Type == ShopFlashSaleType.Selling)
        {
            bool limit = ISingleton<CSystemShopDataManager>.Instance().GetLimit(flashSaleTime_.ID * 1000 + propData_.ID_);

            if (limit == false)
            {
                PanicButton.enabled = true;
                PanicButtonBg.spriteName = "texture_shop_PanicBuyingNormal";
                return true;
            }
            else
            {
                PanicButton.enabled = false;
                PanicButtonBg.spriteName = "texture_shop_SoldOut";
            }
        }
        else if (flashSaleTime_.Type == ShopFlashSaleType.UnSellStart)
        {
            PanicButton.enabled = false;
            PanicButtonBg.spriteName = "texture_shop_NotStarted";
        }
        // Reached on every path except the purchasable one, which returns early without resizing
        // the sprite.
        PanicButtonBg.MakePixelPerfect();
        return false;
    }


    #endregion
}
