/*
 * Shows one diamond recharge offer and credits diamonds when its order succeeds. InitData stores
 * the recharge record and, from its two-entry BuyTypeList_ and the count of earlier purchases,
 * picks a first-purchase, bonus or plain presentation through SetShow, which also fixes how many
 * diamonds a purchase adds. A click hands ProductOrderType to the order manager and opens the
 * order window; the order-success broadcast is filtered by that same ID, then credits diamonds,
 * counts the purchase, logs and saves, and re-runs InitData so the display follows the new count.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using NtUniSdk.Unity3d;
using Calratec;
using UnityEngine;

public class CSystemShopPayItem : MonoBehaviour
{
    /// <summary>
    /// 头像
    /// </summary>
    public UISprite Head;

    /// <summary>
    /// 标记
    /// </summary>
    public UISprite FlagSprite;

    /// <summary>
    /// 商品名称
    /// </summary>
    public UILabel Name;

    /// <summary>
    /// 描述
    /// </summary>
    public UILabel Desc;

    /// <summary>
    /// 价格
    /// </summary>
    public UILabel Price;

    /// <summary>
    /// Set by InitData; the click handler opens the order window only when it is non-null, and both
    /// success handlers read its Price_ and Index_.
    /// </summary>
    private CRechargeData RechargeData_;

    /// <summary>
    /// Lets callers use a plain int while the value lives in the ObscuredInt field; SetShow writes
    /// it and the success handlers read it as the number of diamonds granted.
    /// </summary>
    private int AddNumber_
    {
        get
        {
            return addNumber;
        }
        set
        {
            addNumber = value;
        }
    }

    private ObscuredInt addNumber = 0;

    /// <summary>
    /// Product ID this slot orders and answers to, 1 by default; each enabled slot whose value
    /// equals a broadcast's product ID acts on that broadcast.
    /// </summary>
    public int ProductOrderType = 1;

    #region  事件回调

    /// <summary>
    /// MonoBehaviour.OnEnable callback
    /// </summary>
    private void OnEnable()
    {
        UIEventListener.Get(gameObject).onClick += OnButtonClickCallBack;
        Messenger.AddListener<NtOrderInfo>(OnOrderDiamondSucce, ESystemEventType.EN_ORDER_SUCCE_Diamond);
    }

    /// <summary>
    /// MonoBehaviour.OnDisable callback
    /// </summary>
    private void OnDisable()
    {
        UIEventListener.Get(gameObject).onClick -= OnButtonClickCallBack;
        Messenger.RemoveListener<NtOrderInfo>(OnOrderDiamondSucce, ESystemEventType.EN_ORDER_SUCCE_Diamond);
    }

    private void OnButtonClickCallBack(GameObject obj)
    {
        if (obj == gameObject)
        {
            if (RechargeData_ != null)
            {
                // Hands this slot's product ID to the order manager before the order window opens.
                ISingleton<CGameOrderManager>.Instance().OrderPID = ProductOrderType;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL);
            }
        }
    }

    #endregion

    #region 功能函数

    /// <summary>
    /// 订单支付回调事件
    /// </summary>
    /// <param name="pid"></param>
    private void OnOrderSuccess(int pid)
    {
        // Same flow as OnOrderDiamondSucce but keyed by a plain ID: the success dialog always
        // shows and the prepaid log gets fixed status and channel values.
        if (pid == ProductOrderType)
        {
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_WAITING_PANEL);
            ISingleton<CSystemShopDataManager>.Instance().AddDiamond(RechargeData_.Price_, AddNumber_);
            AddShop((int)RechargeData_.Index_);
            // IsRecharge is set only while the recharge reward is not yet received and the flag is
            // still false; later purchases leave it unchanged.
            if (!CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge && !CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
            {
                CGameData.Instance().GetPlayerGameShopLog().IsRecharge = true;
            }
            CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,
                EDialogType.EN_DIALOG_TYPE_TIPS);
            dialog.ShowDialog(string.Format("成功充值{0}钻石", AddNumber_), "提示");
            dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
            dialog.DestoryOnClick(true);
            CGameData.Instance().GetWriteGameLogMgr().CreatePrepaidLog((int)RechargeData_.Index_, AddNumber_, RechargeData_.Price_, string.Empty, 1, string.Empty, "app_store", string.Empty);
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            // Re-running InitData after AddShop lets a first-purchase offer drop to its regular
            // presentation.
            InitData(RechargeData_);
        }
    }

    /// <summary>
    /// 订单监听
    /// </summary>
    private void OnOrderDiamondSucce(NtOrderInfo info)
    {
        // int.Parse throws FormatException on a non-numeric productId; otherwise only the slot
        // whose ProductOrderType matches goes on.
        if (int.Parse(info.productId) == ProductOrderType)
        {
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_WAITING_PANEL);
            ISingleton<CSystemShopDataManager>.Instance().AddDiamond(RechargeData_.Price_, AddNumber_);
            AddShop((int)RechargeData_.Index_);
            if (!CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge && !CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
            {
                CGameData.Instance().GetPlayerGameShopLog().IsRecharge = true;
            }
            // Unlike OnOrderSuccess, the log carries the order's status, description, channel and
            // order ID.
            CGameData.Instance().GetWriteGameLogMgr().CreatePrepaidLog((int)RechargeData_.Index_, AddNumber_, RechargeData_.Price_, string.Empty, (int)info.orderStatus, info.orderDesc, info.orderChannel.ToString(), info.orderId.ToString());
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            CGameData.Instance().SaveWriteGameLogData();
            // The success dialog appears only when the order manager lists no undelivered orders;
            // otherwise just the credit and save happen.
            if (ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Count == 0)
            {
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,
                    EDialogType.EN_DIALOG_TYPE_TIPS);
                dialog.ShowDialog(string.Format("成功充值{0}钻石", AddNumber_), "提示");
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                dialog.DestoryOnClick(true);
            }
            InitData(RechargeData_);

        }
    }

    #endregion

    /// <summary>
    /// 初始化界面Item数据
    /// </summary>
    public void InitData(CRechargeData rechargeData)
    {
        RechargeData_ = rechargeData;
        // Only a list of exactly two entries is handled: entry 1 equal to 1 marks a first-purchase
        // offer, and entry 0 chooses plain (0) or bonus (2); any other shape or value skips
        // SetShow, leaving the previous display and AddNumber_.
        if (rechargeData.BuyTypeList_ != null && rechargeData.BuyTypeList_.Count == 2)
        {
            if (rechargeData.BuyTypeList_[1] == 1)
            {
                // GetShop gives 0 for an offer never bought, so the quota presentation shows until
                // the first AddShop; e.g. BuyTypeList_ of 2 and 1 shows quota first, then the
                // bonus flag.
                if (GetShop((int)rechargeData.Index_) == 0)
                {
                    SetShow(rechargeData, true, false);
                }
                else
                {
                    if (rechargeData.BuyTypeList_[0] == 0)
                    {
                        SetShow(rechargeData, false, false);
                    }
                    else if (rechargeData.BuyTypeList_[0] == 2)
                    {
                        SetShow(rechargeData, false, true);
                    }
                }
            }
            else if (rechargeData.BuyTypeList_[1] == 0)
            {
                if (rechargeData.BuyTypeList_[0] == 0)
                {
                    SetShow(rechargeData, false, false);
                }
                else if (rechargeData.BuyTypeList_[0] == 2)
                {
                    SetShow(rechargeData, false, true);
                }
            }
        }
    }

    private void SetShow(CRechargeData rechargeData, bool isQuota, bool isSurprise)
    {
        // Icon numbers start one below Index_, so Index_ 3 uses texture_goods_diamond_2.
        Head.spriteName = "texture_goods_diamond_" + ((int)rechargeData.Index_ - 1);
        Name.text = rechargeData.Name_;
        Price.text = "￥" + rechargeData.Price_;
        if (isQuota)
        {
            Desc.text = rechargeData.Desc_2_;
            FlagSprite.gameObject.SetActive(true);
            FlagSprite.spriteName = "texture_shop_Quota";
            // Diamonds granted are IngotNum_ plus the second rebate cast to int, e.g. 60 and 6
            // give 66; the other branch adds the first rebate instead.
            AddNumber_ = rechargeData.IngotNum_ + (int)rechargeData.Rebate_2_;
        }
        else
        {
            Desc.text = rechargeData.Desc_1_;
            if (isSurprise)
            {
                FlagSprite.gameObject.SetActive(true);
                FlagSprite.spriteName = "texture_shop_SuperValue";
            }
            else
            {
                FlagSprite.gameObject.SetActive(false);
            }

            AddNumber_ = rechargeData.IngotNum_ + (int)rechargeData.Rebate_1_; 
        }
    }

    private void AddShop(int id)
    {
        // Adds one to this offer's purchase count in the shop log; GetShop reads the same count
        // back.
        CGameData.Instance().GetPlayerGameShopLog().AddShop(id, 1);
    }

    private int GetShop(int id)
    {
        int num = CGameData.Instance().GetPlayerGameShopLog().GetShop(id);
        // A result of -1 is treated as zero purchases.
        if (num == -1)
        {
            return 0;
        }

        return num;
    }
}
