/*
 * Runs the premium gift window. On enable it fetches the current uncompleted gift, draws its
 * current and former prices as digit sprites, fills the goods slots and re-broadcasts any
 * undelivered orders. The buy button stores the gift ID in CGameOrderManager.OrderPID and opens
 * the order panel. When an EN_ORDER_SUCCE_PrepaidPack message carries a matching product ID, the
 * handler grants the goods, writes logs and save data, and marks the gift complete, so the next
 * enable shows the following gift. It then opens a reward panel and closes this window.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Calratec;
using NtUniSdk.Unity3d;
using LitJson;

public class CPremiumGiftUIManager : CBaseWindow 
{
	public GameObject CloseButton;
	public UILabel PayValue;
	public UIGrid PriceNowGrid;
	public UISprite PriceNow_O;
	public UISprite PriceNow_T;
	public UIGrid PriceBeforeGrid;
	public UISprite PriceBefore_O;
	public UISprite PriceBefore_T;
	public UISprite PriceBefore_H;
	public List<GameObject> GoodsList;
	public GameObject GoodsInfo;
	public GameObject BuyButton;
	/// <summary>
	/// Gift shown by this window. It is null when every gift is complete, and in that case InitData
	/// leaves the layout untouched.
	/// </summary>
	private CPremiumGiftData PremiumGiftData_;
	/// <summary>
	/// Product ID used for the order and matched against incoming order messages. It keeps its
	/// default of 1 when no gift is available.
	/// </summary>
	private int ProductOrderType = 1;

	void OnEnable()
	{
		// OnDisable removes each subscription made here, so handlers do not stack across repeated
		// enables.
		UIEventListener.Get(CloseButton).onClick += OnCloseButtonClick;
		// The buy button shares OnCloseButtonClick, which tells the two buttons apart by the
		// sender object.
		UIEventListener.Get(BuyButton).onClick += OnCloseButtonClick;
		Messenger.AddListener<NtOrderInfo> (ESystemEventType.EN_ORDER_SUCCE_PrepaidPack,OnGetSuperGiftHandleEvent);
		AnimationStart(true);
		// InitData sets PremiumGiftData_, which the press and order handlers index into.
		InitData();
		for(int i=0;i<GoodsList.Count;i++)
		{
            UIEventListener.Get(GoodsList[i]).onPress += onPressHandleEvent;
		}
        SendNotDeliverOrderIDMessage();
    }

    //发送未发货的订单
    void SendNotDeliverOrderIDMessage()
    {
        // Each undelivered order is re-broadcast as EN_ORDER_SUCCE so its listeners can handle it
        // now. The list is then cleared so the same orders are not replayed on the next enable,
        // and the game log is sent.
        List<NtOrderInfo> notDeliverNtOrderPackInfos = ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderPackInfos;

        for (int i = 0; i < notDeliverNtOrderPackInfos.Count; i++)
            Messenger.Broadcast(ESystemEventType.EN_ORDER_SUCCE, notDeliverNtOrderPackInfos[i]);
        ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderPackInfos.Clear();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
    }
	
	void OnDisable()
	{
		for(int i=0;i<GoodsList.Count;i++)
		{
            UIEventListener.Get(GoodsList[i]).onPress -= onPressHandleEvent;
		}
		UIEventListener.Get(CloseButton).onClick -= OnCloseButtonClick;
		UIEventListener.Get(BuyButton).onClick -= OnCloseButtonClick;
		Messenger.RemoveListener<NtOrderInfo> (ESystemEventType.EN_ORDER_SUCCE_PrepaidPack,OnGetSuperGiftHandleEvent);
	}

    /// <summary>
    /// Press-down shows a tooltip for the pressed slot and release hides it. Slot i maps to
    /// PremiumGiftData_.GoodList[i], so the slots and the gift goods must stay in the same order.
    /// </summary>
    void onPressHandleEvent(GameObject obj, bool flag)
    {
        if (flag)
        {
            for (int i = 0; i < GoodsList.Count; i++)
            {
                if (obj == GoodsList[i])
                {
                    CGoodsTemplete Templete_ = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(PremiumGiftData_.GoodList[i].ID);
                    // Places the tooltip 40 right and 60 up from the pressed slot.
                    GoodsInfo.transform.localPosition = GoodsList[i].transform.localPosition + new Vector3(40, 60, 0);
                    GoodsInfo.SetActive(true);
                    GoodsInfo.transform.FindChild("Title").GetComponent<UILabel>().text = Templete_.StrName_;
                    // A template description of "0" is shown as an empty label.
                    if (Templete_.StrDesc_.Equals("0"))
                    {
                        GoodsInfo.transform.FindChild("Desc").GetComponent<UILabel>().text = string.Empty;
                    }
                    else
                    {
                        GoodsInfo.transform.FindChild("Desc").GetComponent<UILabel>().text = Templete_.StrDesc_;
                    }
                    // Stops at the first matching slot; an object that matches no slot shows
                    // nothing.
                    return;
                }
            }
        }
        else
        {
            GoodsInfo.SetActive(false);
        }
    }
	
	private void InitData()
	{
		this.PremiumGiftData_ = ISingleton<CPremiumGiftDataManager>.Instance().GetPremiumGiftData();
		if(PremiumGiftData_ != null)
		{
			this.ProductOrderType = PremiumGiftData_.ID;
			// Price1 is drawn with one or two digit sprites: 0–9 uses only the ones sprite and
			// 10–99 adds the tens sprite. For example, 68 sets ones to texture_font_g8 and tens to
			// texture_font_g6. Values outside 0–99 leave the sprites unchanged.
			if(PremiumGiftData_.Price1 < 10 && PremiumGiftData_.Price1 > -1)
			{
				PriceNow_O.gameObject.SetActive(true);
				PriceNow_T.gameObject.SetActive(false);
				PriceNow_O.spriteName = "texture_font_g" + PremiumGiftData_.Price1; 
				PriceNowGrid.Reposition();
			}
			else if(PremiumGiftData_.Price1 < 100 && PremiumGiftData_.Price1 > 9)
			{
                PriceNow_O.gameObject.SetActive(true);
                PriceNow_T.gameObject.SetActive(true);
                PriceNow_O.spriteName = "texture_font_g" + (PremiumGiftData_.Price1 % 10);
                PriceNow_T.spriteName = "texture_font_g" + (PremiumGiftData_.Price1 / 10);
                PriceNowGrid.Reposition();
			}
			
			
			// Price2 uses the texture_font_y digits and up to three of them. For example, 128
			// gives ones 128 % 10 = 8, tens (128 % 100) / 10 = 2 and hundreds 128 / 100 = 1.
			// Values outside 0–999 leave the sprites unchanged.
			if(PremiumGiftData_.Price2 < 10 && PremiumGiftData_.Price2 > -1)
			{
                PriceBefore_O.gameObject.SetActive(true);
                PriceBefore_T.gameObject.SetActive(false);
                PriceBefore_H.gameObject.SetActive(false);
                PriceBefore_O.spriteName = "texture_font_y" + PremiumGiftData_.Price2;
				PriceBeforeGrid.Reposition();
			}
            else if (PremiumGiftData_.Price2 < 100 && PremiumGiftData_.Price2 > 9)
			{
                PriceBefore_O.gameObject.SetActive(true);
                PriceBefore_T.gameObject.SetActive(true);
                PriceBefore_H.gameObject.SetActive(false);
                PriceBefore_O.spriteName = "texture_font_y" + (PremiumGiftData_.Price2 % 10);
                PriceBefore_T.spriteName = "texture_font_y" + (PremiumGiftData_.Price2 / 10);
                PriceBeforeGrid.Reposition();
			}
            else if (PremiumGiftData_.Price2 < 1000 && PremiumGiftData_.Price2 > 99)
			{
                PriceBefore_O.gameObject.SetActive(true);
                PriceBefore_T.gameObject.SetActive(true);
                PriceBefore_H.gameObject.SetActive(true);
                PriceBefore_O.spriteName = "texture_font_y" + (PremiumGiftData_.Price2 % 10);
                PriceBefore_T.spriteName = "texture_font_y" + ((PremiumGiftData_.Price2 % 100) / 10);
                PriceBefore_H.spriteName = "texture_font_y" + (PremiumGiftData_.Price2 / 100);
                PriceBeforeGrid.Reposition();
			}
			// Fills slot i from GoodList[i]. GoodsList needs at least as many slots as the gift
			// has goods, and any extra slots keep their previous content.
			for(int i=0;i<PremiumGiftData_.GoodList.Count;i++)
			{
				GoodsList[i].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GetGoodsUISprite(PremiumGiftData_.GoodList[i].ID);
				GoodsList[i].transform.FindChild("number").GetComponent<UILabel>().text = PremiumGiftData_.GoodList[i].Number.ToString();
			}
			PayValue.text = "￥" + PremiumGiftData_.Price1.ToString();
		}
	}

	/// <summary>
	/// The close button plays the button sound and starts the closing tween. The buy button copies
	/// ProductOrderType into OrderPID before opening the order panel, which looks up its order from
	/// that value.
	/// </summary>
	void OnCloseButtonClick(GameObject obj)
	{
		if(obj == CloseButton)
		{
			ISingleton<CAudioManager>.Instance().PlayAudio("button");
			TweenEnd();
		}else if(obj == BuyButton)
		{
            ISingleton<CGameOrderManager>.Instance().OrderPID = ProductOrderType;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL, 0);
        }
	}

	
	void OnGetSuperGiftHandleEvent()
	{
		List<CSellGoods> goods=new List<CSellGoods> ();
		List<CGoodsData> goodList=new List<CGoodsData> ();
		int crystalNum = 0;
		for (int i = 0; i < PremiumGiftData_.GoodList.Count; i++)
		{
			CGoodsData goods1 = new CGoodsData();
			CSellGoods good1=new CSellGoods ();
			goods1.ID = PremiumGiftData_.GoodList[i].ID;
			goods1.Number = PremiumGiftData_.GoodList[i].Number;
			goods1.GetTemplete();
			if (goods1.ID / 100 == 3)
			{
				CTowerData towerData = CGameData.Instance().GetTowerData(goods1.ID % 300);
				if (towerData != null)
				{
					if (towerData.IsHave_)
					{
                        goods1.ID = 400 + towerData.templeteID;
                        goods1.Number = towerData.GetTemplete().GetNeedNumber_;
						goods.Add(good1);
						goodList.Add(goods1);
					}
					else
					{
						good1.item_id=goods1.ID;
						good1.item_num=towerData.GetTemplete().InitialStar_;
						goods.Add(good1);
						goodList.Add(goods1);
					}
				}
                
            }
			else
			{
				good1.item_id = goods1.ID;
				good1.item_num =goods1.Number;
				if(good1.item_id!=101)
					goods.Add(good1);
                else
                    crystalNum = crystalNum + good1.item_num;
				goodList.Add(goods1);
			}
		}
		bool flag = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodList);
		ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
		CGameData.Instance().GetWriteGameLogMgr()
			.CreateResourceChangeLog(18, "", "[]", 0, 0, JsonMapper.ToJson(goods), "");
		
		CGameData.Instance().GetWriteGameLogMgr()
            .CreatePrepaidLog(PremiumGiftData_.ID - 8, crystalNum, PremiumGiftData_.Price1, "",2, "", "", "");
		
		ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
		ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
		ISingleton<CGameDataConfig>.Instance().WriteAchievementData(CGameData.Instance().GetAchievementData());
		CGameData.Instance().SetWriteGameLogMgr();
		ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

		CGameData.Instance().GetPlayerGameShopLog().SetPremiumGiftComplete(PremiumGiftData_.ID);
		ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
		if(flag)
		{
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 0);
		}else
		{
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
		}
		ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_PREMIUMGIFT_PANEL);
		Messenger.Broadcast(EUIEventType.EN_UI_GOODSINFO_OVER);
	}

	/// <summary>
	/// Ignores messages whose productId differs from ProductOrderType. productId must parse as an
	/// int, or int.Parse throws.
	/// </summary>
	void OnGetSuperGiftHandleEvent(NtOrderInfo info)
	{
		Logger.i ("OnGetSuperGiftHandleEvent");
		if(int.Parse(info.productId) == ProductOrderType)
		{
			ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_WAITING_PANEL);
			// goods feeds the resource-change log as JSON and goodList feeds the reward display.
			// An item with ID 101 goes only to goodList, and its count is added to crystalNum for
			// the prepaid log.
			List<CSellGoods> goods=new List<CSellGoods> ();
			List<CGoodsData> goodList=new List<CGoodsData> ();
		    int crystalNum = 0;
            for (int i = 0; i < PremiumGiftData_.GoodList.Count; i++)
			{
				CGoodsData goods1 = new CGoodsData();
				CSellGoods good1=new CSellGoods ();
				goods1.ID = PremiumGiftData_.GoodList[i].ID;
				goods1.Number = PremiumGiftData_.GoodList[i].Number;
				goods1.GetTemplete();
				// IDs in the 300s are looked up as towers with ID % 300; for example, 319 looks up
				// tower 19.
				if (goods1.ID / 100 == 3)
				{
					CTowerData towerData = CGameData.Instance().GetTowerData(goods1.ID % 300);
					if (towerData != null)
					{
						// For an owned tower, the displayed entry becomes 400 + templeteID with
						// the template's GetNeedNumber_ as its count. Otherwise the 3xx ID is
						// logged with the template's InitialStar_ as its count. A tower with no
						// data adds nothing to either list.
						if (towerData.IsHave_)
						{
                            goods1.ID = 400 + towerData.templeteID;
                            goods1.Number = towerData.GetTemplete().GetNeedNumber_;
							goods.Add(good1);
							goodList.Add(goods1);
						}
						else
						{
							good1.item_id=goods1.ID;
							good1.item_num=towerData.GetTemplete().InitialStar_;
							goods.Add(good1);
							goodList.Add(goods1);
						}
					}
                    
                }
				else
				{
					good1.item_id = goods1.ID;
					good1.item_num =goods1.Number;
					if(good1.item_id!=101)
						goods.Add(good1);
                    else
                        crystalNum = crystalNum + good1.item_num;
                    goodList.Add(goods1);
				}
			}
			// flag picks the panel opened below: true opens the goods panel and false opens the
			// goods list panel.
			bool flag = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodList);
			ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
			CGameData.Instance().GetWriteGameLogMgr()
				.CreateResourceChangeLog(18, "", "[]", 0, 0, JsonMapper.ToJson(goods), "");

            // The prepaid log carries the order status, description, channel and order ID from the
            // message.
            CGameData.Instance().GetWriteGameLogMgr()
             .CreatePrepaidLog(PremiumGiftData_.ID - 8, crystalNum, PremiumGiftData_.Price1, "",(int)info.orderStatus, info.orderDesc, info.orderChannel.ToString(), info.orderId.ToString());
			// Saves player, crystal and achievement data, then calls SetWriteGameLogMgr before
			// sending the game log.
			ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
			ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
			ISingleton<CGameDataConfig>.Instance().WriteAchievementData(CGameData.Instance().GetAchievementData());
			CGameData.Instance().SetWriteGameLogMgr();
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

			// Marking the gift complete and writing the shop log is what makes GetPremiumGiftData
			// return the next gift on a later open.
			CGameData.Instance().GetPlayerGameShopLog().SetPremiumGiftComplete(PremiumGiftData_.ID);
			ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
			if(flag)
			{
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 0);
			}else
			{
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
			}
			ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_PREMIUMGIFT_PANEL);
			Messenger.Broadcast(EUIEventType.EN_UI_GOODSINFO_OVER);
		}
	}
	
	/// <summary>
	/// Tween-end hook: clears the main scene's IsOpenChildPanel_ flag and closes this window's
	/// panel.
	/// </summary>
	public override void OnTweenEndCallBack()
	{
		base.OnTweenEndCallBack();
		ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
		ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_PREMIUMGIFT_PANEL);
	}

	/// <summary>
	/// Maps an item ID to its icon sprite. 101 gives texture_goods_101, 201–299 gives
	/// texture_goods_&lt;id&gt;, and 301–499 gives texture_goods_&lt;id % 100&gt;_0 (for example,
	/// 419 gives texture_goods_19_0). Anything else, including 200 and 300, gives an empty name.
	/// </summary>
	private string GetGoodsUISprite(int id)
	{
		if(id == 101)
		{
			return "texture_goods_101";
		}else if(id > 200 && id < 300)
		{
			return "texture_goods_" + id;
		}else if(id > 300 && id < 500)
		{
			return "texture_goods_" + (id % 100) + "_0";
		}else
		{
			return string.Empty;
		}
	}
}
