/*
 * Runs the shop window, which has three tabs: a lottery tab that sells item 202 one or ten at a
 * time and grants random rewards, a limited-time sale tab with four prompt items, and a recharge
 * tab built from the recharge config. Start sets panel depths and builds all three tabs once.
 * OnEnable and OnDisable attach and detach the button handlers and Messenger listeners, and those
 * events carry order results, sale-period updates and tab switches. A purchase goes from a buy
 * button through a diamond check either to the order dialog or to InitBalance. InitBalance runs
 * GetDebris, which spends diamonds, rolls rewards, saves player data and logs, and animates result
 * heads. The fields LotteryList_, the first-draw flags and fsTime_ link the draw, the share popup
 * and the sale countdown.
 */
using UnityEngine;
using System.Collections;
using LitJson;

using System.Collections.Generic;
using Calratec;

using NtUniSdk.Unity3d;


/// <summary>
/// Start reads a UIPanel on this same object, and so does Balance, so both objects need one for
/// depth setup to work.
/// </summary>
public class CSystemShopUIManager : CBaseWindow
{
    /// <summary>
    /// Start places this panel one level above the prompt and pay panels.
    /// </summary>
    public UIPanel OtherPanel;

    public GameObject FoodButton;
    public UISprite FoodSprite;

    public GameObject LimitButton;
    public UISprite LimitSprite;

    public GameObject PayButton;
    public UISprite PaySprite;

    public GameObject CloseButton;

    public GameObject FoodObj;
    public GameObject LimitObj;
    public GameObject PayObj;

    /// <summary>
    /// Popup that shows the draw results. Start gives it the highest depth, so it covers every tab.
    /// </summary>
    public GameObject Balance;

    public GameObject BuyOnceButton;
    public GameObject BuyTenButton;

    public UILabel OnceDesc;
    public UILabel OnceLabel;
    public UILabel TenLabel;

    public GameObject GoodsInfo;
    public UILabel GoodsTitle;
    public UILabel GodosDesc;

    /// <summary>
    /// Pressing this head or TenFoodHead shows the GoodsInfo tooltip for item 202; releasing it
    /// hides the tooltip.
    /// </summary>
    public GameObject OnecFoodHead;
    public GameObject TenFoodHead;

    /// <summary>
    /// Parent of the cloned result heads. GetDebris moves it to a different spot for one result
    /// than for ten.
    /// </summary>
    public UIGrid DebrisGrid;

    public GameObject SureButton;
    /// <summary>
    /// OnceButton and TenButton sit inside Balance and start another draw. InitBalance shows only
    /// the one that matches the current mode.
    /// </summary>
    public GameObject OnceButton;
    public GameObject TenButton;
    /// <summary>
    /// Template that is cloned once per draw result into DebrisGrid.
    /// </summary>
    public GameObject HeadItem;

    public UILabel BuyLabel;
    public UILabel DiamondNum;

    public Transform Origin;

    /// <summary>
    /// Set only by InitBalance. OnGoodsInfoOver reads it to choose the single-draw or ten-draw rule
    /// for the share popup.
    /// </summary>
    private bool IsOnceDrawCard_; //是否为单抽

    /// <summary>
    /// Loaded from the shop log in InitData. OnGoodsInfoOver sets it to true once the share popup
    /// has been queued for that draw type.
    /// </summary>
    private bool IsHaveOnceDrawCard = false;     //是否第一次抽奖
    private bool IsHaveTenDrawCard = false;      //是否第一次十连抽


    //Limit
    public UILabel PromptTime;
    /// <summary>
    /// Start puts this panel, like PayPanel, one depth above the window.
    /// </summary>
    public UIPanel PromptPanel;
    public UIGrid PromptGrid;
    public GameObject PromptItem;
    /// <summary>
    /// Its click opens the paid refresh dialog for the sale items.
    /// </summary>
    public GameObject RefreshLimit;

    //pay
    public UIPanel PayPanel;
    public GameObject PayItem;

    /// <summary>
    /// Adds up frame time so that Update refreshes the countdown label about once per second.
    /// </summary>
    private float deltatime_ = 0;
    /// <summary>
    /// The sale period that the countdown follows. InitLimitObj, the auto branch of InitLimitData
    /// and UpdateFlashSaleTime assign it, and Update reads it every second after Start.
    /// </summary>
    private FlashSaleTime fsTime_;

    /// <summary>
    /// Result heads currently in DebrisGrid. OnClearDebrisObj destroys them before each new draw.
    /// </summary>
    private List<GameObject> HeadList = new List<GameObject>();
    /// <summary>
    /// The four sale item components cloned in InitLimitObj. Each one is filled from the matching
    /// index of PropDataList.
    /// </summary>
    private List<CSystemShopLimitItem> PromptList = new List<CSystemShopLimitItem>();
    /// <summary>
    /// False while a draw animation runs. Sure, Once and Ten ignore clicks until OnTweenFinished
    /// sets it back to true.
    /// </summary>
    private bool isTweenOver = true;

    /// <summary>
    /// Rewards from the last draw whose type is neither GetDebris nor 0. GetDebris clears it at the
    /// start of every draw.
    /// </summary>
    private List<LotteryTower> LotteryList_ = new List<LotteryTower>(); //召唤到的武将

    /// <summary>
    /// In OnBuyShopFoodHandleEvent this chooses between drawing right away and opening the Balance
    /// popup through InitBalance.
    /// </summary>
    private bool IsAtFoodSuccess_ = false;

    /// <summary>
    /// Result of SetGoodsList from the last draw. When it is true, OnTweenFinished queues the goods
    /// panel.
    /// </summary>
    private bool IsShowGoodsPanel_ = false;

    /// <summary>
    /// Depth order example: if this window has depth 5, the prompt and pay panels get 6, OtherPanel
    /// gets 7 and Balance gets 8. Unity calls OnEnable before the first Start, so listeners exist
    /// before InitData builds the tabs.
    /// </summary>
    void Start()
    {
        int depth = gameObject.GetComponent<UIPanel>().depth + 1;
        PromptPanel.depth = depth;
        PayPanel.depth = depth;
        OtherPanel.depth = depth + 1;
        Balance.GetComponent<UIPanel>().depth = depth + 2;
        InitData();
    }

    void Update()
    {
        // Resetting to 0 instead of subtracting 1 drops the overshoot. For example, 1.03 s becomes
        // 0, so the label can fall slightly behind real time.
        if (deltatime_ >= 1f)
        {
            deltatime_ = 0;
            SetPromptShow(fsTime_);
        }
        deltatime_ += Time.deltaTime;
    }

    void OnEnable()
    {
        // Shop data is reloaded on every enable, while the tabs are built only once in Start.
        ISingleton<CSystemShopDataManager>.Instance().InitData();
        FlashSaleTime fsDate = ISingleton<CSystemShopDataManager>.Instance().GetFlashSaleData();
        // Sets IsPassSelling the first time the window opens while the current sale is in its
        // Selling phase. Once the flag is true, later enables leave it unchanged.
        if (fsDate != null && !ISingleton<CSystemShopDataManager>.Instance().IsPassSelling && fsDate.Type == ShopFlashSaleType.Selling)
        {
            ISingleton<CSystemShopDataManager>.Instance().IsPassSelling = true;
        }

        // Every += here is matched by a -= in OnDisable. Without that, each re-enable would stack
        // another delegate and a single click would run the handler more than once.
        UIEventListener.Get(FoodButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(LimitButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(PayButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;

        UIEventListener.Get(BuyOnceButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(BuyTenButton).onClick += OnButtonClickCallBack;

        UIEventListener.Get(SureButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(OnceButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(TenButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(RefreshLimit).onClick += OnButtonClickCallBack;

        UIEventListener.Get(OnecFoodHead).onPress += OnButtonPress;
        UIEventListener.Get(TenFoodHead).onPress += OnButtonPress;


        Messenger.AddListener(EUIEventType.EN_UI_GOODSINFO_OVER, OnGoodsInfoOver);
        Messenger.AddListener(EUIEventType.EN_UI_SHOP_BUYONEFOOD, UpdateFoodData);
        Messenger.AddListener<FlashSaleTime>(EUIEventType.EN_UI_SHOP_FLASHSALESHOW, UpdateFlashSaleTime);
        Messenger.AddListener(EUIEventType.EN_UI_SHOP_SHOPPAYSHOW, OnShopPayShow);
        Messenger.AddListener<int>(ESystemEventType.EN_BUY_SHOP_FOOD_ITEM_COMPLETE, OnBuyShopFoodHandleEvent);

        // Reports the result of an order for a lottery pack: whether it was the single pack,
        // whether it went through, and the order details.
        Messenger.AddListener<bool, bool, NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_FOOD, OnOrderFoodCallBack);

        AnimationStart();
    }
    void OnDisable()
    {
        // Puts LookCamera back to depth 1 and saves the shop log, so purchase flags set in this
        // window are kept after it closes.
        CGlobleConfig.LookCamera.depth = 1;
        ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());


        UIEventListener.Get(FoodButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(LimitButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(PayButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;

        UIEventListener.Get(BuyOnceButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(BuyTenButton).onClick -= OnButtonClickCallBack;

        UIEventListener.Get(SureButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(OnceButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(TenButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(RefreshLimit).onClick -= OnButtonClickCallBack;

        UIEventListener.Get(OnecFoodHead).onPress -= OnButtonPress;
        UIEventListener.Get(TenFoodHead).onPress -= OnButtonPress;

        Messenger.RemoveListener(EUIEventType.EN_UI_GOODSINFO_OVER, OnGoodsInfoOver);
        Messenger.RemoveListener(EUIEventType.EN_UI_SHOP_BUYONEFOOD, UpdateFoodData);
        Messenger.RemoveListener<int>(ESystemEventType.EN_BUY_SHOP_FOOD_ITEM_COMPLETE, OnBuyShopFoodHandleEvent);
        Messenger.RemoveListener<FlashSaleTime>(EUIEventType.EN_UI_SHOP_FLASHSALESHOW, UpdateFlashSaleTime);
        Messenger.RemoveListener(EUIEventType.EN_UI_SHOP_SHOPPAYSHOW, OnShopPayShow);

        Messenger.RemoveListener<bool, bool, NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_FOOD, OnOrderFoodCallBack);
    }

    /// <summary>
    /// Runs after the closing tween started by TweenEnd. It closes the window and resumes the
    /// battle only when a game has started and the recover panel is not open.
    /// </summary>
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_SHOP_PANEL);

        if (CGlobleConfig.isStartGame_ && ISingleton<CGameSceneControl>.Instance().IsOpenRecoverPanel_ == false)
        {
            ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();

        }
    }

    /// <summary>
    /// Both heads show the same item 202 tooltip, placed at x -110 for the single head and x 220
    /// for the ten head. If the template lookup returns null, the tooltip is hidden again.
    /// </summary>
    private void OnButtonPress(GameObject obj, bool ispress)
    {
        if (obj == OnecFoodHead)
        {
            if (ispress)
            {
                GoodsInfo.SetActive(true);
                GoodsInfo.transform.localPosition = new Vector3(-110f, 100f, 0f);
                CGoodsTemplete templete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(202);
                if (templete != null)
                {
                    GoodsTitle.text = templete.StrName_;
                    GodosDesc.text = templete.StrDesc_;
                }
                else
                {
                    GoodsInfo.SetActive(false);
                }
            }
            else
            {
                GoodsInfo.SetActive(false);
            }
        }
        else if (obj == TenFoodHead)
        {
            if (ispress)
            {
                GoodsInfo.SetActive(true);
                GoodsInfo.transform.localPosition = new Vector3(220f, 100f, 0f);
                CGoodsTemplete templete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(202);
                if (templete != null)
                {
                    GoodsTitle.text = templete.StrName_;
                    GodosDesc.text = templete.StrDesc_;
                }
                else
                {
                    GoodsInfo.SetActive(false);
                }
            }
            else
            {
                GoodsInfo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// For the buy buttons: with enough diamonds, InitBalance spends them and draws. Otherwise the
    /// order dialog opens, and a single buy uses FirstBuyFood while the shop log shows no earlier
    /// single purchase.
    /// </summary>
    private void OnButtonClickCallBack(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (obj == FoodButton)
        {
            SetButtonPressed(obj);
        }
        else if (obj == LimitButton)
        {
            SetButtonPressed(obj);
        }
        else if (obj == PayButton)
        {
            SetButtonPressed(obj);
        }
        else if (obj == CloseButton)
        {
            // Starts the closing tween, which ends in OnTweenEndCallBack.
            TweenEnd();
        }
        else if (obj == BuyOnceButton)
        {
            int needDiamond = ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_;
            if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(needDiamond))
            { //钻石够
                InitBalance(true);
            }
            else
            {
                Logger.i(" 是否第一次购买过了   " + CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood);
                if (!CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood)
                {
                    OnDialogShow(ProductOrderType.FirstBuyFood);
                }
                else
                {
                    OnDialogShow(ProductOrderType.OneFood);
                }

            }
        }
        else if (obj == BuyTenButton)
        {
            int needDiamond = ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_;
            if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(needDiamond))
            { //钻石够
                InitBalance(false);
            }
            else
            {
                OnDialogShow(ProductOrderType.TenFood);
            }
        }
        else if (obj == SureButton)
        {
            // Sure, Once and Ten do nothing while a result animation is still playing.
            if (isTweenOver)
            {
                Balance.SetActive(false);
            }
        }
        else if (obj == OnceButton) //投石问路动画
        {
            if (isTweenOver)
            {
                // Buying again from Balance skips InitBalance, so the labels and the
                // IsOnceDrawCard_ mode stay as they were when Balance opened.
                int needDiamond = ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_;
                if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(needDiamond))
                {
                    StartCoroutine(GetDebris(true));
                }
                else
                {
                    // Without enough diamonds, Balance closes and the order dialog opens for the
                    // pack just shown.
                    OnDialogShow(ProductOrderType.OneFood);
                    Balance.SetActive(false);
                }
            }
        }
        else if (obj == TenButton)
        {
            if (isTweenOver)
            {
                int needDiamond = ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_;
                if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(needDiamond))
                {
                    StartCoroutine(GetDebris(false));
                }
                else
                {
                    OnDialogShow(ProductOrderType.TenFood);
                    Balance.SetActive(false);
                }

            }
        }
        else if (obj == RefreshLimit)
        {
            ShowRefreshDialog();
        }
    }

    /// <summary>
    /// The first-draw flags must be read from the log before any draw can happen. The tabs are
    /// built next, and ShopPanelIndex 0, 1 or 2 picks the starting tab; any other value falls back
    /// to Food.
    /// </summary>
    private void InitData()
    {
        IsHaveOnceDrawCard = CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood;
        IsHaveTenDrawCard = CGameData.Instance().GetPlayerGameShopLog().IsBuyTenFood;
        InitFoodData();
        InitLimitObj();
        InitPayData();

        if (CGlobleConfig.ShopPanelIndex == 0)
        {
            SetButtonPressed(FoodButton);
        }
        else if (CGlobleConfig.ShopPanelIndex == 1)
        {
            SetButtonPressed(LimitButton);
        }
        else if (CGlobleConfig.ShopPanelIndex == 2)
        {
            SetButtonPressed(PayButton);
        }
        else
        {
            SetButtonPressed(FoodButton);
        }
        // Leaves the index at 2, so a later open that does not set it lands on the recharge tab.
        CGlobleConfig.ShopPanelIndex = 2;
        
        
        SendNotDeliverOrderIDMessage();

    }

    /// <summary>
    /// Broadcasts each order that was not yet delivered as EN_ORDER_SUCCE, then empties the
    /// manager's list so none is broadcast twice, and sends the game log.
    /// </summary>
    private void SendNotDeliverOrderIDMessage()
    {
        List<NtOrderInfo> infos = ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos;

        for(int i = 0 ;i < infos.Count ; i ++)
        {
            Messenger.Broadcast<NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE, infos[i]);
        }
        // infos refers to this same list, so it is cleared only after the loop has finished
        // reading it.
        ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Clear();

        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

    }

    /// <summary>
    /// Shows one tab page and gives its button the pressed sprite; the other two get normal
    /// sprites. MakePixelPerfect resizes each sprite to its new image. An object that matches no
    /// button changes nothing.
    /// </summary>
    private void SetButtonPressed(GameObject obj)
    {
        if (obj == FoodButton)
        {
            FoodObj.SetActive(true);
            FoodSprite.spriteName = "texture_shop_FoodPressed";
            FoodSprite.MakePixelPerfect();

            LimitSprite.spriteName = "texture_shop_LimitedTimeSaleNormal";
            LimitSprite.MakePixelPerfect();
            LimitObj.SetActive(false);
            PayObj.SetActive(false);
            PaySprite.spriteName = "texture_shop_PayNormal";
            PaySprite.MakePixelPerfect();
        }
        else if (obj == LimitButton)
        {
            FoodObj.SetActive(false);
            FoodSprite.spriteName = "texture_shop_FoodNormal";
            FoodSprite.MakePixelPerfect();

            LimitSprite.spriteName = "texture_shop_LimitedTimeSalePressed";
            LimitSprite.MakePixelPerfect();
            LimitObj.SetActive(true);
            PayObj.SetActive(false);
            PaySprite.spriteName = "texture_shop_PayNormal";
            PaySprite.MakePixelPerfect();
        }
        else if (obj == PayButton)
        {
            FoodObj.SetActive(false);
            FoodSprite.spriteName = "texture_shop_FoodNormal";
            FoodSprite.MakePixelPerfect();

            LimitSprite.spriteName = "texture_shop_LimitedTimeSaleNormal";
            LimitSprite.MakePixelPerfect();
            LimitObj.SetActive(false);
            PayObj.SetActive(true);
            PaySprite.spriteName = "texture_shop_PayPressed";
            PaySprite.MakePixelPerfect();
        }


    }

    #region Food
    private void InitFoodData()
    {
        // The result popup starts hidden. The price labels show the current single and ten-pack
        // diamond costs.
        Balance.SetActive(false);
        UpdateFoodData();

        OnceLabel.text = ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_.ToString();
        TenLabel.text = ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_.ToString();
    }

    /// <summary>
    /// Called at init and on EN_UI_SHOP_BUYONEFOOD. The description shows the guaranteed-hero text
    /// until the shop log records a single purchase, then the hero-or-fragment text.
    /// </summary>
    private void UpdateFoodData()
    {
        if (CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood)
        {
            OnceDesc.text = "赠送英雄或碎片";
        }
        else
        {
            OnceDesc.text = "首次购买必得英雄";
        }
    }
    #endregion


    #region Limit

    void InitLimitObj()
    {
        // fsTime_ is set before anything else here, because SetPromptShow and the restore check
        // below both read it.
        fsTime_ = ISingleton<CSystemShopDataManager>.Instance().GetFlashSaleData();
        SetPromptShow(fsTime_);
        // Four sale slots are cloned under the template's own parent. A clone without
        // CSystemShopLimitItem still appears but is not added to PromptList.
        for (int i = 0; i < 4; i++)
        {
            GameObject obj = Instantiate(PromptItem) as GameObject;
            if (obj != null)
            {
                obj.transform.parent = PromptItem.transform.parent;
                obj.transform.localScale = Vector3.one;
                obj.SetActive(true);
                CSystemShopLimitItem cslimitItem = obj.GetComponent<CSystemShopLimitItem>();
                if (cslimitItem != null)
                {
                    PromptList.Add(cslimitItem);
                }
            }
        }
        PromptGrid.repositionNow = true;
        // The saved manual refresh is restored only if it belongs to the current sale period.
        // Example: log auto ID 7, current sale ID 7 and refresh ID 3 restores set 3; if the
        // current sale is 8, auto mode loads the new period instead.
        if (fsTime_.ID == CGameData.Instance().GetPlayerGameShopLog().ShopLimitAutoID && CGameData.Instance().GetPlayerGameShopLog().ShopLimitRefreshID > 0)
        {
            ISingleton<CSystemShopDataManager>.Instance().IsLimitAuto = false;
            FlashSaleTime fsData = ISingleton<CSystemShopDataManager>.Instance().RefreshLimitLog(CGameData.Instance().GetPlayerGameShopLog().ShopLimitRefreshID);
            ISingleton<CSystemShopDataManager>.Instance().LastLimitID = fsData.ID;
            // A FlashSaleNil result leaves the sale items as they were.
            if (fsData.Type != ShopFlashSaleType.FlashSaleNil)
            {
                for (int index = 0; index < PromptList.Count; index++)
                {
                    PromptList[index].InitData(fsData, fsData.PropDataList[index]);
                }
            }
        }
        else
        {
            ISingleton<CSystemShopDataManager>.Instance().IsLimitAuto = true;
            InitLimitData();
        }
    }

    /// <summary>
    /// Auto mode loads the current sale, records its ID as ShopLimitAutoID and moves the countdown
    /// to it. Manual mode asks RefreshLimit for a new set and records its ID as ShopLimitRefreshID
    /// without changing fsTime_. Callers set IsLimitAuto first and save the shop log afterwards.
    /// </summary>
    private void InitLimitData()
    {
        FlashSaleTime fsData = new FlashSaleTime();
        if (ISingleton<CSystemShopDataManager>.Instance().IsLimitAuto)
        {
            fsData = ISingleton<CSystemShopDataManager>.Instance().GetFlashSaleData();
            CGameData.Instance().GetPlayerGameShopLog().ShopLimitAutoID = fsData.ID;
            fsTime_ = fsData;
        }
        else
        {
            fsData = ISingleton<CSystemShopDataManager>.Instance().RefreshLimit();
            CGameData.Instance().GetPlayerGameShopLog().ShopLimitRefreshID = fsData.ID;
        }

        // The ID of whichever set was loaded is kept in the data manager as LastLimitID.
        ISingleton<CSystemShopDataManager>.Instance().LastLimitID = fsData.ID;
        if (fsData.Type != ShopFlashSaleType.FlashSaleNil)
        {
            for (int index = 0; index < PromptList.Count; index++)
            {
                // Slot index i takes PropDataList entry i, so the four slots show the set's first
                // four props.
                PromptList[index].InitData(fsData, fsData.PropDataList[index]);
            }
        }
    }


    #endregion

    #region Pay

    private void InitPayData()
    {
        // One pay item is cloned per recharge entry. A null list leaves the tab empty.
        List<CRechargeData> Rechargelist = ISingleton<CRechargeConfig>.Instance().GetCRechargeList();

        if (Rechargelist != null)
        {
            for (int index = 0; index < Rechargelist.Count; index++)
            {
                GameObject obj = Instantiate(PayItem) as GameObject;
                if (obj != null)
                {
                    // The clone is named after Index_ padded to two digits; for example, 3 becomes
                    // "03".
                    obj.name = Rechargelist[index].Index_.ToString("D2");
                    obj.transform.parent = PayItem.transform.parent;
                    obj.transform.localScale = Vector3.one;
                    obj.SetActive(true);
                    CSystemShopPayItem cs = obj.GetComponent<CSystemShopPayItem>();

                    // The product order type follows list position plus 9, so the first entry gets
                    // 9 and the second gets 10.
                    cs.ProductOrderType = index + 9;
                    if (cs != null)
                    {
                        cs.InitData(Rechargelist[index]);
                    }
                }
            }
        }
    }

    #endregion

    #region Order
    /// <summary>
    /// A completed order credits exactly the price of the chosen pack and writes a prepaid log;
    /// int.Parse throws FormatException on a non-numeric productId. InitBalance then runs whether
    /// or not isorder is set, and it spends that same price on the draw.
    /// </summary>
    private void OnOrderFoodCallBack(bool isone, bool isorder, NtOrderInfo info)
    {
        if (isorder)
        {
            if (isone)
            {
                CGameData.Instance().AddDiamond(ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_);
                CGameData.Instance().GetWriteGameLogMgr().CreatePrepaidLog(int.Parse(info.productId), ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_, info.productCurrentPrice, "", (int)info.orderStatus, info.orderDesc, info.orderChannel, info.orderId);
            }
            else
            {
                CGameData.Instance().AddDiamond(ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_);
                CGameData.Instance().GetWriteGameLogMgr().CreatePrepaidLog(int.Parse(info.productId), ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_, info.productCurrentPrice, "", (int)info.orderStatus, info.orderDesc, info.orderChannel, info.orderId);
            }
        }
        InitBalance(isone);
    }
    #endregion

    /// <summary>
    /// Sets the popup labels and the matching again-button, then draws. GetDebris yields only at
    /// its end, so StartCoroutine runs the whole draw immediately, before Balance becomes visible.
    /// </summary>
    private void InitBalance(bool isOnce)
    {
        IsOnceDrawCard_ = isOnce;
        if (isOnce)
        {
            DiamondNum.text = ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_.ToString();
            BuyLabel.text = "成功购买1个福寿果，赠送：";
            OnceButton.SetActive(true);
            TenButton.SetActive(false);
        }
        else
        {
            DiamondNum.text = ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_.ToString();
            BuyLabel.text = "成功购买10个福寿果，赠送：";
            OnceButton.SetActive(false);
            TenButton.SetActive(true);
        }

        StartCoroutine(GetDebris(isOnce));
        Balance.SetActive(true);
    }

    #region Balance
    /// <summary>
    /// 投石问路动画
    /// </summary>
    private IEnumerator GetDebris(bool isOnce)
    {
        // Does the whole purchase in one pass: clears old heads, rolls rewards, spends diamonds,
        // grants items, picks which rewards go into LotteryList_, writes logs and saves, then
        // creates animated heads. isTweenOver stays false until the last head's tween finishes.
        LotteryList_.Clear();
        isTweenOver = false;
        if (isOnce)
        {
            OnClearDebrisObj();
            LotteryTower data = ISingleton<CSystemShopDataManager>.Instance().GetRandomOnce();
            List<CSellGoods> goods = new List<CSellGoods>();
            CSellGoods goods1 = new CSellGoods();
            // The resource log always starts with item 202: one unit for a single draw, ten for a
            // ten draw.
            goods1.item_id = 202;
            goods1.item_num = 1;
            goods.Add(goods1);

            // CoustDiamond returns a part of the cost that the log line below records separately.
            // Example: price 60 with a return of 20 logs 40 and 20.
            int costfree = CGameData.Instance().CoustDiamond(ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_);
            int towerid = data.towerData.templeteID;


            if (data.type == ShopLuckDraw.GetHero)
            {
                CSellGoods goods2 = new CSellGoods();
                // A hero reward is logged as item ID template ID plus 300; for example, template
                // 12 becomes item 312.
                goods2.item_id = towerid + 300;
                goods2.item_num = 1;
                goods.Add(goods2);
            }
            else if (data.type == ShopLuckDraw.GetDebris || data.type == ShopLuckDraw.GetDebrisByModel || data.type == ShopLuckDraw.GetDebrisByUnModel)
            {
                // A fragment reward logs the goods template found at item ID template ID plus 400,
                // and adds data.number fragments to that tower.
                CGoodsTemplete goodstemplete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(400 + data.towerData.templeteID);
                CSellGoods goods2 = new CSellGoods();
                goods2.item_id = goodstemplete.ID_;
                goods2.item_num = data.number;
                goods.Add(goods2);

                ISingleton<CSystemShopDataManager>.Instance().AddDebris(towerid, data.number);
            }

            ISingleton<CSystemShopDataManager>.Instance().AddGoods(202, 1);
            // Plain GetDebris and type 0 results are left out, while both model-based fragment
            // types are kept. Only kept results reach the goods panel and the share checks.
            if (data.type != ShopLuckDraw.GetDebris && data.type != 0)
            {
                LotteryList_.Add(data);
            }
            // A single draw sets the screenshot flag only when this is the player's first single
            // draw and something was kept.
            if (LotteryList_.Count != 0 && !IsHaveOnceDrawCard)
            {
                CGlobleConfig.IsShowScreenShotInShop = true;
            }
            List<CGoodsData> goodsList = new List<CGoodsData>();
            for (int i = 0; i < LotteryList_.Count; i++)
            {
                goodsList.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(300 + LotteryList_[i].towerData.templeteID, 1));
            }
            IsShowGoodsPanel_ = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodsList);
            for (int i = 0; i < LotteryList_.Count; i++)
            {
                if (LotteryList_[i].type == ShopLuckDraw.GetHero)
                {
                    // Only kept results of type GetHero add a tower, even though the goods panel
                    // lists every kept result.
                    CGameData.Instance().AddTower(LotteryList_[i].towerData.GetTemplete().ID_);
                }
            }
            CGameData.Instance().GetWriteGameLogMgr().CreateDrawCardLog(1);
            CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("DrawCard", ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_ - costfree, costfree);
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(14, string.Empty, "[]", 0, 0, JsonMapper.ToJson(goods));

            // The shop log, player data and crystal data are all written before the animation
            // starts, so the spent diamonds and rewards are saved right away.
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
            CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

            GameObject Tower = Instantiate(HeadItem) as GameObject;
            if (Tower != null)
            {
                // A single result is placed at the grid position (0, 45) and grows from scale
                // zero; its tween is the one that reports completion.
                DebrisGrid.transform.localPosition = new Vector3(0f, 45.0f, 0f);
                Tower.transform.localPosition = Vector3.zero;
                Tower.transform.parent = DebrisGrid.transform;
                Tower.transform.localScale = Vector3.zero;
                Tower.SetActive(true);
                CSystemShopFoodItem ShopFood = Tower.GetComponent<CSystemShopFoodItem>();
                if (ShopFood != null)
                {
                    ShopFood.InitData(data, 0);
                }
                HeadList.Add(Tower);
                StartCoroutine(DebrisTween(Tower, 0, true));
            }
        }
        else
        {
            OnClearDebrisObj();
            List<LotteryTower> datalist = ISingleton<CSystemShopDataManager>.Instance().GetRandomTen();
            // If GetRandomTen returns null, nothing is spent, saved or shown.
            if (datalist != null)
            {
                List<CSellGoods> goods = new List<CSellGoods>();
                CSellGoods goods1 = new CSellGoods();
                goods1.item_id = 202;
                goods1.item_num = 10;
                goods.Add(goods1);
                int costfree = CGameData.Instance().CoustDiamond(ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_);
                for (int i = 0; i < datalist.Count; i++)
                {
                    int towerid = datalist[i].towerData.templeteID;
                    if (datalist[i].type != ShopLuckDraw.GetDebris && datalist[i].type != 0)
                    {
                        LotteryList_.Add(datalist[i]);
                    }

                    if (datalist[i].type == ShopLuckDraw.GetHero)
                    {
                        CSellGoods goods2 = new CSellGoods();
                        goods2.item_id = towerid + 300;
                        // Unlike a single draw, a ten-draw hero is logged with a count equal to
                        // the template's InitialStar_.
                        goods2.item_num = datalist[i].towerData.GetTemplete().InitialStar_;
                        goods.Add(goods2);
                    }
                    else if (datalist[i].type == ShopLuckDraw.GetDebris || datalist[i].type == ShopLuckDraw.GetDebrisByModel || datalist[i].type == ShopLuckDraw.GetDebrisByUnModel)
                    {
                        CGoodsTemplete goodstemplete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(400 + datalist[i].towerData.templeteID);
                        CSellGoods goods2 = new CSellGoods();
                        goods2.item_id = goodstemplete.ID_;
                        goods2.item_num = datalist[i].number;
                        goods.Add(goods2);

                        ISingleton<CSystemShopDataManager>.Instance().AddDebris(towerid, datalist[i].number);
                    }
                }

                List<CGoodsData> goodsList = new List<CGoodsData>();
                for (int i = 0; i < LotteryList_.Count; i++)
                {
                    goodsList.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(300 + LotteryList_[i].towerData.templeteID, 1));
                }
                IsShowGoodsPanel_ = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodsList);
                for (int i = 0; i < LotteryList_.Count; i++)
                {
                    if (LotteryList_[i].type == ShopLuckDraw.GetHero)
                    {
                        CGameData.Instance().AddTower(LotteryList_[i].towerData.GetTemplete().ID_);
                    }
                }
                if (LotteryList_.Count != 0)
                {
                    // The screenshot flag is set on the first ten draw, or on a later one when any
                    // kept result has a template ID above 22.
                    if (!IsHaveTenDrawCard || IsContainHero())
                    {
                        CGlobleConfig.IsShowScreenShotInShop = true;
                    }
                }
                ISingleton<CSystemShopDataManager>.Instance().AddGoods(202, 10);
                CGameData.Instance().GetWriteGameLogMgr().CreateDrawCardLog(10);
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("DrawCard", ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_ - costfree, costfree);
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(14, string.Empty, "[]", 0, 0, JsonMapper.ToJson(goods));

                ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
                CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

                // Ten heads are laid out from (-271, 114), and the grid arranges them after all
                // are created.
                DebrisGrid.transform.localPosition = new Vector3(-271f, 114.0f, 0f);

                float DelayTime = 0;
                for (int i = 0; i < datalist.Count; i++)
                {
                    GameObject Tower = Instantiate(HeadItem) as GameObject;
                    if (Tower != null)
                    {
                        Tower.transform.localPosition = Vector3.zero;
                        Tower.transform.parent = DebrisGrid.transform;
                        Tower.transform.localScale = Vector3.zero;
                        Tower.SetActive(true);
                        // Each head starts 0.2 s after the previous one: entry 0 at 0 s, entry 9
                        // at 1.8 s. The last tween therefore ends about 2.3 s after the draw.
                        DelayTime = i * 0.2f;
                        CSystemShopFoodItem ShopFood = Tower.GetComponent<CSystemShopFoodItem>();
                        if (ShopFood != null)
                        {
                            ShopFood.InitData(datalist[i], DelayTime);
                        }
                        HeadList.Add(Tower);
                        // Only the last head gets the completion callback, so isTweenOver turns
                        // true once, after every head has appeared.
                        if (datalist.Count == i + 1)
                        {
                            StartCoroutine(DebrisTween(Tower, DelayTime, true));
                        }
                        else
                        {
                            StartCoroutine(DebrisTween(Tower, DelayTime, false));
                        }
                    }
                }

                DebrisGrid.repositionNow = true;
            }
        }
        yield return null;
    }

    private IEnumerator DebrisTween(GameObject obj, float delayTime, bool isAddCall)
    {
        // Scales the head from zero to full size over 0.5 s after delayTime. The coroutine waits
        // the same delay before playing the deal sound, so the sound matches the start of each
        // head's growth.
        TweenScale scale = CGlobleConfig.AddToweenScale(obj, Vector3.zero, Vector3.one, 0.5f, delayTime, UITweener.Method.Linear, UITweener.Style.Once);
        if (isAddCall)
        {
            EventDelegate.Add(scale.onFinished, OnTweenFinished);
        }
        yield return new WaitForSeconds(delayTime);
        ISingleton<CAudioManager>.Instance().PlayAudio("deal");
    }

    private void OnClearDebrisObj()
    {
        // Entries that are already destroyed are skipped. The list is emptied either way, so the
        // next draw starts with no heads.
        for (int index = 0; index < HeadList.Count; index++)
        {
            if (HeadList[index] != null)
            {
                Destroy(HeadList[index]);
            }
        }
        HeadList.Clear();
        DebrisGrid.repositionNow = true;
    }

    /// <summary>
    /// Runs on EN_UI_GOODSINFO_OVER. If the last draw kept any result, it queues the share panel
    /// for a first single draw, or for a ten draw that is the first one or has a template ID above
    /// 22. It then marks that first draw as done.
    /// </summary>
    private void OnGoodsInfoOver()
    {
        if (LotteryList_.Count != 0)
        {
            if (IsOnceDrawCard_ && !IsHaveOnceDrawCard)
            {
                CGlobleConfig.IsShowScreenShot_ = true;
                CGlobleConfig.IsWinScene_ = true;
                IsHaveOnceDrawCard = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHARE_PANEL);
            }
            else if (!IsOnceDrawCard_)
            {

                if (!IsHaveTenDrawCard || IsContainHero())
                {
                    CGlobleConfig.IsShowScreenShot_ = true;
                    CGlobleConfig.IsWinScene_ = true;
                    IsHaveTenDrawCard = true;
                    ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHARE_PANEL);
                }
            }



        }
    }

    /// <summary>
    /// Returns true at the first kept result whose template ID is above 22, and false for an empty
    /// list.
    /// </summary>
    private bool IsContainHero()
    {
        for (int index = 0; index < LotteryList_.Count; index++)
        {
            if (LotteryList_[index].towerData.templeteID > 22)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs when the last head's tween finishes. It opens the goods panel at order 99 when
    /// SetGoodsList asked for it, then unlocks the Balance buttons.
    /// </summary>
    private void OnTweenFinished()
    {
        if (IsShowGoodsPanel_)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 99);
        }
        isTweenOver = true;
    }
    #endregion

    private void SetPromptShow(FlashSaleTime fsTime)
    {
        // A FlashSaleNil period leaves the countdown label unchanged.
        if (fsTime.Type != ShopFlashSaleType.FlashSaleNil)
        {
            PromptTime.text = ISingleton<CSystemShopDataManager>.Instance().DateDiff(fsTime);
        }
    }

    #region Event
    /// <summary>
    /// 特价限购时间更新推送
    /// </summary>
    /// <param name="fsTime"></param>
    private void UpdateFlashSaleTime(FlashSaleTime fsTime)
    {
        // A new sale period forces auto mode and clears the stored sets. Resetting
        // ShopLimitRefreshID to 0 also stops InitLimitObj from restoring an old manual refresh
        // later, because that check needs a value above 0. The slots are then refilled and the log
        // saved.
        fsTime_ = fsTime;
        ISingleton<CSystemShopDataManager>.Instance().IsLimitAuto = true;
        ISingleton<CSystemShopDataManager>.Instance().ClearLimit();
        CGameData.Instance().GetPlayerGameShopLog().ShopLimitRefreshID = 0;
        InitLimitData();
        ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
    }

    /// <summary>
    /// 打开充值界面
    /// </summary>
    private void OnShopPayShow()
    {
        // Triggered by EN_UI_SHOP_SHOPPAYSHOW and by confirming the low-diamond dialog.
        SetButtonPressed(PayButton);
    }
    #endregion

    //显示提示
    private void OnDialogShow(ProductOrderType orderType)
    {
        // OrderPID is set before the order panel is queued, so it already holds the chosen product
        // type when the panel opens.
        ISingleton<CGameOrderManager>.instance.OrderPID = (int)orderType;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL);
    }


    //刷新商品
    private void ShowRefreshDialog()
    {
        // Creates a two-button tips dialog under the UI root that destroys itself on click. Its
        // answer goes to OnRefreshDialogClickHandleEvent.
        CSimpleDialog confirm = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        confirm.ShowDialog("是否花费100钻石立即刷新特卖商品?", "提示");
        confirm.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        confirm.DestoryOnClick();
        confirm.delegate_ = OnRefreshDialogClickHandleEvent;
    }

    /// <summary>
    /// 刷新限时道具
    /// </summary>
    /// <param name="number"></param>
    void OnRefreshDialogClickHandleEvent(int number)
    {
        // Only answer 1 acts. The refresh costs 100 diamonds, checked and spent the same way as a
        // draw. IsLimitAuto is set to false before InitLimitData, so that call loads a new manual
        // set and records its ID in the shop log, which is then saved. Without enough diamonds,
        // the recharge prompt opens.
        if (number == 1)
        {
            if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(100))
            {
                int costfree = CGameData.Instance().CoustDiamond(100);
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("LimitBuy", 100 - costfree, costfree);
                CGameData.Instance().SaveWriteGameLogData();

                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
                ISingleton<CSystemShopDataManager>.Instance().IsLimitAuto = false;
                ISingleton<CSystemShopDataManager>.Instance().ClearLimit();
                InitLimitData();
                ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
            }
            else
            {
                ShowDialog();
            }
        }
    }


    /// <summary>
    /// 显示提示框
    /// </summary>
    void ShowDialog()
    {
        // Built the same way as the refresh dialog. A confirm switches to the recharge tab.
        CSimpleDialog confirm = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        confirm.ShowDialog("钻石不足，是否充值", "提示");
        confirm.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        confirm.DestoryOnClick();
        confirm.delegate_ = OnDialogClickHandleEvent;
    }

    void OnDialogClickHandleEvent(int number)
    {
        if (number == 1)
        {
            OnShopPayShow();
        }
    }


    /// <summary>
    /// Type 1 is the single pack and type 2 the ten pack; any other value is ignored.
    /// </summary>
    void OnBuyShopFoodHandleEvent(int type)
    {
        if (type == 1)
        {
            if (IsAtFoodSuccess_)
            {
                StartCoroutine(GetDebris(true));
            }
            else
            {
                InitBalance(true);
            }
        }
        else if (type == 2)
        {
            if (IsAtFoodSuccess_)
            {
                StartCoroutine(GetDebris(false));
            }
            else
            {
                InitBalance(false);
            }
        }
    }
}
