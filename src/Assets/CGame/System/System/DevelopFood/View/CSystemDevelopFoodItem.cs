/*
 * Shows one food offer in the develop-food list and buys it with diamonds when its button is
 * clicked. Init must run first, because the click handler reads the stored CFoodData. A purchase
 * deducts the diamonds, adds the goods locally, broadcasts a goods change, writes and sends logs,
 * and opens the goods list. When the player has too few diamonds, a dialog offers a route to the
 * shop instead.
 */
using UnityEngine;
using System.Collections.Generic;

using Calratec;
using LitJson;

public class CSystemDevelopFoodItem : MonoBehaviour {
	
    public UILabel Name;
    public UISprite Icon;
    public UILabel Number;
    public UILabel Price;
    public GameObject BuyButton;

    private CFoodData data_ = null;

    private void OnEnable()
    {
        // The click handler is attached only while the row is enabled and detached again in
        // OnDisable.
        UIEventListener.Get(BuyButton).onClick += OnButtonCallBack;
    }

    private void OnDisable()
    {
        UIEventListener.Get(BuyButton).onClick -= OnButtonCallBack;
    }

    public void Init(CFoodData data)
    {
        data_ = data;

        Name.text = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(data.GoodsID).StrName_;
        // The sprite name is built from the goods ID; for example, GoodsID 1003 gives
        // "texture_goods_1003".
        Icon.spriteName = "texture_goods_" + data.GoodsID;
        Number.text = data.Number.ToString();
        Price.text = data.Diamond.ToString();
    }

    private void OnButtonCallBack(GameObject Obj)
    {

        if (Obj == BuyButton)
        {
            
            // Buying is allowed when the total exactly equals the price.
            if (CGameData.Instance().GetAllDiamond() >= data_.Diamond)
            {
                // The diamond cost is taken before any goods are added; the returned value is used
                // later in the diamond-use log.
                int oldDiamond = CGameData.Instance().CoustDiamond(data_.Diamond);

                //*****单机添加物品
                List<CGoodsData> GoodsList = new List<CGoodsData>();
                CGoodsData GoodsData = new CGoodsData();
                GoodsData.ID = data_.GoodsID;
                GoodsData.Number = data_.Number;
                GoodsList.Add(GoodsData);

                // Holds the same item ID and count as GoodsList, in the item_id/item_num form that
                // is serialised to JSON for the resource-change log.
                List<CSellGoods> sellList = new List<CSellGoods>();

                CSellGoods sellGoods = new CSellGoods();
                sellGoods.item_id = data_.GoodsID;
                sellGoods.item_num = data_.Number;
                sellList.Add(sellGoods);

                ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(GoodsList);
                ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();

                Messenger.Broadcast(ESystemEventType.EN_TANGSENG_GOODS_CHANGE);

                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuyFood", data_.Diamond - oldDiamond, oldDiamond);
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(21, string.Empty, "[]", 0, 0, LitJson.JsonMapper.ToJson(sellList), string.Empty);
                // Logs are saved locally before SendGameLog is called to send them.
                CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
            }
            else
            {

                // A two-button tips dialog whose button choice is reported to
                // OnDialogShopClickHandleEvent; it is destroyed once clicked.
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                dialog.ShowDialog("钻石不足,是否前往商城购买？",
                                  "提示");

                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.delegate_ = OnDialogShopClickHandleEvent;

                dialog.DestoryOnClick(true);
            }
        }

    }
    
    void OnDialogShopClickHandleEvent(int index)
    {
        // Only button index 1 leads anywhere: it closes the develop panel and then enters the shop
        // with argument 2. Any other index simply dismisses the dialog.
        if (index == 1) //前往
        {
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DEVELOP_PANEL, true);
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
           
         }
    }
}
