/*
 * Drives the daily sign-in window: on enable it loads the day-check data, draws a row of reward
 * items and the make-up sign-in counter, and sends today's sign-in request if today is not yet
 * marked as got. Clicks on the close and make-up buttons go through one shared handler. Network
 * replies arrive as Messenger events whose handlers grant the reward, write game logs, save player
 * and sign-in data and open a goods panel. IsSendRequest_ is the shared guard that keeps a second
 * request from being sent while one is still outstanding. A completed diamond order feeds back
 * into the same make-up request path.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;
using NtUniSdk.Unity3d;
public class CSystemDayCheckUIManager : CBaseWindow
{
    public GameObject CloseButton_;
    /// <summary>
    /// One item per day slot; ShowWeekInfo indexes GoodsdataList_ with the same index, so that list
    /// needs at least as many entries as this array.
    /// </summary>
    public CSystemDayCheckItem[] QianDaoItem_;

    #region 补签
    public GameObject AddQianDaoButton_;                //补签的按钮
    public GameObject Retroactive_;                     //补签父节点
    public GameObject DescInfo_;                        //补签描述
    public UILabel AddQiandaoLable_;                    //补签机会文本  
    public UILabel AddQianPriceLabel_;                  //补签机会所需钻石文本
    #endregion
    /// <summary>
    /// Set just before each SendDoDayCheck or SendAddDayCheck call and cleared only in the two
    /// completion handlers, so a request whose reply never arrives keeps further requests blocked
    /// while this component lives.
    /// </summary>
    private bool IsSendRequest_ = false;
    /// <summary>
    /// Unity calls this each time the window becomes active, and OnDisable undoes every
    /// subscription, so repeated opens do not stack handlers.
    /// </summary>
    void OnEnable()
    {
        // Runs first because every Show method below reads DataProgress_, NowDate_ and
        // GoodsdataList_ from this manager.
        ISingleton<CSystemDayCheckDataManager>.Instance().InitData();

        UIEventListener.Get(CloseButton_).onClick += OnButtonCallBack;
        UIEventListener.Get(AddQianDaoButton_).onClick += OnButtonCallBack;
        Messenger.AddListener(OnDoDayCheckHandleEvent, ESystemEventType.EN_DAYCHECK_DO_CHECK_COMPLETE);
        Messenger.AddListener(OnAddDayCheckHandleEvent, ESystemEventType.EN_DAYCHEK_ADD_CHECK_COMPLETE);
        // Raised after a diamond purchase started from the make-up button completes.
        Messenger.AddListener<NtOrderInfo>(OnOrderSignSucceCallBack, ESystemEventType.EN_ORDER_SUCCE_SIGN);

        AnimationStart(true);

        // The three Show calls draw the current state; if a sign-in is still pending they run
        // again below.
        ShowButton();
        ShowWeekInfo();
        ShowQianDao();
        //----------    今天是否签到   → （补签机会 = 补签机会数 + 1）→ 发送签到请求
        if (!ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.IsGetToday)
        {
            //----------    当天还没签到      
            if (CNetWorkManager.GetInstance().IsHaveNetWork() && !IsSendRequest_ && ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.AddQianDao())            //如果有网络
            {
                IsSendRequest_ = true;
                ISingleton<CNetWorkDataManager>.Instance().SendDoDayCheck();        //请求今天签到
            }

            // Redraws after AddQianDao so the grid and counter reflect whatever it changed before
            // the server replies.
            ShowWeekInfo();
            ShowQianDao();
        }
    }

    /// <summary>
    /// Runs when the closing tween started by TweenEnd finishes; only then is the window actually
    /// closed.
    /// </summary>
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
    }

    /// <summary>
    /// Removes exactly the handlers added in OnEnable.
    /// </summary>
    void OnDisable()
    {
        UIEventListener.Get(CloseButton_).onClick -= OnButtonCallBack;
        UIEventListener.Get(AddQianDaoButton_).onClick -= OnButtonCallBack;
        Messenger.RemoveListener(OnDoDayCheckHandleEvent, ESystemEventType.EN_DAYCHECK_DO_CHECK_COMPLETE);
        Messenger.RemoveListener(OnAddDayCheckHandleEvent, ESystemEventType.EN_DAYCHEK_ADD_CHECK_COMPLETE);
        Messenger.RemoveListener<NtOrderInfo>(OnOrderSignSucceCallBack, ESystemEventType.EN_ORDER_SUCCE_SIGN);
    }
    /// <summary>
    /// 已经补签则"补签按钮"不显示     
    /// </summary>
    private void ShowButton()            //显示button
    {
        // When no make-up is possible DescInfo_ is shown and Retroactive_ hidden; otherwise
        // Retroactive_ is shown and DescInfo_ keeps whatever state it had.
        if (!ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.CanAddQianDao())
        {
            DescInfo_.SetActive(true);
            Retroactive_.SetActive(false);
        }
        else
        {
            Retroactive_.SetActive(true);
        }
    }

    private void ShowWeekInfo()                                 //更新七天的签到状态
    {
        for (int i = 0; i < QianDaoItem_.Length; i++)
        {
            CSystemDayCheckItem itemtemp = QianDaoItem_[i];
            // First flag is i < GetCount, second is i < NowDate_. Example: GetCount 3 and NowDate_
            // 4 give the first flag to items 0–2, the second to items 0–3, and neither to items 4
            // onward.
            itemtemp.SetInfo(i <= ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount - 1,
                              i < (ISingleton<CSystemDayCheckDataManager>.Instance().NowDate_), i, ISingleton<CSystemDayCheckDataManager>.Instance().GoodsdataList_[i]);

        }
    }


    #region 购买钻石
    private void OnDialogGoldClickHandleEvent(int index)
    {
        // Index 1 is the second button of the double-button dialog built in ShowDialog, which
        // registers this method as its delegate.
        if (index == 1)
        {
            //进入钻石商店
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
        }
    }
    #endregion
    #region 按钮响应
    private void OnButtonCallBack(GameObject Obj)
    {
        // The click sound plays for both buttons before branching on which one was pressed.
        ISingleton<CAudioManager>.Instance().PlayAudio("button");

        if (CloseButton_ == Obj)                               //==================点击关闭
        {
            // Data is saved before the closing tween, since the window is closed from
            // OnTweenEndCallBack.
            ISingleton<CSystemDayCheckDataManager>.Instance().SaveData();
            TweenEnd();
        }
        else if (AddQianDaoButton_ == Obj)                     //==================点击补签
        {
            //今天还没签到则提示先签到
            if (!ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.IsGetToday)
            {
                // Make-up is refused until today's normal sign-in is marked as got; the dialog has
                // no buttons and is destroyed on click.
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.ShowDialog("今天还没签到，请签到!", "提示");
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                dialog.DestoryOnClick(true);
                return;
            }

            // With enough diamonds the make-up request is sent; the diamonds are deducted later in
            // OnAddDayCheckHandleEvent.
            if (CGameData.Instance().GetAllDiamond() >= (int)CGlobleConfig.AddCheckGold)
            {
                if (CNetWorkManager.GetInstance().IsHaveNetWork() && !IsSendRequest_ && ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.AddQianDao())                  //增加签到 
                {
                    IsSendRequest_ = true;
                    ISingleton<CNetWorkDataManager>.Instance().SendAddDayCheck();
                }
            }
            else
            {
                // Without enough diamonds an order panel is opened instead, and its success event
                // reaches OnOrderSignSucceCallBack.
                ISingleton<CGameOrderManager>.instance.OrderPID = 4;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL);
            }

            // Redraws after either branch, so any change made by AddQianDao shows immediately.
            ShowWeekInfo();
            ShowQianDao();
        }
    }

    private void ShowDialog()
    {
        // Builds a two-button tips dialog whose choice is routed to OnDialogGoldClickHandleEvent.
        CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        dialog.ShowDialog("钻石不足,是否购买？", "提示");
        dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        dialog.delegate_ = OnDialogGoldClickHandleEvent;
        dialog.DestoryOnClick(true);


    }

    #endregion
    /// <summary>
    /// 补签次数信息
    /// </summary>
    private void ShowQianDao()
    {

        // Called before LeaveCount_ is read on the next line.
        ISingleton<CSystemDayCheckDataManager>.Instance().GetLeaveCount();//获取可补签次数
        AddQiandaoLable_.text = "当前可补签" + ISingleton<CSystemDayCheckDataManager>.Instance().LeaveCount_ + "次";
        // The label shows the configured diamond price of one make-up sign-in.
        AddQianPriceLabel_.text = CGlobleConfig.AddCheckGold.ToString();
    }
    /// <summary>
    /// 当天签到成功后（发放签到物品整个流程）
    /// </summary>
    private void OnDoDayCheckHandleEvent()
    {
        // Clears the guard so later requests can be sent.
        IsSendRequest_ = false;
        //=================写游戏日志================
        CGoodsData goodsdata = ISingleton<CSystemDayCheckDataManager>.Instance().GoodsdataList_[ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount - 1];
        List<CSellGoods> sellList = new List<CSellGoods>();
        // Log type 3 marks a normal sign-in. ID 101 writes a gain log with the day count, plus a
        // resource log with empty lists.
        if (goodsdata.ID == 101)
        {
            CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("WeekLogin", ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount.ToString(), goodsdata.Number);
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(3, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, "[]", 0, 0, "[]", string.Empty);
        }
        else if (goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER)
        {
            // A tower not yet owned is logged as its Data_ joined by "_" to its initial star
            // value.
            if (!CGameData.Instance().IsHaveTower(goodsdata.GetTemplete().Data_))
            {
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(3, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, "[]", 0, 0, string.Empty, goodsdata.GetTemplete().Data_ + "_" + ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(goodsdata.GetTemplete().Data_).InitialStar_.ToString());
            }
            else
            {
                CSellGoods cgoods = new CSellGoods();
                // An owned tower is logged as item 400 + Data_ with the template's GetNeedNumber_
                // count; for example Data_ 5 gives item_id 405.
                cgoods.item_id = 400 + goodsdata.GetTemplete().Data_;
                cgoods.item_num = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(goodsdata.GetTemplete().Data_).GetNeedNumber_;
                sellList.Add(cgoods);
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(3, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, "[]", 0, 0, LitJson.JsonMapper.ToJson(sellList), string.Empty);
            }
        }
        else
        {
            // Any other goods are logged with their own ID and Number, serialized as a one-element
            // JSON list.
            CSellGoods cgoods = new CSellGoods();
            cgoods.item_id = goodsdata.ID;
            cgoods.item_num = goodsdata.Number;
            sellList.Add(cgoods);
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(3, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, "[]", 0, 0, LitJson.JsonMapper.ToJson(sellList), string.Empty);
        }

        //========================================================
        List<CGoodsData> goodsList = new List<CGoodsData>();
        // The reward goes to the goods manager, and the value returned by SetGoodsList picks which
        // panel opens below.
        goodsList.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(goodsdata.ID, goodsdata.Number));
        //=======================================

        bool over = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodsList);
        ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
        // Player data is written after the goods are applied.
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());

        //=====当天签到日志========
        CGameData.Instance().SaveWriteGameLogData();
        // Logs are saved locally before being sent.
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();//发送写游戏日志
        //=======================
        //////////////当天领取奖品//////////////////
        ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.SetTodayIsGet();
        // True opens the single-goods panel; false opens the goods-list panel.
        if (over)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
        }
        else
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL);
        }
        // Persists the sign-in progress after SetTodayIsGet, then redraws the grid and counter.
        ISingleton<CSystemDayCheckDataManager>.Instance().SaveData();
        ShowWeekInfo();
        ShowQianDao();
    }
    /// <summary>
    /// 补签成功后（发放补签物品流程）
    /// </summary>
    private void OnAddDayCheckHandleEvent()
    {
        // Clears the guard set by the make-up request.
        IsSendRequest_ = false;
        // Diamonds are deducted only after the server confirms the make-up; the returned value is
        // used in the spend log below.
        int gold = CGameData.Instance().CoustDiamond((int)CGlobleConfig.AddCheckGold);

        // Counts one more make-up sign-in done today.
        ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.TodayAddNumber_++;

        // Same reward lookup as OnDoDayCheckHandleEvent at GetCount - 1, but every log here uses
        // type 4 instead of 3.
        CGoodsData goodsdata = ISingleton<CSystemDayCheckDataManager>.Instance().GoodsdataList_[ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount - 1];
        List<CSellGoods> sellList = new List<CSellGoods>();
        //=================写游戏日志================
        if (goodsdata.ID == 101)
        {
            CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("WeekLogin", ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount.ToString(), goodsdata.Number);
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(4, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, "[]", 0, 0, "[]", string.Empty);
        }
        else if (goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER)
        {
            if (!CGameData.Instance().IsHaveTower(goodsdata.GetTemplete().Data_))
            {
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(4, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, "[]", 0, 0, string.Empty, goodsdata.GetTemplete().Data_ + "_" + ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(goodsdata.GetTemplete().Data_).InitialStar_.ToString());
            }
            else
            {
                CSellGoods cgoods = new CSellGoods();
                cgoods.item_id = 400 + goodsdata.GetTemplete().Data_;
                cgoods.item_num = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(goodsdata.GetTemplete().Data_).GetNeedNumber_;
                sellList.Add(cgoods);
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(4, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, "[]", 0, 0, LitJson.JsonMapper.ToJson(sellList), string.Empty);
            }
        }
        else
        {
            CSellGoods cgoods = new CSellGoods();
            cgoods.item_id = goodsdata.ID;
            cgoods.item_num = goodsdata.Number;
            sellList.Add(cgoods);
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(4, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, "[]", 0, 0, LitJson.JsonMapper.ToJson(sellList), string.Empty);
        }

        //==================== 花费钻石日志=========================
        CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuWeekLogin", (int)CGlobleConfig.AddCheckGold - gold, gold);
        //=========================================================
        List<CGoodsData> goodsList = new List<CGoodsData>();
        // Grants the goods the same way as a normal sign-in; the return value again chooses the
        // panel.
        goodsList.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(goodsdata.ID, goodsdata.Number));
        ////////////////////////////////
        bool over = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodsList);
        ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());

        //=====补签日志========
        CGameData.Instance().SaveWriteGameLogData();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();//发送签到后写游戏日志
        //=====================
        if (over)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
        }
        else
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL);
        }
        // After saving, only the button state is redrawn here, so the make-up controls hide once
        // no make-up remains.
        ISingleton<CSystemDayCheckDataManager>.Instance().SaveData();
        ShowButton();
    }
    /// <summary>
    /// 签到补偿购买钻石成功
    /// </summary>
    /// <param name="info"></param>
    private void OnOrderSignSucceCallBack(NtOrderInfo info)
    {
        // Credits exactly one make-up price of diamonds, so OnAddDayCheckHandleEvent can deduct
        // them later.
        CGameData.Instance().AddDiamond((int)CGlobleConfig.AddCheckGold, false);
        // int.Parse throws if productId is not a plain integer, and then the request below is not
        // sent.
        CGameData.Instance().GetWriteGameLogMgr().CreatePrepaidLog(int.Parse(info.productId), (int)CGlobleConfig.AddCheckGold, info.productCurrentPrice, string.Empty, (int)info.orderStatus, info.orderDesc, info.orderChannel, info.orderId);
        // Same guarded make-up request as the button path.
        if (CNetWorkManager.GetInstance().IsHaveNetWork() && !IsSendRequest_ && ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.AddQianDao())                  //增加签到 
        {
            IsSendRequest_ = true;
            ISingleton<CNetWorkDataManager>.Instance().SendAddDayCheck();
        }

    }
}
