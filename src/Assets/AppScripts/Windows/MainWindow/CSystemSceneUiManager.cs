/*
 * Builds and drives the level-select screen of the current scene: it lays out one level item per
 * slot in LevelList_, joins consecutive slots with lines, marks the first unfinished level and
 * scrolls the panel to it. OnEnable initializes the data managers and sizes the scroll view's clip
 * region to the screen aspect. It then builds the map through ShowInfo and subscribes to diamond,
 * life, log-upload and daily-reward events, which OnDisable unsubscribes in matching pairs.
 * Diamond and life labels read the cached values in CSystemMainSceneDataManger, which Update
 * refreshes about once a second, and a life gain plays a scale-up/scale-down tween before the
 * label is rewritten. The daily-reward button starts a chain through a log upload and a task-data
 * request before the reward panel opens.
 */
using System;
using UnityEngine;

public class CSystemSceneUiManager : CBaseWindow
{
	public GameObject ReturnButton_;

	public GameObject EveryDayRewardButton_;

	public GameObject ItemPrefab_1_;

	public GameObject ItemPrefab_2_;

	public GameObject ItemPrefab_3_;

	public GameObject ItemPrefab_4_;

	public GameObject ItemPrefab_5_;

	public GameObject ItemPrefab_6_;

	public GameObject[] LevelList_;

	public GameObject LifePressButton_;

	public GameObject RecoverTime_;

	public GameObject AddDemondButton_;

	public GameObject AddLifeButton_;

	public GameObject LineItemPrefab_;

	public UILabel DiamondLabel_;

	public UILabel LifeLabel_;

	public UILabel AddLifeLabel_;

	public UILabel LifeRecoverTimeLabel_;

	public GameObject ChoseAtIndex_;

	public GameObject Life_;

	private float fCurTime_;

	private SpringPanel SprintPanel_;

	private UIPanel ScrollView_;

	private GameObject ItemPrefab_;

	private GameObject EveryDayRewardTips_;

	private void OnEnable()
	{
		ISingleton<CSystemChoseSceneDataManager>.Instance().InitData();
		ISingleton<CSystemEveryDayRewardDataManager>.Instance().InitData();
		ISingleton<CSystemEveryDayRewardDataManager>.Instance().InitSceneData();
		// The prefab is chosen by SceneId_ + 1, matching the 1-based cases of GetSceneScelectItem,
		// and the scroll view is taken as the UIPanel on that prefab's grandparent.
		ItemPrefab_ = GetSceneScelectItem(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1);
		ScrollView_ = ItemPrefab_.transform.parent.parent.gameObject.GetComponent<UIPanel>();
		// Both ratios are rounded to two decimals (reference 1.67). Wider screens keep width 1024
		// and shrink height, e.g. 1920×1080 → 1.78 → 1024×575.28; narrower ones keep height 614,
		// e.g. 1024×768 → 1.33 → 816.62×614.
		float num = (float)Math.Round(1.6677523851394653, 2);
		float num2 = (float)Math.Round((float)Screen.width * 1f / (float)Screen.height, 2);
		if (num2 > num)
		{
			ScrollView_.baseClipRegion = new Vector4(0f, 0f, 1024f, 1024f / num2);
		}
		else if (num2 < num)
		{
			ScrollView_.baseClipRegion = new Vector4(0f, 0f, 614f * num2, 614f);
		}
		else
		{
			ScrollView_.baseClipRegion = new Vector4(0f, 0f, 1024f, 614f);
		}
		SprintPanel_ = ScrollView_.gameObject.GetComponent<SpringPanel>();
		// ShowInfo drives this spring to scroll the panel, so one is added when the panel has
		// none.
		if (SprintPanel_ == null)
		{
			SprintPanel_ = ScrollView_.gameObject.AddComponent<SpringPanel>();
		}
		ShowInfo();
		ShowDiamond();
		ShowLife();
		// The level-select guide starts only while the guide is unfinished and its step 4 is
		// already complete.
		if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
		{
			ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.SceneLevel_Select);
		}
		Messenger.AddListener(OnDiamondChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
		Messenger.AddListener(OnLifeChangeHandleEvent, ESystemEventType.EN_LIFE_NUM_CHANGE);
		Messenger.AddListener(OnLogUploadCompleteHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
		Messenger.AddListener(OnGetDayTaskDataHandleEvent, ESystemEventType.EN_DAY_REWARD_GET_COMPLETE);
		UIEventListener.Get(ReturnButton_).onClick += OnButtonClickHandleEvent;
		UIEventListener.Get(EveryDayRewardButton_).onClick += OnButtonClickHandleEvent;
		UIEventListener.Get(AddLifeButton_).onClick += OnButtonClickHandleEvent;
		UIEventListener.Get(AddDemondButton_).onClick += OnButtonClickHandleEvent;
		UIEventListener.Get(LifePressButton_).onPress += OnLifePressHandleEvent;
		EveryDayRewardTips_ = EveryDayRewardButton_.transform.FindChild("Tips").gameObject;
		ISingleton<CUIWindowManager>.Instance().AddGuideObj("SceneLife", Life_);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener(OnDiamondChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
		Messenger.RemoveListener(OnLifeChangeHandleEvent, ESystemEventType.EN_LIFE_NUM_CHANGE);
		Messenger.RemoveListener(OnLogUploadCompleteHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
		Messenger.RemoveListener(OnGetDayTaskDataHandleEvent, ESystemEventType.EN_DAY_REWARD_GET_COMPLETE);
		UIEventListener.Get(ReturnButton_).onClick -= OnButtonClickHandleEvent;
		UIEventListener.Get(EveryDayRewardButton_).onClick -= OnButtonClickHandleEvent;
		UIEventListener.Get(AddLifeButton_).onClick -= OnButtonClickHandleEvent;
		UIEventListener.Get(AddDemondButton_).onClick -= OnButtonClickHandleEvent;
		UIEventListener.Get(LifePressButton_).onPress -= OnLifePressHandleEvent;
	}

	private void Start()
	{
		// Start runs after the first OnEnable has set ScrollView_; the scroll view is placed one
		// depth above this window's own panel.
		ScrollView_.depth = base.gameObject.GetComponent<UIPanel>().depth + 1;
	}

	public void OnDiamondChangeHandleEvent()
	{
		ISingleton<CSystemMainSceneDataManger>.Instance().GetDiamond();
		ShowDiamond();
	}

	private void OnLifeChangeHandleEvent()
	{
		// This is the stored life minus the cached value, e.g. stored 5 and cached 3 shows "+2".
		// Zero means nothing changed, and no animation plays.
		int num = Calratec.CGameData.Instance().LifeNum - ISingleton<CSystemMainSceneDataManger>.Instance().LifeNum_;
		if (num == 0)
		{
			return;
		}
		ISingleton<CSystemMainSceneDataManger>.Instance().GetLife();
		AddLifeLabel_.text = "+" + num;
		AddLifeLabel_.gameObject.SetActive(true);
		TweenScale tweenScale = LifeLabel_.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1f, 1f, 1f);
		tweenScale.to = new Vector3(1.5f, 1.5f, 1.5f);
		tweenScale.duration = 0.5f;
		// When the tween finishes, it calls ScaleBig on this object by name. ScaleBig scales back
		// down and then calls ScaleSmall, so the life label is only rewritten about one second
		// later.
		tweenScale.eventReceiver = base.gameObject;
		tweenScale.callWhenFinished = "ScaleBig";
		tweenScale.enabled = true;
		StartCoroutine(ShowLifeChange());
	}

	private System.Collections.IEnumerator ShowLifeChange()
	{
		yield return new WaitForSeconds(1f);
		AddLifeLabel_.gameObject.SetActive(false);
	}

	/// <summary>
	/// Invoked by name from the first tween's finish callback, so renaming it breaks the chain.
	/// </summary>
	public void ScaleBig()
	{
		Debug.Log("ScaleBig");
		TweenScale tweenScale = LifeLabel_.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1.5f, 1.5f, 1.5f);
		tweenScale.to = new Vector3(1f, 1f, 1f);
		tweenScale.duration = 0.5f;
		tweenScale.eventReceiver = base.gameObject;
		tweenScale.callWhenFinished = "ScaleSmall";
		tweenScale.enabled = true;
	}

	public void ScaleSmall()
	{
		Debug.Log("ScaleSmall");
		ShowLife();
	}

	private void ShowInfo()
	{
		// Index of the first unfinished level, or -1 while none is found.
		int num = -1;
		for (int i = 0; i < LevelList_.Length; i++)
		{
			GameObject gameObject = Instantiate(ItemPrefab_) as GameObject;
			gameObject.SetActive(true);
			gameObject.transform.parent = LevelList_[i].transform;
			// Slot positions come from the scene's layout table, shifted by (-512, -307), half of
			// the 1024×614 region used in OnEnable.
			LevelList_[i].transform.localPosition = ISingleton<CSystemChoseSceneDataManager>.Instance().SceneListPosition_[ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_][i] + new Vector3(-512f, -307f, 0f);
			gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
            gameObject.name = "item";
			gameObject.transform.localScale = Vector3.one;
			// Each line runs from the previous slot to this one. It reads slot i-1's position set
			// in the prior pass and slot i's position set just above, so this order matters.
			if (i > 0)
			{
				GameObject gameObject2 = Instantiate(LineItemPrefab_) as GameObject;
				gameObject2.SetActive(true);
				Vector2 vector = LevelList_[i - 1].transform.localPosition;
				Vector2 vector2 = LevelList_[i].transform.localPosition;
				gameObject2.transform.parent = LineItemPrefab_.transform.parent;
				// A segment leading to level i uses the thick sprite once winlv is at least i, the
				// thin one otherwise.
				if (ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.winlv >= i)
				{
					gameObject2.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "texture_Scenelevel_line_cu";
				}
				else
				{
					gameObject2.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "texture_Scenelevel_line_xi";
				}
				// 57.29578 converts radians to degrees; the x scale stretches the line to the slot
				// distance, e.g. slots 660 apart give scale 2 against the 330 base.
				float z = Mathf.Atan2(vector2.y - vector.y, vector2.x - vector.x) * 57.29578f;
				gameObject2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, z));
				gameObject2.transform.localPosition = vector;
				float num2 = Vector2.Distance(vector2, vector);
				gameObject2.transform.localScale = new Vector3(num2 / 330f, LineItemPrefab_.transform.localScale.y, 1f);
			}
			CLevelItemUiManager component = gameObject.GetComponent<CLevelItemUiManager>();
			Calratec.CLevelProcess cLevelProcess = ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.progress[i];
			Calratec.CSceneData cSceneData = ISingleton<CMapConfig>.Instance().GetMapByItemID(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1).LevelList_[i];
			// Only the first unfinished level gets true as the seventh argument and carries the
			// ChoseAtIndex_ marker; completed and later levels get false.
			if (cLevelProcess.isCpl)
			{
				component.SetInfo(cLevelProcess.isCpl, cLevelProcess.isreward, cSceneData.SceneType, cSceneData.SceneMap_.Road.RoadDic.Count, ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1, i, false, cLevelProcess.Task, cLevelProcess.isGM, cSceneData.RewardList_);
			}
			else if (num == -1)
			{
				num = i;
				ChoseAtIndex_.transform.parent = gameObject.transform;
				ChoseAtIndex_.transform.localPosition = Vector3.zero;
				component.SetInfo(cLevelProcess.isCpl, cLevelProcess.isreward, cSceneData.SceneType, cSceneData.SceneMap_.Road.RoadDic.Count, ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1, i, true, cLevelProcess.Task, cLevelProcess.isGM, cSceneData.RewardList_);
			}
			else
			{
				component.SetInfo(cLevelProcess.isCpl, cLevelProcess.isreward, cSceneData.SceneType, cSceneData.SceneMap_.Road.RoadDic.Count, ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1, i, false, cLevelProcess.Task, cLevelProcess.isGM, cSceneData.RewardList_);
			}
            // During the guide, the first level of scene 0 is registered as a guide target.
            if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && Calratec.CGameData.Instance().GetChoseSceneId() == 0 && i == 0)
			{
				ISingleton<CUIWindowManager>.Instance().AddGuideObj("scenelevel_1_1", gameObject);
			}
		}
		// A value of -1 here means no level is unfinished. The marker goes to slot 0 if
		// LastBattleLevel_ is 0; otherwise it goes to the last battled level (1-based), which the
		// spring also scrolls to. In both cases the marker is hidden.
		if (num == -1)
		{
			if (CGlobleConfig.LastBattleLevel_ == 0)
			{
				ChoseAtIndex_.transform.localPosition = LevelList_[0].transform.localPosition;
			}
			else
			{
				ChoseAtIndex_.transform.localPosition = LevelList_[CGlobleConfig.LastBattleLevel_ - 1].transform.localPosition;
				SprintPanel_.target = new Vector3(0f - LevelList_[CGlobleConfig.LastBattleLevel_ - 1].transform.localPosition.x, 0f, 0f);
				SprintPanel_.strength = Mathf.Abs(LevelList_[CGlobleConfig.LastBattleLevel_ - 1].transform.localPosition.x);
				SprintPanel_.enabled = true;
			}
			ChoseAtIndex_.transform.gameObject.SetActive(false);
		}
		else
		{
			// Scroll so the first unfinished slot sits at the panel origin: a slot at x = 800
			// gives target -800 and strength 800.
			SprintPanel_.target = new Vector3(0f - LevelList_[num].transform.localPosition.x, 0f, 0f);
			SprintPanel_.strength = Mathf.Abs(LevelList_[num].transform.localPosition.x);
			SprintPanel_.enabled = true;
		}
		RecoverTime_.SetActive(false);
		ISingleton<CSystemMainSceneDataManger>.Instance().InitData();
	}

	private void Update()
	{
		// Work runs on every 30th frame, and the time and life refresh inside runs at most once
		// per second.
		if (Time.frameCount % 30 == 0)
		{
			if (Time.time > fCurTime_ + 1f)
			{
				fCurTime_ = Time.time;
				ISingleton<CSystemMainSceneDataManger>.Instance().UpdateTime();
				ShowLife();
			}
			// RecoverTime_ is shown whenever life is below the maximum; Update itself never hides
			// it.
			if (Calratec.CGameData.Instance().LifeNum < (int)CGlobleConfig.maxLifeNum)
			{
				RecoverTime_.SetActive(true);
			}
			CanOpreationSystem();
		}
	}

	public void CanOpreationSystem()
	{
		int num = 0;
		// A positive count shows the badge and writes the number to its Label child; zero hides
		// it.
		if (num > 0)
		{
			EveryDayRewardTips_.SetActive(true);
			EveryDayRewardTips_.transform.FindChild("Label").GetComponent<UILabel>().text = num.ToString();
		}
		else
		{
			EveryDayRewardTips_.SetActive(false);
		}
	}

	private void ShowDiamond()
	{
		DiamondLabel_.text = ISingleton<CSystemMainSceneDataManger>.Instance().Diamond_.ToString();
	}

	private void ShowLife()
	{
		ISingleton<CSystemMainSceneDataManger>.Instance().GetLife();
		LifeLabel_.text = ISingleton<CSystemMainSceneDataManger>.Instance().LifeNum_ + "/" + CGlobleConfig.maxLifeNum;
		// Recovery seconds are shown as two-digit minutes and seconds, e.g. 125 s → 02:05.
		LifeRecoverTimeLabel_.text = ((int)(ISingleton<CSystemMainSceneDataManger>.Instance().LifeRecoverTime_ / 60f)).ToString("D2") + ":" + ((int)(ISingleton<CSystemMainSceneDataManger>.Instance().LifeRecoverTime_ % 60f)).ToString("D2");
	}

	private void OnLifePressHandleEvent(GameObject obj, bool press)
	{
		if (obj == LifePressButton_)
		{
			if (press)
			{
				RecoverTime_.SetActive(true);
			}
			else
			{
				RecoverTime_.SetActive(false);
			}
		}
	}

	private void OnDialogGoldClickHandleEvent(int index)
	{
		if (index == 1)
		{
			ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
		}
	}

	private void OnBuyLifeClickHandleEvent(int index)
	{
		if (index != 1)
		{
			return;
		}
		// Buying one life costs 20 diamonds; with fewer, a two-button dialog offers the shop
		// instead and nothing is spent.
		if (Calratec.CGameData.Instance().GetAllDiamond() < 20)
		{
			CSimpleDialog cSimpleDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
			cSimpleDialog.ShowDialog("钻石不足,是否购买？", "提示");
			cSimpleDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
			cSimpleDialog.delegate_ = OnDialogGoldClickHandleEvent;
			cSimpleDialog.DestoryOnClick(true);
			return;
		}
		int num = Calratec.CGameData.Instance().CoustDiamond(20);
		Calratec.CGameData.Instance().AddLife(1);
		Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(1, string.Empty, "[]", 0, 1, "[]", string.Empty);
		// The return value of CoustDiamond and 20 minus it are both passed to the use log.
		Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuyStamina", 20 - num, num);
		ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(Calratec.CGameData.Instance());
		Calratec.CGameData.Instance().SaveWriteGameLogData();
		ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
	}

	private void OnButtonClickHandleEvent(GameObject Obj)
	{
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		if (ReturnButton_ == Obj)
		{
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true, false);
		}
		else if (AddLifeButton_ == Obj)
		{
			ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ENERGY_PANEL, 0);
		}
		else if (AddDemondButton_ == Obj)
		{
			ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
		}
		else if (EveryDayRewardButton_ == Obj)
		{
			// Step one of the daily-reward chain: set ReadyToPanel_ and upload the logs.
			// OnLogUploadCompleteHandleEvent continues once the upload-complete event arrives.
			if (CNetWorkManager.GetInstance().IsHaveNetWork())
			{
				ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = "DayReward";
				ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
			}
			else
			{
				CSimpleDialog cSimpleDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
				cSimpleDialog.ShowDialog("当前没有网络登录,不能领取奖励!", "提示");
				cSimpleDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
				cSimpleDialog.DestoryOnClick(true);
			}
		}
	}

	private GameObject GetSceneScelectItem(int id)
	{
		// Maps the 1-based scene id to its item prefab; any other id gives null.
		switch (id)
		{
		case 1:
			return ItemPrefab_1_;
		case 2:
			return ItemPrefab_2_;
		case 3:
			return ItemPrefab_3_;
		case 4:
			return ItemPrefab_4_;
		case 5:
			return ItemPrefab_5_;
		case 6:
			return ItemPrefab_6_;
		default:
			return null;
		}
	}

	/// <summary>
	/// Runs on EN_DAY_REWARD_GET_COMPLETE, the last step of the daily-reward chain, and opens the
	/// reward panel.
	/// </summary>
	public void OnGetDayTaskDataHandleEvent()
	{
		ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_EVERYDAYREWARD_PANEL, 0);
	}

	public void OnLogUploadCompleteHandleEvent()
	{
		// This only continues a chain started by the daily-reward button. Clearing the marker
		// first keeps later log uploads from requesting task data again.
		if (ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == "DayReward")
		{
			ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = string.Empty;
			ISingleton<CNetWorkDataManager>.Instance().GetPlayerTaskData(3, ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1);
		}
	}
}
