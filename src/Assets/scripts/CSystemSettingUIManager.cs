/*
 * Drives the settings window. It has two audio switches, a logout entry, a gift-code redemption
 * panel and a read-only statistics panel. Start fills the labels through CSystemSettingDataManager
 * and syncs the switches to CAudioManager. One click handler dispatches every button by comparing
 * the sender. Redeeming a code is asynchronous: SureButton sends the typed code over the network,
 * and the reply arrives through the EN_GET_GIFTCODE_COMPLETE message. That handler grants the
 * items, writes logs and saves, or shows an error dialog. Closing runs the exit tween, then closes
 * the window and destroys the data singleton.
 */
using UnityEngine;
using System.Collections.Generic;

using LitJson;

using Calratec;

using NtUniSdk.Unity3d;

public class CSystemSettingUIManager : CBaseWindow {

	public UISprite MusicBar;
	public UISprite SoundBar;
	
	public GameObject MusicButton;
	public GameObject SoundButton;

	public GameObject Accounts;
	public GameObject ExchangeCode;
	public GameObject CloseButton;

	public GameObject MusicOn;
	public GameObject MusicOff;
	
	public GameObject SoundOn;
	public GameObject SoundOff;

	public UIPanel DataPanel;
	public UILabel SceneCup;
	public UILabel TaskCup;
	public UILabel AllGold;
	public UILabel KillEnemy;
	public UILabel DestroyNature;

	public UIPanel CodePanel;
	public UILabel Input;
	public UILabel Error;
	public UILabel UserIDLabel;
	public GameObject CodeCloseButton;
	public GameObject ExitButton;
	public GameObject SureButton;
	
	public GameObject UserXieYiButton;

	/// <summary>
	/// isMusic mirrors CAudioManager's effect setting and isSound its background setting, not music
	/// and sound as the names suggest.
	/// </summary>
	private bool isMusic = false;
	private bool isSound = false;

	/// <summary>
	/// Every subscription here has a matching removal in OnDisable, so a re-enabled window does not
	/// receive events twice.
	/// </summary>
	private void OnEnable () {
		UIEventListener.Get(CloseButton).onPress += OnPressHandleEvent;

		UIEventListener.Get(CodeCloseButton).onPress += OnPressHandleEvent;
		UIEventListener.Get(ExitButton).onPress += OnPressHandleEvent;
		UIEventListener.Get(SureButton).onPress += OnPressHandleEvent;


		UIEventListener.Get(MusicBar.gameObject).onClick += OnButtonClickCallBack;
		UIEventListener.Get(SoundBar.gameObject).onClick += OnButtonClickCallBack;
		UIEventListener.Get(Accounts).onClick += OnButtonClickCallBack;
		UIEventListener.Get(ExchangeCode).onClick += OnButtonClickCallBack;
		UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;

		UIEventListener.Get(CodeCloseButton).onClick += OnButtonClickCallBack;
		UIEventListener.Get(ExitButton).onClick += OnButtonClickCallBack;
		UIEventListener.Get(SureButton).onClick += OnButtonClickCallBack;

		UIEventListener.Get(UserXieYiButton).onClick += OnButtonClickCallBack;

		Messenger.AddListener<string, string>(OnGetGiftCodeHandleEvent, ESystemEventType.EN_GET_GIFTCODE_COMPLETE);

		// The account button and the user-agreement button are hidden each time the window is
		// enabled, so their click branches stay unreachable while they are inactive.
		Accounts.SetActive(false);
		
		AnimationStart(true);
		UserXieYiButton.SetActive(false);
	}

	private void OnDisable () {
		UIEventListener.Get(CloseButton).onPress -= OnPressHandleEvent;
		
		UIEventListener.Get(CodeCloseButton).onPress -= OnPressHandleEvent;
		UIEventListener.Get(ExitButton).onPress -= OnPressHandleEvent;
		UIEventListener.Get(SureButton).onPress -= OnPressHandleEvent;
		
		UIEventListener.Get(MusicBar.gameObject).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(SoundBar.gameObject).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(Accounts).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(ExchangeCode).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;

		UIEventListener.Get(CodeCloseButton).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(ExitButton).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(SureButton).onClick -= OnButtonClickCallBack;

		UIEventListener.Get(UserXieYiButton).onClick -= OnButtonClickCallBack;

		Messenger.RemoveListener<string, string>(OnGetGiftCodeHandleEvent, ESystemEventType.EN_GET_GIFTCODE_COMPLETE);
	}

	private void Start () {
		// The data panel is drawn above this window, and the code panel above both, so the
		// redemption dialog covers the statistics.
		DataPanel.depth = gameObject.GetComponent<UIPanel>().depth + 1;
		CodePanel.depth = DataPanel.depth + 1;

		InitData();
	}

	private void OnPressHandleEvent (GameObject obj, bool press) {
		// Only the close button forwards press events to the shared press handler; presses on the
		// code-panel buttons are subscribed but ignored.
		if (obj == CloseButton)
			CGlobleConfig.OnPressHandleEvent(obj, press);
	}
	
	/// <summary>
	/// The button sound plays before dispatch, so every click sounds, including clicks that only
	/// open or close the code panel.
	/// </summary>
	private void OnButtonClickCallBack (GameObject obj) {
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		if (obj == MusicBar.gameObject) {
			if (isMusic) {
				isMusic = false;
				SetOff(MusicButton, MusicOn, MusicOff, MusicBar);
				// The UI state and the audio manager are changed together, so isMusic stays equal
				// to IsOpenEffect_ after each toggle.
				ISingleton<CAudioManager>.Instance().SetEffectOnOrOff(false);
			} else {
				isMusic = true;
				SetOn(MusicButton, MusicOn, MusicOff, MusicBar);
				ISingleton<CAudioManager>.Instance().SetEffectOnOrOff(true);
			}	
		} else if (obj == SoundBar.gameObject) {
			if (isSound) {
				isSound = false;
				SetOff(SoundButton, SoundOn, SoundOff, SoundBar);
				ISingleton<CAudioManager>.Instance().SetBackgroundOnOrOff(false);
			} else {
				isSound = true;
				SetOn(SoundButton, SoundOn, SoundOff, SoundBar);
				ISingleton<CAudioManager>.Instance().SetBackgroundOnOrOff(true);
			}	
		} else if (obj == Accounts) {
			// The account branch broadcasts, starts the close tween and logs out of the SDK in
			// that order.
			Messenger.Broadcast(EUIEventType.EN_UI_SETTING_ACCOUNTS);
			TweenEnd();

			SdkU3d.ntLogout();

		} else if (obj == ExchangeCode) {
			CodePanel.gameObject.SetActive(true);
			// The previous error text is cleared each time the code panel opens.
			Error.text = string.Empty;
		} else if (obj == CloseButton) {
			TweenEnd();
		} else if (obj == CodeCloseButton) {
			CodePanel.gameObject.SetActive(false);
		} else if (obj == ExitButton) {
			CodePanel.gameObject.SetActive(false);
		} else if (obj == SureButton) {
			// The result is not handled here; it comes back through OnGetGiftCodeHandleEvent.
			ISingleton<CNetWorkDataManager>.Instance().GetGiftCode(Input.text);		
		} else if (obj == UserXieYiButton) {
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_USERXIEYI_PANEL, 0);
		}
	}

	public override void OnTweenEndCallBack () {
		// The data singleton is destroyed after the window closes, so the next open starts from
		// zeroed totals.
		base.OnTweenEndCallBack ();
		ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_SETTING_PANEL, true);
		ISingleton<CSystemSettingDataManager>.Destroy();
	}
	
	/// <summary>
	/// On "OK", items is parsed into goods, and a separate log list is built. ID 101 is counted
	/// into the yuanbao total. IDs 301 to 399 are resolved to a tower template: a tower not yet
	/// owned gets its own log entry with its initial star, while an owned tower is logged as item
	/// ID_+400 in the quantity GetNeedNumber_. Every other ID is logged as received.
	/// </summary>
	public void OnGetGiftCodeHandleEvent (string status, string items) {
		if (status.Equals("OK")) {
			List<CGoodsData> gifteds = InitGift(items);
			List<CSellGoods> ngifteds = new List<CSellGoods>();

			int yuanbaoNum = 0;

			for (int i = 0; i < gifteds.Count; ++i) {
				if (gifteds[i].ID == 101) {
					yuanbaoNum += gifteds[i].Number;
				} else if (gifteds[i].ID > 300 && gifteds[i].ID < 400) {
					CTowerTemplete ct = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(gifteds[i].GetTemplete().Data_);
					if (!CGameData.Instance().IsHaveTower(ct.ID_)) {
						// In this branch, nothing is added to ngifteds for the tower.
						CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(24, string.Empty, "[]", 0, 0, "[]", ct.ID_ + "_" + ct.InitialStar_);
					} else {
						CSellGoods csg = new CSellGoods();
						csg.item_id = ct.ID_ + 400;
						csg.item_num = ct.GetNeedNumber_;
						ngifteds.Add(csg);
					}
				} else {
					CSellGoods csg = new CSellGoods();
					csg.item_id = gifteds[i].ID;
					csg.item_num = gifteds[i].Number;
					ngifteds.Add(csg);
				}
			}

			// The full parsed list, not the converted log list, is handed to the goods manager;
			// its boolean result picks which reward window opens below.
			bool isRising = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(gifteds);
			ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();

			CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(24, string.Empty, "[]", 0, 0, LitJson.JsonMapper.ToJson(ngifteds), string.Empty);
			if (yuanbaoNum != 0)
				CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("ZenvalorGift", string.Empty, yuanbaoNum);

			// Player data and crystal data are written, and the game log is saved, before the log
			// is sent, so a failed send does not lose the grant.
			ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
			ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
			
			CGameData.Instance().SaveWriteGameLogData();
			
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

			if (isRising)
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 0);
			else
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
		} else {
			// Known server status codes are mapped to fixed messages; any other status is shown
			// exactly as received.
			string msg = string.Empty;
			if (status.Equals("repetition fixation gift")) {
				msg = "该用户已领取tataxiyou礼包码，请勿重复领用！";
			} else if (status.Equals("BatchRedeemed")) {
				msg = "该账号ID已经领取过礼包，一个ID仅能领取一次！";
			} else if (status.Equals("CodeUsed")) {
				msg = "该礼包码已激活，请重新领取礼包码!";
			} else if (status.Equals("CodeError")) {
				msg = "礼包码错误，请重新输入！";
			} else if (status.Equals("SignError")) {
				msg = "账号ID错误或校验错误，请重新输入！";
			} else if (status.Equals("AccountActivated")) {
				msg = "已经激活该礼包，请勿重复激活！";
			} else if (status.Equals("GameError")) {
				msg = "游戏代号错误！";
			} else if (status.Equals("ChannelError")) {
				msg = "渠道代号错误！";
			} else if (status.Equals("Expired")) {
				msg = "礼包码已过期！";
			} else if (status.Equals("AccountDenied")) {
				msg = "账号服务暂时停止！（兑换失败过于频繁，有刷礼包码的嫌疑）";
			} else if (status.Equals("AccessDenied")) {
				msg = "禁止访问！";
			} else if (status.Equals("InternalError")) {
				msg = "内部错误！";
			} else if (status.Equals("ConcurrencyLimit")) {
				msg = "并发限制！";
			} else if (status.Equals("GroupMutex")) {
				msg = "用户已使用同组礼包，且处于有效期内！";
			} else {
				msg = status;
			}

			CSimpleDialog csd = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
			csd.SetStyle(EDialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON);
			csd.ShowDialog(msg, "提示");
		}
	}

	/// <summary>
	/// Parses "id_count" pairs separated by '|'. For example, "101_50|305_1" gives ID 101 with 50
	/// and ID 305 with 1. A piece that does not split into exactly two parts is skipped.
	/// Non-numeric parts make int.Parse throw, and an empty string yields an empty list.
	/// </summary>
	private List<CGoodsData> InitGift (string items) {
		List<CGoodsData> gs = new List<CGoodsData>();
		string[] itemArray = items.Split(new char[1] {'|'});
		for (int i = 0; i < itemArray.Length; ++i) {
			string[] arr = itemArray[i].Split(new char[1] {'_'});
			if (arr.Length != 2)
				continue;
			CGoodsData csg = new CGoodsData();
			csg.ID = int.Parse(arr[0]);
			csg.Number = int.Parse(arr[1]);
			gs.Add(csg);
		}
		return gs;
	}

	private void InitData () {
		// The statistics must be computed before OnShowData reads them.
		ISingleton<CSystemSettingDataManager>.Instance().InitData();
	
		isMusic = ISingleton<CAudioManager>.Instance().IsOpenEffect_;
		isSound = ISingleton<CAudioManager>.Instance().IsOpenBackground_;

		OnShowData();

		// The switch visuals are set from the audio manager's current flags, not from the defaults
		// of the fields.
		if (isMusic)
			SetOn(MusicButton, MusicOn, MusicOff, MusicBar);
		else
			SetOff(MusicButton, MusicOn, MusicOff, MusicBar);
		
		if (isSound)
			SetOn(SoundButton, SoundOn, SoundOff, SoundBar);
		else
			SetOff(SoundButton, SoundOn, SoundOff, SoundBar);
	
		// The code panel starts hidden and opens only through the ExchangeCode button.
		CodePanel.gameObject.SetActive(false);
	}

	private void OnShowData () {
		SceneCup.text = ISingleton<CSystemSettingDataManager>.Instance().GetSceneCup();
		TaskCup.text = ISingleton<CSystemSettingDataManager>.Instance().GetTaskCup();
		AllGold.text = ISingleton<CSystemSettingDataManager>.Instance().GetAllGold();
		KillEnemy.text = ISingleton<CSystemSettingDataManager>.Instance().GetKillEnemy();
		DestroyNature.text = ISingleton<CSystemSettingDataManager>.Instance().GetDestroyNature();
		// The user ID label shows the UseID from the player device data after an "ID:" prefix.
		UserIDLabel.text = "ID:" + CGameData.Instance().GetPlayerDeviceData().UseID;
	}

	private void SetOn (GameObject button, GameObject onObj, GameObject offObj, UISprite sprite) {
		// The knob is moved to x = 53 for on and x = -53 for off, relative to its parent.
		button.transform.localPosition = new Vector3(53, 0, 0);
		onObj.SetActive(true);
		offObj.SetActive(false);
		sprite.spriteName = "texture_setting_open";
	}

	private void SetOff (GameObject button, GameObject onObj, GameObject offObj, UISprite sprite) {
		button.transform.localPosition = new Vector3(-53, 0, 0);
		onObj.SetActive(false);
		offObj.SetActive(true);
		sprite.spriteName = "texture_setting_close";
	}
}
