/*
 * Drives a development window for the TangSeng data, with a feed tab and a strengthen tab.
 * OnEnable and OnDisable attach and detach the same button and Messenger handlers. Start loads the
 * data and draws every section, and Update refreshes the satiation countdown and the
 * unspent-points hint. Clicks go through one dispatcher: feeding uses the selected goods,
 * strengthening spends one point on the selected property, and a reset trades 100 diamonds for all
 * assigned points. Two models are loaded from an asset bundle and shown according to Strength.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Calratec;
using LitJson;

/// <summary>
/// All state below lives for the life of the window object, and each redraw reads the current data
/// from the CSystemTangSengDataManager singleton.
/// </summary>
public class CSystemDevelopUIManager : CBaseWindow {

	public GameObject FeedButton;
	public GameObject StrengButton;
	public GameObject CloseButton;
	public GameObject FoodCloseButton;
	public GameObject StrengthTips;
	public GameObject FeedObj;
	public GameObject StrengObj;
	public GameObject StrengEffect;
	public GameObject DevelopObj;
	public UIPanel BuyFoodPanel;
	public UILabel LevelLabel;
	public UILabel ExpLabel;
	public UISprite ExpLoadSp;
	public UILabel SatiationLabel;
	public UISprite SatiationLoadSp;
	public Transform HeroStatusObj;
	public UILabel TimeLabel;
	public GameObject TimeDesc2;
	public GameObject[] GoodsList;
	public UILabel GoodsName;
	public UILabel SatiationNumber;
	public UILabel GoodsNumber;
	public GameObject AddPowerButton;
	public GameObject[] SkillList;
	public GameObject SkillInfoTips;
	public GameObject GoodsInfoTips;
	public CTangSengPropertyItem[] PropertyList;
	public GameObject ResetButton;
	public UISprite CurrIcon;
	public UILabel CurrNumber;
	public GameObject NextObj;
	public GameObject UnNextObj;
	public UILabel CurrValue;
	public UILabel NextValue;
	public GameObject[] TowerList;
	public UILabel TipsName;
	public UILabel TipsLabel1;
	public UILabel TipsLabel2;
	public GameObject StrongObj;
	public UILabel PropertyNumber;
	public GameObject StrengAdd;
	public GameObject UnStrongObj;
	public UILabel StrongLevel;
	public GameObject SelectGoods;
	public GameObject SelectElement;

	/// <summary>
	/// Points at one of TangSengObj_ or TangSengObj2_: the first is shown when Strength is above
	/// zero, the second when it is zero.
	/// </summary>
	private GameObject CurTangSengObj;
	private GameObject TangSengObj_;
	private GameObject TangSengObj2_;
	/// <summary>
	/// Loaded from the bundle and destroyed with DestroyImmediate(..., true) on close, because they
	/// are assets rather than scene instances.
	/// </summary>
	private UnityEngine.Object TangSengPrefab_;
	private UnityEngine.Object TangSengPrefab2_;
	private CAction TangSengAction_;
	/// <summary>
	/// Time of the last countdown refresh, compared in Update so the label is rebuilt about once a
	/// second.
	/// </summary>
	private float fCurTime_;
	/// <summary>
	/// Remaining recovery time in seconds, recomputed by ShowStrengthTime.
	/// </summary>
	private float CoverTime_;
	/// <summary>
	/// Becomes true only after OnCrystalComplete has built both models; the close handler destroys
	/// the models only when it is set.
	/// </summary>
	private bool IsComplete_;
	/// <summary>
	/// True while the feed tab is selected; it stops a tab button from redoing its switch when
	/// clicked twice.
	/// </summary>
	private bool isFeedButton_;
	/// <summary>
	/// The three isCan flags mirror the black or white tint of their buttons and gate both press
	/// and click; ShowGoodsInfo, ShowSelectProperty and ShowPropertyAdd set them.
	/// </summary>
	private bool isCanAddPower_;
	private bool isCanAddProperty_;
	private bool isCanResetProperty_;
	/// <summary>
	/// Index shared by the GoodsList slots and TangSengData_.GoodsList, so both lists must line up
	/// slot for slot.
	/// </summary>
	private int ChoseGoodsIndex_;
	private int ChosePropertyIndex_;

	/// <summary>
	/// Resets the per-opening state and subscribes handlers each time the window is enabled.
	/// ChosePropertyIndex_ is not reset here, so a reopened window keeps its last property
	/// selection.
	/// </summary>
	void OnEnable() {
		fCurTime_ = Time.time;
		IsComplete_ = false;
		isFeedButton_ = true;
		isCanAddPower_ = false;
		ChoseGoodsIndex_ = 0;
		for (int i = 0; i < SkillList.Length; i++) {
			UIEventListener.Get(SkillList[i] ).onPress += OnButtonPress;
		}
		
		UIEventListener.Get(FeedButton).onPress += OnButtonPress;
		UIEventListener.Get(StrengButton).onPress += OnButtonPress;
		UIEventListener.Get(CloseButton).onPress += OnButtonPress;
		UIEventListener.Get(AddPowerButton).onPress += OnButtonPress;
		UIEventListener.Get(StrengAdd).onPress += OnButtonPress;
		UIEventListener.Get(ResetButton).onPress += OnButtonPress;
		for (int i = 0; i < GoodsList.Length; i++) {
			UIEventListener.Get(GoodsList[i] ).onClick += OnButtonCallBack;
		}
		
		UIEventListener.Get(FeedButton).onClick += OnButtonCallBack;
		UIEventListener.Get(StrengButton).onClick += OnButtonCallBack;
		UIEventListener.Get(CloseButton).onClick += OnButtonCallBack;
		UIEventListener.Get(AddPowerButton).onClick += OnButtonCallBack;
		UIEventListener.Get(StrengAdd).onClick += OnButtonCallBack;
		UIEventListener.Get(ResetButton).onClick += OnButtonCallBack;
		UIEventListener.Get(FoodCloseButton).onClick += OnButtonCallBack;
		
		// Two events share ShowTangSengInfo, so a strength change and an exp change both redraw
		// the same labels.
		Messenger.AddListener(ShowTangSengInfo, ESystemEventType.EN_TANGSENG_STRENGTH_CHANGE);
		Messenger.AddListener(ShowTangSengInfo, ESystemEventType.EN_TANGSENG_EXP_CHANGE);
		Messenger.AddListener(ShowGoodsListInfo, ESystemEventType.EN_TANGSENG_GOODS_CHANGE);
		Messenger.AddListener(ShowSkill, ESystemEventType.EN_TANGSENG_SKILL_CHANGE);
		Messenger.AddListener(ShowPropertyLevel, ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
		Messenger.AddListener<int>(ShowSelectProperty, ESystemEventType.EN_TANGSENG_SELECT_PROPERTY);
		Messenger.AddListener(OnLevelHandleEvent, ESystemEventType.EN_TANGSENG_LEVEL_CHANGE);
		// Routes the guide's callback into the normal click handler, so a guided step acts exactly
		// like a real click on that object.
		Messenger.AddListener<GameObject>(OnButtonCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

		AnimationStart(false);
		// Loading runs asynchronously; the models appear only when OnCrystalComplete reports
		// success, and until then the model fields stay null.
		CDownLoadResources.Instance().AssetBundleDownload("prefab_Crystal", OnCrystalComplete, false);
	}

	/// <summary>
	/// Mirrors OnEnable handler for handler. Any += without a matching -= would add a duplicate
	/// call each time the window is re-enabled.
	/// </summary>
	void OnDisable() {
		for (int i = 0; i < SkillList.Length; i++) {
			UIEventListener.Get(SkillList[i] ).onPress -= OnButtonPress;
		}
		
		UIEventListener.Get(FeedButton).onPress -= OnButtonPress;
		UIEventListener.Get(StrengButton).onPress -= OnButtonPress;
		UIEventListener.Get(CloseButton).onPress -= OnButtonPress;
		UIEventListener.Get(AddPowerButton).onPress -= OnButtonPress;
		UIEventListener.Get(StrengAdd).onPress -= OnButtonPress;
		UIEventListener.Get(ResetButton).onPress -= OnButtonPress;
		for (int i = 0; i < GoodsList.Length; i++) {
			UIEventListener.Get(GoodsList[i] ).onClick -= OnButtonCallBack;
		}
		
		UIEventListener.Get(FeedButton).onClick -= OnButtonCallBack;
		UIEventListener.Get(StrengButton).onClick -= OnButtonCallBack;
		UIEventListener.Get(CloseButton).onClick -= OnButtonCallBack;
		UIEventListener.Get(AddPowerButton).onClick -= OnButtonCallBack;
		UIEventListener.Get(StrengAdd).onClick -= OnButtonCallBack;
		UIEventListener.Get(ResetButton).onClick -= OnButtonCallBack;
		UIEventListener.Get(FoodCloseButton).onClick -= OnButtonCallBack;
		
		Messenger.RemoveListener(ShowTangSengInfo, ESystemEventType.EN_TANGSENG_STRENGTH_CHANGE);
		Messenger.RemoveListener(ShowTangSengInfo, ESystemEventType.EN_TANGSENG_EXP_CHANGE);
		Messenger.RemoveListener(ShowGoodsListInfo, ESystemEventType.EN_TANGSENG_GOODS_CHANGE);
		Messenger.RemoveListener(ShowSkill, ESystemEventType.EN_TANGSENG_SKILL_CHANGE);
		Messenger.RemoveListener(ShowPropertyLevel, ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
		Messenger.RemoveListener<int>(ShowSelectProperty, ESystemEventType.EN_TANGSENG_SELECT_PROPERTY);
		Messenger.RemoveListener(OnLevelHandleEvent, ESystemEventType.EN_TANGSENG_LEVEL_CHANGE);
		Messenger.RemoveListener<GameObject>(OnButtonCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
	}

	/// <summary>
	/// Registers guide targets only while the guide is unfinished. PropertyList must have at least
	/// five entries for the fifth one to be registered.
	/// </summary>
	public override void OnAnimationStartCallBack() {
		base.OnAnimationStartCallBack();
		if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide) {
			ISingleton<CUIWindowManager>.Instance().AddGuideObj("develop_Button", AddPowerButton);
			ISingleton<CUIWindowManager>.Instance().AddGuideObj("develop_StrengButton", StrengButton);
			ISingleton<CUIWindowManager>.Instance().AddGuideObj("develop_Item5", PropertyList[4].gameObject);
			ISingleton<CUIWindowManager>.Instance().AddGuideObj("develop_Streng_Button", StrengAdd);
			ISingleton<CUIWindowManager>.Instance().AddGuideObj("develop_CloseButton", CloseButton);
		}
	}

	/// <summary>
	/// Once the closing tween ends, the window is closed through the window manager by its own id.
	/// </summary>
	public override void OnTweenEndCallBack() {
		base.OnTweenEndCallBack();
		ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
	}

	/// <summary>
	/// Runs once, after the first OnEnable. The buy panel is placed one depth above this window's
	/// panel so it draws on top of it.
	/// </summary>
	void Start() {
		BuyFoodPanel.depth = gameObject.GetComponent<UIPanel>().depth + 1;
		BuyFoodPanel.gameObject.SetActive(false);
		// InitData must run before any Show method, since every one of them reads TangSengData_.
		ISingleton<CSystemTangSengDataManager>.Instance().InitData();
		// The window opens on the feed tab: the strengthen content is hidden and the feed content
		// is shown.
		KindButtonNormal(StrengButton, StrengObj, "intensify");
		KindButtonPressed(FeedButton, FeedObj, "feed");
		ShowTangSengInfo();
		ShowStrengthTime();
		ShowGoodsListInfo();
		ShowSkill();
		ShowPropertyAdd();
		// Selects the first property, which also sets isCanAddProperty_ and the tower icons.
		ShowSelectProperty(0);
		
		// A level that differs from the last recorded one means a level-up has not been shown yet,
		// so the upgrade window is queued.
		if (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetLastLevel() != ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Level) {
			OnLevelHandleEvent();
		}
	}

	/// <summary>
	/// Both checks run only on every tenth frame. At 60 fps such frames come every 1/6 s, so after
	/// the 1 s gap the timer refreshes between 1.0 and about 1.17 s later.
	/// </summary>
	void Update() {
		if (Time.frameCount % 10 == 0) {
			CanOpreateSystem();
		}
		// With zero Strength the countdown is left as it was last drawn.
		if (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Strength == 0)
			return;
		if (Time.frameCount % 10 == 0 && Time.time > fCurTime_ + 1.0f) {
			fCurTime_ = Time.time;
			ShowStrengthTime();
		}
	}

	/// <summary>
	/// Presses on disabled buttons return before the shared press effect, so they show no pressed
	/// visual.
	/// </summary>
	void OnButtonPress(GameObject Obj, bool ispress) {
		if (Obj == AddPowerButton && !isCanAddPower_)
			return;
		if (Obj == StrengAdd && !isCanAddProperty_)
			return;
		if (Obj == ResetButton && !isCanResetProperty_)
			return;
		CGlobleConfig.OnPressHandleEvent(Obj, ispress);
		// For a skill slot, pressing shows a tip above the slot (offset -25, 99) and releasing
		// hides both tip panels. A locked skill shows its required level, an unlocked one shows
		// desc1.
		for (int i = 0; i < SkillList.Length; i++) {
			if (Obj == SkillList[i]) {
				if (ispress) {
					if (!ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.SkillUnlockList[i]) {
						SkillInfoTips.SetActive(true);
						SkillInfoTips.transform.localPosition = SkillList[i].transform.localPosition + new Vector3(-25, 99, 0);
						SkillInfoTips.transform.FindChild("title").GetComponent<UILabel>().text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetSkillList()[i].strName + "(未开启)";
						SkillInfoTips.transform.FindChild("desc1").GetComponent<UILabel>().text = "[FFC000]开启条件:[FFFFFF]唐僧等级达到[FF0000]" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetSkillList()[i].NeedLevel + "[FFFFFF]级";
						SkillInfoTips.transform.FindChild("desc2").GetComponent<UILabel>().text = "[FFC000]技能效果:[FFFFFF]" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetSkillList()[i].strDesc2;
					} else {
						SkillInfoTips.SetActive(true);
						SkillInfoTips.transform.localPosition = SkillList[i].transform.localPosition + new Vector3(-25, 99, 0);
						SkillInfoTips.transform.FindChild("title").GetComponent<UILabel>().text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetSkillList()[i].strName;
						SkillInfoTips.transform.FindChild("desc1").GetComponent<UILabel>().text = "[9FE18E]" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetSkillList()[i].strDesc1;
						SkillInfoTips.transform.FindChild("desc2").GetComponent<UILabel>().text = "[FFC000]技能效果：[FFFFFF]" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetSkillList()[i].strDesc2;
					}
				} else {
					GoodsInfoTips.SetActive(false);
					SkillInfoTips.SetActive(false);
				}
			}
			
		}
	}

	/// <summary>
	/// Dispatches on the identity of the clicked object; anything unmatched is checked against the
	/// goods slots.
	/// </summary>
	void OnButtonCallBack(GameObject Obj) {
		if (Obj == CloseButton) {
			ISingleton<CAudioManager>.Instance().PlayAudio("button");
			TweenEnd();
			// Models exist only after the download completes; before that there is nothing to
			// destroy.
			if (IsComplete_) {
				if (TangSengPrefab_ != null) {
					DestroyImmediate(TangSengPrefab_, true);
				}
				if (TangSengObj_ != null) {
					Destroy(TangSengObj_);
				}
				if (TangSengPrefab2_ != null) {
					DestroyImmediate(TangSengPrefab2_, true);
				}
				if (TangSengObj2_ != null) {
					Destroy(TangSengObj2_);
				}
				if (CurTangSengObj != null) {
					Destroy(CurTangSengObj);
				}

			}
		
		} else if (Obj == FeedButton) {
			// Returning to the feed tab shows the model again, since the strengthen tab hides it.
			if (!isFeedButton_) {
				ISingleton<CAudioManager>.Instance().PlayAudio("button");
				if (CurTangSengObj != null) {
					CurTangSengObj.SetActive(true);
				}
				
				KindButtonNormal(StrengButton, StrengObj, "intensify");
				KindButtonPressed(FeedButton, FeedObj, "feed");
				isFeedButton_ = true;
			}
		} else if (Obj == StrengButton) {
			if (isFeedButton_) {
				ISingleton<CAudioManager>.Instance().PlayAudio("button");
				if (CurTangSengObj != null) {
					CurTangSengObj.SetActive(false);
				}

				// The strengthen effect is switched off so that it does not replay when the tab is
				// opened.
				StrengEffect.SetActive(false);
				KindButtonNormal(FeedButton, FeedObj, "feed");
				KindButtonPressed(StrengButton, StrengObj, "intensify");
				isFeedButton_ = false;
			}
		} else if (Obj == AddPowerButton) {
			// Checked again here because the guide callback can call this method without a press.
			if (!isCanAddPower_)
				return;
			
			ISingleton<CAudioManager>.Instance().PlayAudio("eatting");
			
			// Strength is read before UseGoods so the zero-strength model can be swapped for the
			// normal one only on the first feed from zero.
			int preStrength = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Strength;
			int result = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.UseGoods(ChoseGoodsIndex_);
			// A result of -1 shows a tip dialog with no buttons and stops. Results of 1 or more
			// save the data, and any other result does nothing in this branch.
			if (result == -1) {
				CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
				dialog.ShowDialog("饱食度已满.", "提示");
				dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
				dialog.DestoryOnClick(true);
				return;
			} else if (result >= 1) {
				ISingleton<CSystemTangSengDataManager>.Instance().SaveData();
				// Only TangSengObj_ is switched in, and only if it finished loading; otherwise the
				// current model stays.
				if (preStrength == 0 && TangSengObj_ != null) {
					if (CurTangSengObj != null) {
						CurTangSengObj.SetActive(false);
					}
					CurTangSengObj = TangSengObj_;
					CurTangSengObj.SetActive(true);
					TangSengAction_ = CurTangSengObj.GetComponent<CAction>();
					ShowTangSengStatus();
				}
			}
			
		} else if (Obj == StrengAdd) {
			if (!isCanAddProperty_)
				return;
			ISingleton<CAudioManager>.Instance().PlayAudio("button");
			
			// The log uses 1-based property ids, so index 2 is logged as Point_id 3 with Point_num
			// 1.
			List<CAddPoint> aAddPointList = new List<CAddPoint>();
			CAddPoint tempPoint = new CAddPoint();
			tempPoint.Point_id = ChosePropertyIndex_ + 1;
			tempPoint.Point_num = 1;
			aAddPointList.Add(tempPoint);

			CGameData.Instance().GetWriteGameLogMgr().CreateAddPointCompletLog(JsonMapper.ToJson(aAddPointList), 1, 0);

			// Adds exactly one point to the selected property; 15 is the cap passed to the row
			// display.
			ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.SetPropertyAdd(ChosePropertyIndex_, ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetPropertyAdd(ChosePropertyIndex_) + 1);
			PropertyList[ChosePropertyIndex_].SetInfo(ChosePropertyIndex_, ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetPropertyAdd(ChosePropertyIndex_), 15);
			StrengEffect.SetActive(false);
			// The effect is placed on a two-column grid. Index 0 gives (-2600, 800), and index 3
			// gives (-2600 + 1040, 800 - 1500) = (-1560, -700). Turning it off first makes it
			// restart when it is turned back on.
			StrengEffect.transform.localPosition = new Vector3(-2600 + ((int)ChosePropertyIndex_ % 2) * 1040, 800 + ((int)ChosePropertyIndex_ / 2) * -1500, 0);
			StrengEffect.SetActive(true);
			
			// One unit is passed per click, matching the single point added above.
			ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.DeleteProperty(1);

			// Redraws the selection so isCanAddProperty_ turns off once points run out or the
			// maximum is reached.
			ShowPropertyLevel();


			// Crystal data is written before the log is saved and sent.
			ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
			CGameData.Instance().SaveWriteGameLogData();
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
		} else if (Obj == ResetButton) {
			if (!isCanResetProperty_)
				return;

			ISingleton<CAudioManager>.Instance().PlayAudio("button");
			// Nothing changes here; the reset happens only when the dialog reports index 1 to
			// OnDialogPropertyClickHandleEvent.
			CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
			dialog.ShowDialog("花费100钻石重置所有属性点", "提示");
			dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
			dialog.delegate_ = OnDialogPropertyClickHandleEvent;
			dialog.DestoryOnClick(true);
		} else if (Obj == FoodCloseButton) {
			BuyFoodPanel.gameObject.SetActive(false);
			DevelopObj.SetActive(true);
		} else {
			// A slot with zero stock opens the buy panel and hides the develop view, but still
			// becomes the selection. A slot already selected and in stock returns without
			// redrawing.
			for (int i = 0; i < GoodsList.Length; i++) {
				if (Obj == GoodsList[i]) {
					ISingleton<CAudioManager>.Instance().PlayAudio("button");
					if (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[i].Number == 0) {
						BuyFoodPanel.gameObject.SetActive(true);
						DevelopObj.SetActive(false);
					} else if (ChoseGoodsIndex_ == i) {
						return;
					}
					ChoseGoodsIndex_ = i;
					ShowGoodsInfo(ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[i]);
				}
			}
		}
	}

	/// <summary>
	/// Index 1 destroys both models and prefabs, closes this window and opens the shop with
	/// argument 2. Each destroy is guarded by a null check rather than by IsComplete_.
	/// </summary>
	void OnDialogShopClickHandleEvent(int index) {
		if (index == 1) {
			if (TangSengPrefab_ != null) {
				DestroyImmediate(TangSengPrefab_, true);
			}
			if (TangSengObj_ != null) {
				Destroy(TangSengObj_);
			}
			if (TangSengPrefab2_ != null) {
				DestroyImmediate(TangSengPrefab2_, true);
			}
			if (TangSengObj2_ != null) {
				Destroy(TangSengObj2_);
			}
			if (CurTangSengObj != null) {
				Destroy(CurTangSengObj);
			}
			ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DEVELOP_PANEL, true);
			ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
		}
	}

	/// <summary>
	/// Runs only for dialog index 1, and only with at least 100 diamonds; otherwise it offers the
	/// shop dialog instead.
	/// </summary>
	void OnDialogPropertyClickHandleEvent(int index) {
		if (index == 1) {
			if (CGameData.Instance().GetAllDiamond() >= 100) {

				int pointCount = 0;
				List<CAddPoint> aAddPointList = new List<CAddPoint>();

				// Covers all six properties. With assigned points 3,0,2,0,0,1, the log gets
				// -3,0,-2,0,0,-1, pointCount becomes 6, and every property returns to 0.
				for (int i = 0; i < 6; i++) {
					CAddPoint tempPoint = new CAddPoint();
					tempPoint.Point_id = i + 1;
					tempPoint.Point_num = - ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetPropertyAdd(i);
					aAddPointList.Add(tempPoint);

					pointCount += ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetPropertyAdd(i);
					
					ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.SetPropertyAdd(i, 0);
					
				}
				// Returns the collected points to the spendable pool before the diamonds are
				// charged.
				ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.AddProperty(pointCount);
				int usedDiamond = CGameData.Instance().CoustDiamond(100);
				CGameData.Instance().GetWriteGameLogMgr().CreateAddPointCompletLog(JsonMapper.ToJson(aAddPointList), pointCount,
				                                                                    1);

				// Splits the 100 into the value returned by CoustDiamond and the remainder.
				CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("RePoint", 100 - usedDiamond, usedDiamond);

				//  各项数据结算完毕，更新游戏数据
				ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
				ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
				//发送游戏日志数据
				CGameData.Instance().SaveWriteGameLogData();
				ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
			} else {
				CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
				dialog.ShowDialog("钻石不足,是否前往商城购买？", "提示");
				dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
				dialog.delegate_ = OnDialogShopClickHandleEvent;
				dialog.DestoryOnClick(true);
				return;
			}
		}
	}

	/// <summary>
	/// Gives a tab its unselected look and hides its content panel. For name "feed" the label
	/// sprite becomes "texture_font_feed_pressed". The panel is hidden even if the sprites are
	/// missing.
	/// </summary>
	private void KindButtonNormal(GameObject obj, GameObject Type, string name) {
		UISprite sprite = obj.GetComponent<UISprite>();
		UISprite spriteFont = obj.transform.FindChild("Name").GetComponent<UISprite>();
		if (sprite != null && spriteFont != null) {
			sprite.spriteName = "texture_develop_buttonBG2";
			spriteFont.spriteName = "texture_font_" + name + "_pressed";
		}
		Type.SetActive(false);
	}
	
	/// <summary>
	/// The selected-tab counterpart: background BG1, the label sprite without the "_pressed"
	/// suffix, and the panel shown.
	/// </summary>
	private void KindButtonPressed(GameObject obj, GameObject Type, string name) {
		UISprite sprite = obj.GetComponent<UISprite>();
		UISprite spriteFont = obj.transform.FindChild("Name").GetComponent<UISprite>();
		if (sprite != null && spriteFont != null) {
			sprite.spriteName = "texture_develop_buttonBG1";
			spriteFont.spriteName = "texture_font_" + name;
		}
		Type.SetActive(true);
	}

	/// <summary>
	/// Does nothing unless the download succeeded and a bundle is present, so IsComplete_ stays
	/// false on failure.
	/// </summary>
	void OnCrystalComplete(SAssetResult obj, EDownLoadResult result) {
		if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS) {
			// Both prefabs must be loaded before Unload(false), which releases the bundle but
			// keeps assets already loaded from it.
			TangSengPrefab_ = obj.AssetBundleObj.Load(obj.strName + "_1", typeof(GameObject));
			TangSengPrefab2_ = obj.AssetBundleObj.Load(obj.strName + "_2", typeof(GameObject));
			obj.AssetBundleObj.Unload(false);
			// Both instances start inactive under HeroStatusObj at the same spot and scale, so
			// only the chosen one is seen.
			TangSengObj_ = Instantiate(TangSengPrefab_) as GameObject;
			TangSengObj_.SetActive(false);
			TangSengObj_.transform.parent = HeroStatusObj.transform;
			TangSengObj_.transform.localPosition = new Vector3(-520, -725, 0);
			TangSengObj_.transform.localScale = Vector3.one * 500;
			TangSengObj_.AddComponent<CAction>();
			// The layer is applied to the children only, not to the root object itself.
			SetObjSkillLayer(TangSengObj_.transform, LayerMask.NameToLayer("layer_look"));
			
			TangSengObj2_ = Instantiate(TangSengPrefab2_) as GameObject;
			TangSengObj2_.SetActive(false);
			TangSengObj2_.transform.parent = HeroStatusObj.transform;
			TangSengObj2_.transform.localPosition = new Vector3(-520, -725, 0);
			TangSengObj2_.transform.localScale = Vector3.one * 500;
			TangSengObj2_.AddComponent<CAction>();
			SetObjSkillLayer(TangSengObj2_.transform, LayerMask.NameToLayer("layer_look"));
			
			// The choice here reads Strength from CGameData's crystal data, not from
			// TangSengData_.
			if (CGameData.Instance().GetCrystalData().Strength > 0) {
				CurTangSengObj = TangSengObj_;
			} else {
				CurTangSengObj = TangSengObj2_;
			}
			CurTangSengObj.SetActive(true);
			TangSengAction_ = CurTangSengObj.GetComponent<CAction>();
			ShowTangSengStatus();
			IsComplete_ = true;
		}
	}
	
	/// <summary>
	/// Acts only on the visible model. It loops an idle animation when Strength is above zero and a
	/// vertigo animation at zero.
	/// </summary>
	private void ShowTangSengStatus() {
		if (CurTangSengObj == null || !CurTangSengObj.activeSelf)
			return;
		if (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Strength > 0) {
			if (TangSengAction_ != null) {
				TangSengAction_.Animation_.wrapMode = WrapMode.Loop;
				TangSengAction_.OnIdle(1);
			}
		} else {
			if (TangSengAction_ != null) {
				TangSengAction_.Animation_.wrapMode = WrapMode.Loop;
				TangSengAction_.OnVertigo(1);
			}	
		} 
	}
	
	/// <summary>
	/// Depth-first recursion over every descendant; the transform passed in is not changed itself.
	/// </summary>
	private void SetObjSkillLayer(Transform parent, int layer) {
		for (int i = 0; i < parent.childCount; i++) {
			Transform child = parent.GetChild(i);
			child.gameObject.layer = layer;
			SetObjSkillLayer(child, layer);
		}
	}
	
	/// <summary>
	/// The full-recovery time is the time left on the current unit plus MaxEatTime for each further
	/// unit. With RecoverTime_ 120, MaxEatTime 600 and Strength 3, it gives 120 + 1200 = 1320 s,
	/// shown as "00:22:00".
	/// </summary>
	public void ShowStrengthTime() {
		CoverTime_ = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.RecoverTime_ + (int)CGlobleConfig.MaxEatTime * (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Strength - 1);
		// Exactly zero hides the countdown and shows the alternate description.
		if (CoverTime_ == 0.0f) {
			TimeLabel.gameObject.SetActive(false);
			TimeDesc2.SetActive(true);
		} else {
			TimeDesc2.SetActive(false);
			TimeLabel.gameObject.SetActive(true);
			// Hours are not wrapped, so 90000 s shows as "25:00:00".
			TimeLabel.text = ((int)CoverTime_ / 3600).ToString("00") + ":" + (((int)CoverTime_ / 60) % 60).ToString("00") + ":" + ((CoverTime_) % 60).ToString("00");
		}
	}

	/// <summary>
	/// Fill amounts are ratios against the template, so Exp 30 of 120 fills 0.25.
	/// </summary>
	public void ShowTangSengInfo() {
		LevelLabel.text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Level.ToString();
		ExpLabel.text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Exp.ToString() + "/" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().Exp.ToString();
		ExpLoadSp.fillAmount = (float)ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Exp / ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().Exp;
		SatiationLabel.text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Strength.ToString() + "/" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().MaxStrength.ToString();
		SatiationLoadSp.fillAmount = (float)ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Strength / ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().MaxStrength;
	}

	/// <summary>
	/// Each slot has three cases: in stock, listed with zero stock (greyed "_0" icon, red count,
	/// Add marker), or beyond the data list, which is left untouched.
	/// </summary>
	public void ShowGoodsListInfo() {
		for (int i = 0; i < GoodsList.Length; i++) {
			if (i < ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList.Count && ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[i].Number > 0) {
				GoodsList[i].transform.FindChild("Have/Icon").GetComponent<UISprite>().spriteName = "texture_goods_" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[i].ID;
				GoodsList[i].transform.FindChild("Have/Label").GetComponent<UILabel>().text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[i].Number.ToString();
				GoodsList[i].transform.FindChild("Have/Label").GetComponent<UILabel>().color = Color.white;
				GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().color = Color.green;
				GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().effectColor = new Color(4.0f/255, 80.0f / 255, 6.0f / 255);
				GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().text = "饱食+" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[i].GetTemplete().Data_;
				GoodsList[i].transform.FindChild("Have").gameObject.SetActive(true);
				GoodsList[i].transform.FindChild("Add").gameObject.SetActive(false);
			} else if (i < ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList.Count) {
				GoodsList[i].transform.FindChild("Have/Icon").GetComponent<UISprite>().spriteName = "texture_goods_" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[i].ID + "_0";
				GoodsList[i].transform.FindChild("Have/Label").GetComponent<UILabel>().text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[i].Number.ToString();
				GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().color = Color.gray;
				GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().effectColor = new Color(43.0f/255, 43.0f / 255, 43.0f / 255);
				GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().text = "饱食+" + ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[i].GetTemplete().Data_;
				GoodsList[i].transform.FindChild("Have/Label").GetComponent<UILabel>().color = Color.red;
				GoodsList[i].transform.FindChild("Have").gameObject.SetActive(true);
				GoodsList[i].transform.FindChild("Add").gameObject.SetActive(true);
			}
		}

		// Clamps a selection that no longer fits the list back to 0. With an empty list the info
		// panel is not redrawn.
		if (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList.Count > 0) {
			if (ChoseGoodsIndex_ >= ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList.Count) {
				ChoseGoodsIndex_ = 0;
			}
			ShowGoodsInfo(ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GoodsList[ChoseGoodsIndex_]);
		}
	}

	/// <summary>
	/// Null input changes nothing. The highlight is attached to GoodsList[ChoseGoodsIndex_], not to
	/// the goods passed in, so callers must set the index first.
	/// </summary>
	public void ShowGoodsInfo(CGoodsData goodsData) {
		if (goodsData != null) {
			GoodsName.text = goodsData.GetTemplete().StrName_;
			SatiationNumber.text = "+" + goodsData.GetTemplete().Data_;
			GoodsNumber.text = goodsData.Number.ToString();

			UISprite sprite = AddPowerButton.GetComponent<UISprite>();
			UISprite spriteFont = AddPowerButton.transform.FindChild("Name").GetComponent<UISprite>();
			if (sprite != null && spriteFont != null) {
				// Zero or negative stock disables feeding. The flag is updated only when both
				// button sprites are found.
				if (goodsData.Number <= 0) {
					isCanAddPower_ = false;
					sprite.color = Color.black;
					spriteFont.color = Color.black;
				} else {
					isCanAddPower_ = true;
					sprite.color = Color.white;
					spriteFont.color = Color.white;
				}
			}
			SelectGoods.SetActive(true);
			SelectGoods.transform.parent = GoodsList[ChoseGoodsIndex_].transform;
			SelectGoods.transform.localPosition = Vector3.zero;
			SelectGoods.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// SkillList, SkillUnlockList and GetSkillList are indexed together. Slot 0 uses sprite
	/// "texture_goods_301" and slot 1 uses "texture_goods_302".
	/// </summary>
	void ShowSkill() {
		for (int i = 0; i < SkillList.Length; i++) {
			if (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.SkillUnlockList[i]) {
				SkillList[i].transform.FindChild("skill").gameObject.SetActive(true);
				SkillList[i].transform.FindChild("skill/Sprite").GetComponent<UISprite>().spriteName = "texture_goods_30" + (i + 1);
				SkillList[i].transform.FindChild("lock").gameObject.SetActive(false);
				SkillList[i].transform.FindChild("lock/Label").GetComponent<UILabel>().text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetSkillList()[i].NeedLevel + "级解锁";
			} else {
				SkillList[i].transform.FindChild("skill").gameObject.SetActive(false);
				SkillList[i].transform.FindChild("skill/Sprite").GetComponent<UISprite>().spriteName = "texture_goods_30" + (i + 1);
				SkillList[i].transform.FindChild("lock").gameObject.SetActive(true);
				SkillList[i].transform.FindChild("lock/Label").GetComponent<UILabel>().text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetSkillList()[i].NeedLevel + "级解锁";
			}
		}
	}

	/// <summary>
	/// Saves, redraws, then records the current level as the last level so Start does not queue the
	/// upgrade window again.
	/// </summary>
	public void OnLevelHandleEvent() {
		ISingleton<CSystemTangSengDataManager>.Instance().SaveData();
		ShowPropertyLevel();
		ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.SetLastLevel();
		ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DEVELOP_UPGRADE_PANEL, 0);
	}

	public void ShowPropertyLevel() {
		LevelLabel.text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Level.ToString();
		ShowPropertyAdd();
		ShowSelectProperty(ChosePropertyIndex_);
	}

	/// <summary>
	/// The reset button is enabled only when the first six properties hold at least one point in
	/// total. This total does not depend on PropertyList.Length.
	/// </summary>
	private void ShowPropertyAdd() {
		for (int i = 0; i < PropertyList.Length; i++) {
			int propertyAdd = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetPropertyAdd(i);
			PropertyList[i].SetInfo(i, propertyAdd, 15);
		}

		int totalAddProperty = 0;
		for (int i = 0; i < 6; i++) {
			totalAddProperty += ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetPropertyAdd(i);
		}

		if (totalAddProperty == 0) {
			isCanResetProperty_ = false;
			ResetButton.GetComponent<UISprite>().color = Color.black;
			ResetButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.black;
		} else {
			isCanResetProperty_ = true;
			ResetButton.GetComponent<UISprite>().color = Color.white;
			ResetButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.white;
		}
	}

	/// <summary>
	/// Expects an index from 0 to 5; any other index leaves the previous element texts in place.
	/// </summary>
	void ShowSelectProperty(int index) {
		ChosePropertyIndex_ = index;
		SelectElement.SetActive(true);
		SelectElement.transform.parent = PropertyList[ChosePropertyIndex_].transform;
		SelectElement.transform.localPosition = new Vector3(0, 1.5f, 0);
		SelectElement.transform.localScale = Vector3.one;

		UILabel showTips = UnNextObj.GetComponent<UILabel>();
		if (index + 1 == 1) {
			CurrIcon.spriteName = "texture_develop_jin";
			TipsName.text = "金属性英雄";
			TipsLabel1.text = "对木属性妖怪能造成额外伤害";
			TipsLabel2.text = "对水属性妖怪的伤害减少";
			showTips.text = "金属性已强化至顶级！";
		} else if (index + 1 == 2) {
			CurrIcon.spriteName = "texture_develop_mu";
			TipsName.text = "木属性英雄";
			TipsLabel1.text = "对土属性妖怪能造成额外伤害";
			TipsLabel2.text = "对火属性妖怪的伤害减少";
			showTips.text = "木属性已强化至顶级！";
		} else if (index + 1 == 3) {
			CurrIcon.spriteName = "texture_develop_tu";
			TipsName.text = "土属性英雄";
			TipsLabel1.text = "对水属性妖怪能造成额外伤害";
			TipsLabel2.text = "对金属性妖怪的伤害减少";
			showTips.text = "土属性已强化至顶级！";
		} else if (index + 1 == 4) {
			CurrIcon.spriteName = "texture_develop_shui";
			TipsName.text = "水属性英雄";
			TipsLabel1.text = "对火属性妖怪能造成额外伤害";
			TipsLabel2.text = "对木属性妖怪的伤害减少";
			showTips.text = "水属性已强化至顶级！";
		} else if (index + 1 == 5) {
			CurrIcon.spriteName = "texture_develop_huo";
			TipsName.text = "火属性英雄";
			TipsLabel1.text = "对金属性妖怪能造成额外伤害";
			TipsLabel2.text = "对土属性妖怪的伤害减少";
			showTips.text = "火属性已强化至顶级！";
		} else if (index + 1 == 6) {
			CurrIcon.spriteName = "texture_develop_xian";
			TipsName.text = "仙属性英雄";
			TipsLabel1.text = "对任何属性妖怪都不会造成额外伤害";
			TipsLabel2.text = "对任何属性妖怪也都不会减少伤害";
			showTips.text = "仙属性已强化至顶级！";
		}

		int currPropertyAdd = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetPropertyAdd(index);
		int maxAddProperty = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().MaxProperty;
		CurrNumber.text = currPropertyAdd + "/" + maxAddProperty;
		// The next-value preview uses a fixed 15, while the add button is gated by the template's
		// MaxProperty. At 4 points the labels read "+4%" and "+5%".
		if (currPropertyAdd < 15) {
			NextObj.SetActive(true);
			UnNextObj.SetActive(false);
			CurrValue.text = "+" + currPropertyAdd + "%";
			NextValue.text = "+" + (currPropertyAdd + 1) + "%";
		} else {
			NextObj.SetActive(false);
			UnNextObj.SetActive(true);
			CurrValue.text = "+" + currPropertyAdd + "%";
		}

		// The level required at the current point count decides whether the strengthen controls or
		// the required-level message appear.
		int needStrength = ISingleton<CTangSengTempleteConfig>.Instance().GetTangSengLevelByProperty(currPropertyAdd);
		if (needStrength <= ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Level) {
			StrongObj.SetActive(true);
			UnStrongObj.SetActive(false);
			PropertyNumber.text = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.PropertyCount.ToString();
			if (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.PropertyCount > 0 && currPropertyAdd < maxAddProperty) {
				isCanAddProperty_ = true;
				StrengAdd.GetComponent<UISprite>().color = Color.white;
				StrengAdd.transform.FindChild("Name").GetComponent<UISprite>().color = Color.white;
			} else {
				isCanAddProperty_ = false;
				StrengAdd.GetComponent<UISprite>().color = Color.black;
				StrengAdd.transform.FindChild("Name").GetComponent<UISprite>().color = Color.black;
			}
		} else {
			StrongObj.SetActive(false);
			UnStrongObj.SetActive(true);
			StrongLevel.text = needStrength.ToString();
		}
		// Towers are fetched by attribute, index + 1. Owned towers are tinted white, others black,
		// and surplus slots hide their icon.
		List<CTowerData> tempList =	ISingleton<CSystemTangSengDataManager>.Instance().GetTowerList((EAttackAttribute)(index + 1));
		for (int i = 0; i < TowerList.Length; i++) {
			if (i < tempList.Count) {
				TowerList[i].transform.FindChild("lock").gameObject.SetActive(false);
				TowerList[i].transform.FindChild("Icon/Icon").gameObject.SetActive(true);

				UISprite sprite = TowerList[i].transform.FindChild("Icon/Icon").GetComponent<UISprite>();
				if (sprite != null) {
					sprite.spriteName = "texture_goods_" + tempList[i].templeteID + "_0";
					if (tempList[i].IsHave_) {
						sprite.color = Color.white;
					} else {
						sprite.color = Color.black;
					}
				}
			} else {
				TowerList[i].transform.FindChild("lock").gameObject.SetActive(false);
				TowerList[i].transform.FindChild("Icon/Icon").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The hint is shown while unspent property points exist.
	/// </summary>
	void CanOpreateSystem() {
		if (CGameData.Instance().GetCrystalData().PropertyCount != 0) {
			StrengthTips.SetActive(true);
		} else {
			StrengthTips.SetActive(false);
		}
	}

}
