/*
 * Shows the recharge reward window. The receive button is tinted black until the shop log records
 * a recharge. Once pressed, it grants a fixed reward, logs and saves it, and opens the goods list
 * panel. The recharge button closes the window and calls EnterShop(2), and pressing goods slot 0
 * shows a tooltip for tower 19.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;
using LitJson;

public class CSystemRechargeUIManager : CBaseWindow 
{
	public GameObject CloseButton;
	public UISprite ReceiveButton;
	public UISprite ReceiveLabel;
	public UISprite RechargeButton;
	public List<GameObject> GoodsList;
	public GameObject GoodsTips;

	void OnEnable()
	{
		UIEventListener.Get(CloseButton).onClick += OnCloseButtonClick;
		UIEventListener.Get(ReceiveButton.gameObject).onClick += OnCloseButtonClick;
		UIEventListener.Get(RechargeButton.gameObject).onClick += OnCloseButtonClick;
		for(int i=0;i<GoodsList.Count;i++)
		{
			UIEventListener.Get(GoodsList[i]).onPress += OnPressButtonClick;
		}
		AnimationStart(true);
		InitData();
	}
	
	void OnDisable()
	{
		for(int i=0;i<GoodsList.Count;i++)
		{
			UIEventListener.Get(GoodsList[i]).onPress -= OnPressButtonClick;
		}
		UIEventListener.Get(CloseButton).onClick -= OnCloseButtonClick;
		UIEventListener.Get(ReceiveButton.gameObject).onClick -= OnCloseButtonClick;
		UIEventListener.Get(RechargeButton.gameObject).onClick -= OnCloseButtonClick;
	}

	private void InitData()
	{
		// Black tint while IsRecharge is unset, matching the click guard that ignores the receive
		// button until then; white once it is set.
		if(!CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
		{
			ReceiveButton.color = Color.black;
			ReceiveLabel.color = Color.black;
		}else
		{
			ReceiveButton.color = Color.white;
			ReceiveLabel.color = Color.white;
		}
	}
	
	void OnPressButtonClick(GameObject obj, bool flag)
	{
		if(flag)
		{
			for(int i=0;i<GoodsList.Count;i++)
			{
				if(GoodsList[i] == obj)
				{
					// Only slot 0 has a tooltip, built from the tower 19 template; the other slots
					// show nothing.
					if(i == 0)
					{
						GoodsTips.transform.localPosition = GoodsList[i].transform.localPosition + new Vector3(40, 60, 0);
						GoodsTips.SetActive(true);
						CGoodsTemplete Templete_=ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByTowerid(19);
						GoodsTips.transform.FindChild("Title").GetComponent<UILabel>().text = Templete_.StrName_;
						GoodsTips.transform.FindChild("Desc").GetComponent<UILabel>().text = Templete_.StrDesc_;
					}
					return;
				}
			}
		}else
		{
			GoodsTips.SetActive(false);
		}
	}

	void OnCloseButtonClick(GameObject obj)
	{
		if(obj == CloseButton)
		{
			ISingleton<CAudioManager>.Instance().PlayAudio("button");
			TweenEnd();
		}else if(obj == ReceiveButton.gameObject)
		{
			// Returns when the reward was already received or no recharge was made, so repeat
			// clicks after a claim stop here.
			if(CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge || !CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
			{
				return;
			}
			ISingleton<CAudioManager>.Instance().PlayAudio("button");
			CTowerData towerData = CGameData.Instance().GetTowerData(19);
			LotteryTower lotteryTower=new LotteryTower ();
			// An owned tower 19 yields the GetDebrisByModel type with NeedChipNum_ as its count;
			// otherwise the type is GetHero with count 1.
			if(towerData.IsHave_)
			{
				lotteryTower.type = ShopLuckDraw.GetDebrisByModel;
				lotteryTower.towerData = towerData;
				lotteryTower.number = towerData.NeedChipNum_;
			}else
			{
				lotteryTower.type=ShopLuckDraw.GetHero;
				lotteryTower.towerData = towerData;
				lotteryTower.number = 1;
			}
			
			List<CSellGoods> goods=new List<CSellGoods> ();
			CSellGoods good1=new CSellGoods ();
			// The logged list starts with 419 (400 + 19) and the chip count for an owned tower, or
			// 319 (300 + 19) and the template's InitialStar_, followed by 201 ×10 and 202 ×5.
			if(lotteryTower.type == ShopLuckDraw.GetDebrisByModel)
			{
				good1.item_id = 419;
				good1.item_num = lotteryTower.towerData.NeedChipNum_;
			}else
			{
				good1.item_id = 319;
				good1.item_num = towerData.GetTemplete().InitialStar_;
			}
			goods.Add(good1);
			CSellGoods good2=new CSellGoods ();
			good2.item_id = 201;
			good2.item_num = 10;
			goods.Add(good2);
			CSellGoods good3=new CSellGoods ();
			good3.item_id = 202;
			good3.item_num = 5;
			goods.Add(good3);
			// The displayed list holds 319 ×1, 201 ×10, 202 ×5 and 101 ×200 whichever branch was
			// taken; the 200 matches the CreateYuanBaoGainLog amount.
			List<CGoodsData> goodList=new List<CGoodsData> ();
			goodList.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData (319, 1));
			goodList.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData (201, 10));
			goodList.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData (202, 5));
			goodList.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData (101, 200));
			ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodList);
			ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
			CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(7, "", "[]", 0, 0, JsonMapper.ToJson(goods), "");

			CGameData.Instance().GetWriteGameLogMgr()
				.CreateYuanBaoGainLog ("Gife", "", 200);

			// Saves player, crystal and shop-log data and the game log before sending the log.
			ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
			ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
			ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog (CGameData.Instance().GetPlayerGameShopLog());
			CGameData.Instance().SaveWriteGameLogData();
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
			TweenEnd();
			// Setting IsReceiveRecharge makes later clicks stop at the guard above.
			CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge = true;
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
		}else if(obj == RechargeButton.gameObject)
		{
			ISingleton<CAudioManager>.Instance().PlayAudio("button");
			// Closes this window before entering the shop.
			ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_RECHARGE_PANEL);
			ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
		}
	}
	
	public override void OnTweenEndCallBack()
	{
		base.OnTweenEndCallBack();
		ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_RECHARGE_PANEL);
    }
}
