/*
 * Window that shows the current novice reward and lets the player claim it. On enable, InitData
 * fills the icon and count from CSystemNovicesRewardDataManager.NowData, and Update refreshes the
 * button state and countdown about once a second. The background click closes the window only
 * while the reward is not yet claimable; the receive button acts only while it is claimable.
 * Claiming grants the goods, logs and saves depending on the goods id range, opens a goods window
 * and advances the reward. The closing tween then closes the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Calratec;
using LitJson;
public class CSystemNovicesRewardUIManager : CBaseWindow {
	public UISprite Icon;
	public UILabel WaitTime;
	public UILabel GoodsNumber;
	public GameObject ReceiveButton;

	public UISprite BtnBg;
	public UISprite BtnFont;
	public GameObject Debris;


	/// <summary>
	/// Seconds accumulated since the last refresh; it is reset to 0 each time it reaches 1.
	/// </summary>
	float deltatime_ = 0;
	// Use this for initialization
	void OnEnable()
	{
		// BeiYing_ and ReceiveButton share one handler, which tells them apart by the sender.
		UIEventListener.Get(BeiYing_).onClick += new UIEventListener.VoidDelegate(OnButtonClick);
		UIEventListener.Get(ReceiveButton).onClick += new UIEventListener.VoidDelegate(OnButtonClick);
		AnimationStart(true);

		InitData ();
	}
	void OnDisable()
	{
		// A new delegate for the same method compares equal, so these lines remove the handlers
		// added in OnEnable.
		UIEventListener.Get(BeiYing_).onClick -= new UIEventListener.VoidDelegate(OnButtonClick);
		UIEventListener.Get(ReceiveButton).onClick -= new UIEventListener.VoidDelegate(OnButtonClick);
	}
	
	// Update is called once per frame
	void Update () {
		// The check runs before the add, so the first refresh comes on the first frame after one
		// second has built up; InitData covers the immediate display.
		if (deltatime_ >= 1.0f) {
			deltatime_ = 0;
			ShowNovicesRewardTime();
		}
		
		deltatime_ += Time.deltaTime;
	}

	void InitData()
	{
		// With no current reward, the icon, count and time are left as they were.
		if (ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData!=null) {
			Debris.SetActive(false);
			if (ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID == 101)
			{
				Icon.spriteName = "texture_goods_101";
			}else if (ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID >400)
			{
				Debris.SetActive(true);
				// Fragment ids above 400 reuse the base icon: 403 % 400 = 3 gives
				// "texture_goods_3_0", and the Debris marker is shown.
				Icon.spriteName = "texture_goods_"+ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID%400+"_0";
			}else{
				Icon.spriteName = "texture_goods_"+ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID;
			}

			GoodsNumber.text = ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.Number.ToString();

			ShowNovicesRewardTime();
		}
	}

	void OnButtonClick(GameObject obj)
	{
		// The background closes the window only while the reward cannot be claimed yet.
		if (obj == BeiYing_) {
			if (ISingleton<CSystemNovicesRewardDataManager>.Instance().IsReceive) 
			{
				return;
			}

			TweenEnd();
		}else 
		if (obj == ReceiveButton) {
			// Clicks are ignored until the reward is claimable; a claim then always closes the
			// window.
			if (!ISingleton<CSystemNovicesRewardDataManager>.Instance().IsReceive) 
			{
				return;
			}

			OnReceive();

			TweenEnd();
		}
	
	}

	void ShowNovicesRewardTime()
	{
		// When claimable, the button turns white and the countdown text is left unchanged;
		// otherwise it turns black and shows TimeShow.
		if (ISingleton<CSystemNovicesRewardDataManager>.Instance().IsReceive) 
		{
			BtnBg.color = Color.white;
			BtnFont.color = Color.white;
		}else
		{
			BtnBg.color = Color.black;
			BtnFont.color = Color.black;
			WaitTime.text = ISingleton<CSystemNovicesRewardDataManager>.Instance().TimeShow;
		}
	}

	public override void OnTweenEndCallBack()
	{
		base.OnTweenEndCallBack ();
		ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_NOVICESREWARD_PANEL,true);
	}

	void OnReceive()
	{
		CGameData.Instance().GetPlayerGameShopLog().LastGetDateTime = DateTime.Now;

		List<CGoodsData> tmpList = new List<CGoodsData>();
		// Wraps the single reward as a goods list; SetGoodsList's result later picks which goods
		// window opens.
		tmpList.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID, ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.Number));

		bool tmpB = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(tmpList);

		ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
		
		// Id 101 writes a gain log, player data and the shop log. Ids 201–299 write a type-19
		// resource log and crystal data. Ids above 400 write the same log with player data. Other
		// ids get no log or save in this method.
		if (ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID == 101)
		{
			CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("xinshou", "",ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.Number);
			ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
			ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());

			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
		}
		else if (ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID > 200 && ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID<300) 
		{
			List<CSellGoods> goodsList = new List<CSellGoods>();
			CSellGoods tmpGoods = new CSellGoods();
			tmpGoods.item_id = ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID;
			tmpGoods.item_num = ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.Number;
			goodsList.Add(tmpGoods);

			// The granted item is passed as JSON text of a one-element CSellGoods list.
			CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(19,"","[]",0,0,JsonMapper.ToJson(goodsList),"");
			ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
			ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());

			CGameData.Instance().SaveWriteGameLogData();
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
		}else if (ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID>400){ //碎片
			
			List<CSellGoods> goodsList2 = new List<CSellGoods>();
			CSellGoods tmpGoods2 = new CSellGoods();
			tmpGoods2.item_id = ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.GoodsID;
			tmpGoods2.item_num = ISingleton<CSystemNovicesRewardDataManager>.Instance().NowData.Number;
			goodsList2.Add(tmpGoods2);
			
			CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(19,"","[]",0,0,JsonMapper.ToJson(goodsList2),"");
			ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
			ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
			
			CGameData.Instance().SaveWriteGameLogData();
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
		}

		if (tmpB) {
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
		} else {
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL);
		}
		
		// Runs last, after every read of NowData in this method.
		ISingleton<CSystemNovicesRewardDataManager>.Instance().SetNextNovicesReward();
	}
}
