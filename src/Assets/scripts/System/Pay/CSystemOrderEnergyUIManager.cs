/*
 * Window for buying energy in three tiers, priced at 150, 250 and 800 for 3, 5 and 20 energy. A
 * tier click stores pay_price and pay_num and sets the order manager's OrderPID to 6, 7 or 8. If
 * CheckDiamond passes, the energy is granted at once as a diamond purchase. Otherwise the order
 * panel opens, and a paid order returns through the EN_ORDER_SUCCE_POWER event, which this window
 * hears only while enabled. Both paths grant through OnPayEnergyCallBack, which uses the pay_price
 * and pay_num of the last tier clicked.
 */
using UnityEngine;

public class CSystemOrderEnergyUIManager : CBaseWindow {
	public GameObject CloseButton;
	public GameObject PayButton1;
	public GameObject PayButton2;
	public GameObject PayButton3;

	public UILabel EnergyPrice1;
	public UILabel EnergyPrice2;
	public UILabel EnergyPrice3;

	public UILabel EnergyNum1;
	public UILabel EnergyNum2;
	public UILabel EnergyNum3;

	/// <summary>
	/// Shared between the click handler and OnPayEnergyCallBack; it holds the tier that is granted
	/// and charged.
	/// </summary>
	int pay_price=0;
	int pay_num=0;

	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt energy_price1 = 150;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt energy_price2 = 250;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt energy_price3 =800;

	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt energy_num1 = 3;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt energy_num2 = 5;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt energy_num3 = 20;
	void OnEnable(){
		// Resets to tier 1 on every show, while Start runs only on the first.
		pay_price = energy_price1;
		pay_num = energy_num1;

		UIEventListener.Get(CloseButton).onClick += new UIEventListener.VoidDelegate(OnClickButtonEvent);
		UIEventListener.Get(PayButton1).onClick += new UIEventListener.VoidDelegate(OnClickButtonEvent);
		UIEventListener.Get(PayButton2).onClick += new UIEventListener.VoidDelegate(OnClickButtonEvent);
		UIEventListener.Get(PayButton3).onClick += new UIEventListener.VoidDelegate(OnClickButtonEvent);
		// Only the paid-order path arrives here, and its broadcaster always passes true.
		Messenger.AddListener<NtUniSdk.Unity3d.NtOrderInfo,bool>(OnPayEnergyCallBack,ESystemEventType.EN_ORDER_SUCCE_POWER);

		AnimationStart(true);
	}

	public override void OnTweenEndCallBack()
	{
		base.OnTweenEndCallBack ();
		ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_ENERGY_PANEL,true);
	}

	void OnDisable(){
		UIEventListener.Get(CloseButton).onClick -= new UIEventListener.VoidDelegate(OnClickButtonEvent);
		UIEventListener.Get(PayButton1).onClick -= new UIEventListener.VoidDelegate(OnClickButtonEvent);
		UIEventListener.Get(PayButton2).onClick -= new UIEventListener.VoidDelegate(OnClickButtonEvent);
		UIEventListener.Get(PayButton3).onClick -= new UIEventListener.VoidDelegate(OnClickButtonEvent);
		Messenger.RemoveListener<NtUniSdk.Unity3d.NtOrderInfo,bool>(OnPayEnergyCallBack,ESystemEventType.EN_ORDER_SUCCE_POWER);
	}

	// Use this for initialization
	void Start () {
		EnergyPrice1.text = energy_price1.ToString();
		EnergyPrice2.text = energy_price2.ToString();
		EnergyPrice3.text = energy_price3.ToString();
		// Labels show the amount after an "x", so tier 3 reads as 20.
		EnergyNum1.text = "体力x"+energy_num1;
		EnergyNum2.text = "体力x"+energy_num2;
		EnergyNum3.text = "体力x"+energy_num3;
		pay_price = energy_price1;
		pay_num = energy_num1;
	}

	void OnClickButtonEvent(GameObject obj)
	{
		if (obj == CloseButton) 
        {
			TweenEnd();
		}
		else
        {
			if (obj == PayButton1) 
			{
				pay_price = energy_price1;
				pay_num = energy_num1;
                ISingleton<CGameOrderManager>.instance.OrderPID = 6;
			}
			else if (obj == PayButton2) 
			{
				pay_price = energy_price2;
				pay_num = energy_num2;
                ISingleton<CGameOrderManager>.instance.OrderPID = 7;
			}
			else if (obj == PayButton3) 
			{
				pay_price = energy_price3;
				pay_num = energy_num3;
                ISingleton<CGameOrderManager>.instance.OrderPID = 8;
			}

			// Enough diamonds gives an immediate grant through the diamond branch; otherwise the
			// chosen OrderPID is left for the order panel.
			if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(pay_price)) 
            {
                OnPayEnergyCallBack(null, false);
			}
			else
			{
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL);
			}
		}
	}

	void ShowDialog(){
		CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,EDialogType.EN_DIALOG_TYPE_TIPS);
		dialog.ShowDialog("钻石不足，是否充值","提示");
		dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
		dialog.DestoryOnClick(true);
		dialog.delegate_ = OnDialogClickHandleEvent;
	}

	void OnDialogClickHandleEvent(int number){
		// Only result 1 opens the shop, with argument 2; other results just close the dialog.
		if (number == 1) {
			ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
		}
	}

    void OnPayEnergyCallBack(NtUniSdk.Unity3d.NtOrderInfo info = null, bool isorder = false)
    {
		// Lives are added before either branch, so both the diamond and paid paths grant pay_num.
		Calratec.CGameData.Instance().AddLife(pay_num);

        if (!isorder)
        {
            // The value CoustDiamond returns is split out in the use log. For a price of 250 and a
            // return of 50, the log gets 200 and 50.
            int hcount = Calratec.CGameData.Instance().CoustDiamond(pay_price);
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(1, "", "[]", 0, pay_num, "[]", "");
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuyStamina", pay_price - hcount, hcount);
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(Calratec.CGameData.Instance());
            Calratec.CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        }
        else
        {
            // The paid branch spends no diamonds, so the use log records 0 and 0. productId must
            // be integer text for int.Parse.
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreatePrepaidLog(int.Parse(info.productId), 0, info.productCurrentPrice, "", (int)info.orderStatus, info.orderDesc, info.orderChannel, info.orderId);
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(1, "", "[]", 0, pay_num, "[]", "");
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuyStamina", 0, 0);
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(Calratec.CGameData.Instance());
            Calratec.CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        }
	}
}
