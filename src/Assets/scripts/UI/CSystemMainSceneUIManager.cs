/*
 * Runs the main world-map window: a horizontally paged strip of scene items, a bar showing
 * diamonds, life and the life-recovery countdown, and feature buttons whose visibility follows
 * newbie-guide progress, the player's shop log and levels won. OnEnable builds one scene item per
 * map from CSystemMainSceneDataManger, wires every UI and Messenger handler, and OnDisable removes
 * each of those subscriptions and destroys the items. Paging works by recording the last drag
 * delta, choosing a direction on release, moving SceneIndex_ and letting a SpringPanel slide the
 * strip. Button clicks go through OnButtonClickCallBack, gated by the shared IsOpenChildPanel_
 * flag. Daily check-in, daily tasks and mail are opened in steps: a tag in ReadyToPanel_ is set,
 * the game log is uploaded, OnLogUploadCompleteHandleEvent requests that tag's data, and the
 * matching data-complete handler opens the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Calratec;

/// <summary>
/// Each scene item receives this window through SetInfo. OnChoseSceneItem is the public method that
/// pages to an item or enters it.
/// </summary>
public class CSystemMainSceneUIManager : CBaseWindow ,IChoseSceneItemInterface
{
    #region 组件
    /// <summary>
    /// 常用按钮位置
    /// </summary>
    public UIGrid TopLeftGrid;

    /// <summary>
    /// 功能开放按钮位置
    /// </summary>
    public UIGrid BottonmRightGrid;

    /// <summary>
    /// 返回列表按钮
    /// </summary>
    public GameObject ReturnButton_;

    /// <summary>
    /// 成就按钮
    /// </summary>
    public GameObject AchievementButton_;

    /// <summary>
    /// 商店按钮
    /// </summary>
    public GameObject ShopButton_;

    /// <summary>
    /// 邮箱按钮
    /// </summary>
    public GameObject MailButton_;

    /// <summary>
    /// 每日签到按钮
    /// </summary>
    public GameObject GiftButton_;

    /// <summary>
    /// 充值按钮
    /// </summary>
    public GameObject RechargeButton_;

    /// <summary>
    /// 豪华礼包按钮
    /// </summary>
    public GameObject PremiumGiftButton_;

    /// <summary>
    /// 新手有礼按钮
    /// </summary>
    public GameObject NovicesRewardButton_;

    /// <summary>
    /// 每日任务按钮
    /// </summary>
    public GameObject TaskButton_;

    /// <summary>
    /// 英雄图鉴按钮
    /// </summary>
    public GameObject HeroPreviewButton_;

    /// <summary>
    /// 敌人图鉴按钮
    /// </summary>
    public GameObject EnemyPreviewButton_;

    /// <summary>
    /// 唐僧世界按钮
    /// </summary>
    public GameObject DevelopButton_;

    /// <summary>
    /// 新手有礼领取按钮
    /// </summary>
    public GameObject NovicesRewardReceive_;

    /// <summary>
    /// 新手有礼倒计时
    /// </summary>
    public UILabel NovicesRewardTime_;

    /// <summary>
    /// 查看体力恢复按钮
    /// </summary>
    public GameObject LifePressButton_;

    /// <summary>
    /// 体力恢复时间
    /// </summary>
    public GameObject RecoverTime_;

    /// <summary>
    /// 钻石添加按钮
    /// </summary>
    public GameObject AddDemondButton_;

    /// <summary>
    /// 体力添加按钮
    /// </summary>
    public GameObject AddLifeButton_;

    /// <summary>
    /// 钻石数量
    /// </summary>
    public UILabel DiamondLabel_;

    /// <summary>
    /// 当前体力值
    /// </summary>
    public UILabel LifeLabel_;

    /// <summary>
    /// 当前体力增加
    /// </summary>
    public UILabel AddLifeLabel_;

    /// <summary>
    /// 当前体力恢复剩余时间
    /// </summary>
    public UILabel LifeRecoverTimeLabel_;

    /// <summary>
    /// 背景条
    /// </summary>
    public GameObject SrollObj_;

    /// <summary>
    /// 场景节点
    /// </summary>
    public GameObject[] SceneItem_;

    /// <summary>
    /// Panel that clips the scene strip to the 1024x614 design ratio (see OnEnable) and is moved by
    /// Springpanel_.
    /// </summary>
    public UIPanel ScrollView_;

    /// <summary>
    /// Grid holding the scene items; its cellWidth is used as the width of one page.
    /// </summary>
    public UIGrid Grid_;

    //滚动组件
    private SpringPanel Springpanel_;
    #endregion

    #region 数据结构

    /// <summary>
    /// 场景列表
    /// </summary>
    private List<CSceneItemManager> SceneList_ = new List<CSceneItemManager>();

    /// <summary>
    /// 每页的宽度
    /// </summary>
    private float GuidWidth_;

    /// <summary>
    /// 倒计时
    /// </summary>
    private float deltatime_;

    /// <summary>
    /// 当前场景下标
    /// </summary>
    private int SceneIndex_;

    /// <summary>
    /// 场景最大数
    /// </summary>
    private int MaxSceneNum_;

    /// <summary>
    /// 刷新体力倒计时器
    /// </summary>
    private float fCurTime_;

    //按下位置
    private Vector2 CurDragPos_ = Vector2.zero;

    /// <summary>
    /// Badge objects named "Tips" under each feature button, looked up in OnEnable and shown with a
    /// count by CanOpreationSystem; they are null until OnEnable has run.
    /// </summary>
    private GameObject AchievementTips_;
    private GameObject DayCheckTips_;
    private GameObject DayTaskTips_;
    private GameObject TangSengTips_;
    private GameObject HeroPreviewTips_;
    private GameObject MailTips_;
    private GameObject ShopTips_;
    private GameObject RechargeTips_;

    #endregion

    #region 系统回调
    // Use this for initialization
    void Start()
    {
        // While the newbie guide is unfinished, the feature buttons are registered under the keys
        // the guide uses to find them, and the guide for the main-scene trigger is started.
        if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            //指引添加功能按钮
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_TangSengButton", DevelopButton_);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_TaskButton", TaskButton_);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_IllustratedButton", HeroPreviewButton_);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_AchievementButton", AchievementButton_);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_3_RechargeButton", RechargeButton_);

            ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.MainScene_TSLevel);
        }

        // IsShowRecharge keeps the automatic recharge prompt from showing more than once. It is
        // only considered after the guide is over and while the flag is still false.
        if (CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide &&
            !ISingleton<CSystemMainSceneDataManger>.Instance().IsShowRecharge)
        {
            // A player who has never recharged gets the recharge panel opened automatically, and
            // the flag is set so this happens only once.
            if(!CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
            {
                //打开商店然后进入充值界面
                ISingleton<CSystemMainSceneDataManger>.Instance().IsShowRecharge = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_RECHARGE_PANEL);
            }
			else
            {
				// Without opening anything, a player who has recharged but not bought the premium
				// gift also sets the flag; one who has bought it has the premium button hidden.
				if(!CGameData.Instance().GetPlayerGameShopLog().IsPremiumGift)
                {
                    ISingleton<CSystemMainSceneDataManger>.Instance().IsShowRecharge = true;
                }
                else
                {
                    PremiumGiftButton_.SetActive(false);
                }
            }
        }

		// Unity calls OnEnable before Start on first activation, so this pass replaces the
		// recharge/premium visibility that OnShowRecharge set in OnEnable. Premium bought hides
		// both buttons; recharged but no premium shows only premium; otherwise only recharge is
		// shown.
		if(CGameData.Instance().GetPlayerGameShopLog().IsPremiumGift)
        {
			PremiumGiftButton_.SetActive(false);
			RechargeButton_.SetActive(false);
        }
        else
        {
			if(CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
            {
				RechargeButton_.SetActive(false);
                PremiumGiftButton_.SetActive(true);
            }
            else
            {
				RechargeButton_.SetActive(true);
                PremiumGiftButton_.SetActive(false);
            }
        }

        // Hidden buttons leave gaps in the grid until it is repositioned.
        TopLeftGrid.Reposition();
    }

    /// <summary>
    /// Data is refreshed on every focus change, whatever the flag. The novices-reward data is
    /// re-initialised only when the flag is true.
    /// </summary>
    private void OnApplicationFocus(bool pause)
    {
        if(pause)
        {
            ISingleton<CSystemNovicesRewardDataManager>.Instance().InitData();
        }
        ISingleton<CSystemMainSceneDataManger>.Instance().InitData();
    }

    /// <summary>
    /// Runs on every activation. It rebuilds the scene strip, subscribes all handlers, refreshes
    /// the resource labels and, when online, starts the "GameLog" upload chain.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("OnEnable");
        // Reaching this window is treated as a successful login for the rest of the game.
        CGlobleConfig.IsLoginSuccess = true;

        // Sets up the novices-reward label now; Update refreshes it about once a second after
        // this.
        ShowNovicesRewardTime();

        // Starts the one-second throttle that Update uses to tick the life timer.
        fCurTime_ = Time.time;
        GuidWidth_ = Grid_.cellWidth;
        UIPanel mainPanel = this.gameObject.GetComponent<UIPanel>();
        // Keeps the scene strip drawing one depth above the window's own panel.
        ScrollView_.depth = mainPanel.depth + 1;
		// Design ratio 1024/614 = 1.6677, rounded to 1.67. The screen ratio is rounded the same
		// way so that near-equal ratios fall into the exact-match branch.
		float screenWH = (float)Math.Round(1024.0 / 614.0, 2);
        float screenPanel = (float)Math.Round(Screen.width * 1.0f / Screen.height, 2);
        // A wider screen keeps a width of 1024 and shrinks the height: for 1920x1080 the ratio is
        // 1.78, giving 1024 x 575.28. A narrower screen keeps a height of 614: for 1024x768 the
        // ratio is 1.33, giving 816.62 x 614.
        if (screenPanel > screenWH)
        {
            ScrollView_.baseClipRegion = new Vector4(0, 0, 1024, 1024 / screenPanel);
        }
        else if (screenPanel < screenWH)
        {
            ScrollView_.baseClipRegion = new Vector4(0, 0, 614 * screenPanel, 614);
        }
        else
        {
            ScrollView_.baseClipRegion = new Vector4(0, 0, 1024, 614);
        }
        // The SpringPanel on the scroll view is reused if present, otherwise added, so that
        // ScrollPanel always has one to set a target on.
        Springpanel_ = ScrollView_.gameObject.GetComponent<SpringPanel>();
        if (Springpanel_ == null)
        {
            Springpanel_ = ScrollView_.gameObject.AddComponent<SpringPanel>();
        }
        //体力恢复时间
        RecoverTime_.SetActive(false);

        // The map list and progress list must be loaded before the loop reads their counts and
        // entries.
        ISingleton<CSystemMainSceneDataManger>.Instance().InitData();

        // The number of maps sets MaxSceneNum_. SceneItem_ and processlist_ must each have at
        // least that many entries, or the indexing below throws.
        MaxSceneNum_ = ISingleton<CSystemMainSceneDataManger>.Instance().MapList_.Count;
        for (int mapIndex = 0; mapIndex < MaxSceneNum_; mapIndex++)
        {
            GameObject sceneObj = SceneItem_[mapIndex];
            // Each item is renamed to its index string, which is what OnPressHandleEvent logs as
            // the object name.
            sceneObj.name = mapIndex.ToString();
            sceneObj.SetActive(true);
            Vector3 scale = sceneObj.transform.localScale;
            sceneObj.transform.localScale = scale;

            // Turning off UIDragScrollView stops a drag from moving the panel freely. Paging
            // happens only through the drag and press handlers added below.
            sceneObj.GetComponent<UIDragScrollView>().enabled = false;
            CSceneItemManager sceneitem_ = sceneObj.GetComponent<CSceneItemManager>();
            Calratec.CSceneMedal medal = ISingleton<CSystemMainSceneDataManger>.Instance().processlist_[mapIndex];
            // Map config IDs start at 1, so the item at index 0 shows map 1.
            Calratec.CMapData data = ISingleton<CMapConfig>.Instance().GetMapByItemID(mapIndex+1);
            sceneitem_.SetInfo(this, data.ID, data.strName, medal.unlock, medal);
            SceneList_.Add(sceneitem_);
            UIEventListener.Get(sceneObj).onDrag += OnDragHandleEvent;
            UIEventListener.Get(sceneObj).onPress += OnPressHandleEvent;

            // During the guide, only the first scene item is registered as a guide target.
            if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && mapIndex == 0)
            {
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_0", sceneObj);
            }
        }
        // The grid is laid out before ScrollPanel, which scales the items and sets the spring
        // target. SceneIndex_ is not reset here, so the strip returns to the last page shown.
        Grid_.Reposition();
        ScrollPanel();
        // The background bar gets the same handlers as the items, so swiping on empty space also
        // pages.
        UIEventListener.Get(SrollObj_).onDrag += OnDragHandleEvent;
        UIEventListener.Get(SrollObj_).onPress += OnPressHandleEvent;

        UIEventListener.Get(ReturnButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(AddLifeButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(AddDemondButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(AchievementButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(DevelopButton_).onClick += OnButtonClickCallBack ;
        UIEventListener.Get(TaskButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(HeroPreviewButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(EnemyPreviewButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(GiftButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(ShopButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(MailButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(RechargeButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(PremiumGiftButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(NovicesRewardButton_).onClick += OnButtonClickCallBack;
        // The life button uses press rather than click: holding it shows the recovery time and
        // releasing it hides it.
        UIEventListener.Get(LifePressButton_).onPress += OnLifePressHandleEvent;

        Messenger.AddListener(OnShowRecharge, EUIEventType.EN_UI_RECHARGE_SHOW);
        Messenger.AddListener(OnRechargeChange, EUIEventType.EN_UI_GOODSINFO_OVER);

        // The guide sends its taps through the same click handler, so a guided step acts exactly
        // like pressing that button.
        Messenger.AddListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.AddListener(OnDiamondChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
        Messenger.AddListener(OnLifeChangeHandleEvent, ESystemEventType.EN_LIFE_NUM_CHANGE);
        Messenger.AddListener(OnLogUploadCompleteHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
        Messenger.AddListener(OnGetDayCheckDataHandleEvent, ESystemEventType.EN_GET_DAYCHECK_INFO_COMPLETE);
        Messenger.AddListener(OnGetDayTaskDataHandleEvent, ESystemEventType.EM_DAYTASK_GET_LIST_COMPLETE);
        Messenger.AddListener(OnGetMailDataHandleEvent, ESystemEventType.EN_GET_MAILS_COMPLETE);

        ShowLife();
        ShowDiamond();


        // Button unlocks by levels won are applied only while the guide runs. After the guide, the
        // buttons keep whatever active state they already have.
        if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            SystemOpenCheck();
        }

        OnShowRecharge();

        // The novices-reward button disappears once that reward has been taken.
        if(CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward)
        {
            NovicesRewardButton_.SetActive(false);
        }
        else
        {
            NovicesRewardButton_.SetActive(true);
        }

        TopLeftGrid.Reposition();
        BottonmRightGrid.Reposition();

        // Each of these buttons must have a child named "Tips"; CanOpreationSystem also expects a
        // "Label" under each.
        AchievementTips_ = AchievementButton_.transform.FindChild("Tips").gameObject;
        DayCheckTips_ = GiftButton_.transform.FindChild("Tips").gameObject;
        DayTaskTips_ = TaskButton_.transform.FindChild("Tips").gameObject;
        TangSengTips_ = DevelopButton_.transform.FindChild("Tips").gameObject;
        HeroPreviewTips_ = HeroPreviewButton_.transform.FindChild("Tips").gameObject;
        MailTips_ = MailButton_.transform.FindChild("Tips").gameObject;
        ShopTips_ = ShopButton_.transform.FindChild("Tips").gameObject;
        RechargeTips_ = RechargeButton_.transform.FindChild("Tips").gameObject;
        // When online, the game log is uploaded first. The "GameLog" tag makes
        // OnLogUploadCompleteHandleEvent then fetch shop limits and mail.
        if (CNetWorkManager.GetInstance().IsHaveNetWork())
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = "GameLog";
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        }
    }

    /// <summary>
    /// 常用按钮
    /// </summary>
    void OnShowRecharge()
    {
        // The recharge and premium buttons appear only after the guide is over or guide step 18 is
        // complete. Once claimed, recharge is replaced by premium unless the premium gift is
        // already bought.
        if (CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide || 
            CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(18))
        {
            if (CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge)
            {
                RechargeButton_.SetActive(false);
                if (CGameData.Instance().GetPlayerGameShopLog().IsPremiumGift)
                {
                    PremiumGiftButton_.SetActive(false);
                }
                else
                {
                    PremiumGiftButton_.SetActive(true);
                }
            }
            else
            {
                RechargeButton_.SetActive(true);
                PremiumGiftButton_.SetActive(false);
            }
        }
        else
        {
            Debug.Log("----------CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide || CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(18)");
            RechargeButton_.SetActive(false);
            PremiumGiftButton_.SetActive(false);
        }
        TopLeftGrid.Reposition();
    }

    /// <summary>
    /// Levels won unlock buttons in order: at 0 the develop button, at 4 tasks, at 5 achievements,
    /// at 6 both preview buttons. With WinLevel 4, develop and task show and the rest are hidden.
    /// </summary>
    void SystemOpenCheck()
    {
        if (CGameData.Instance().GetSceneProgress().WinLevel >= 0)
        {
            DevelopButton_.SetActive(true);
        }
        else
        {
            DevelopButton_.SetActive(false);
        }
        if (CGameData.Instance().GetSceneProgress().WinLevel >= 4)
        {
            TaskButton_.SetActive(true);
        }
        else
        {
            TaskButton_.SetActive(false);
        }
        if (CGameData.Instance().GetSceneProgress().WinLevel >= 5)
        {
            AchievementButton_.SetActive(true);
        }
        else
        {
            AchievementButton_.SetActive(false);
        }
        if (CGameData.Instance().GetSceneProgress().WinLevel >= 6)
        {
            HeroPreviewButton_.SetActive(true);
            EnemyPreviewButton_.SetActive(true);
        }
        else
        {
            HeroPreviewButton_.SetActive(false);
            EnemyPreviewButton_.SetActive(false);
        }
    }

    /// <summary>
    /// 销毁回调
    /// </summary>
    void OnDisable()
    {
        // Each subscription added in OnEnable is removed here, and the scene objects are
        // destroyed; SceneList_ is cleared so the next OnEnable starts from an empty list.
        for (int i = 0; i < SceneList_.Count; i++)
        {
            UIEventListener.Get(SceneList_[i].gameObject).onDrag -= OnDragHandleEvent;
            UIEventListener.Get(SceneList_[i].gameObject).onPress -= OnPressHandleEvent;
            Destroy(SceneList_[i].gameObject);
        }
        SceneList_.Clear();

        UIEventListener.Get(SrollObj_).onDrag -= OnDragHandleEvent;
        UIEventListener.Get(SrollObj_).onPress -= OnPressHandleEvent;

        UIEventListener.Get(ReturnButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(AddLifeButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(AddDemondButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(AchievementButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(DevelopButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(TaskButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(HeroPreviewButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(EnemyPreviewButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(GiftButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(ShopButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(MailButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(RechargeButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(PremiumGiftButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(NovicesRewardButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(LifePressButton_).onPress -= OnLifePressHandleEvent;

        Messenger.RemoveListener(OnDiamondChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
        Messenger.RemoveListener(OnLifeChangeHandleEvent, ESystemEventType.EN_LIFE_NUM_CHANGE);
        Messenger.RemoveListener(OnLogUploadCompleteHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
        Messenger.RemoveListener(OnGetDayCheckDataHandleEvent, ESystemEventType.EN_GET_DAYCHECK_INFO_COMPLETE);
        Messenger.RemoveListener(OnGetDayTaskDataHandleEvent, ESystemEventType.EM_DAYTASK_GET_LIST_COMPLETE);
        Messenger.RemoveListener(OnGetMailDataHandleEvent,ESystemEventType.EN_GET_MAILS_COMPLETE);

        Messenger.RemoveListener(OnShowRecharge, EUIEventType.EN_UI_RECHARGE_SHOW);
        Messenger.RemoveListener(OnRechargeChange, EUIEventType.EN_UI_GOODSINFO_OVER);

        Messenger.RemoveListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        // The main-scene data is saved each time the window is disabled.
        ISingleton<CSystemMainSceneDataManger>.Instance().SaveFile();
    }

    /// <summary>
    /// Runs when a goods-info flow ends. Once the recharge reward is received, the one-time prompt
    /// flag is cleared, the recharge button is hidden, the shop log is saved, and the premium
    /// button is shown unless the gift is already bought.
    /// </summary>
    void OnRechargeChange()
    {
        if(CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge)
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().IsShowRecharge = false;
            RechargeButton_.SetActive(false);
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
            if (CGameData.Instance().GetPlayerGameShopLog().IsPremiumGift)
            {
                PremiumGiftButton_.SetActive(false);
            }
            else
            {
                PremiumGiftButton_.SetActive(true);
            }
            TopLeftGrid.Reposition();
        }
        else
        {
            // The else path changes visibility without repositioning TopLeftGrid.
            RechargeButton_.SetActive(true);
            PremiumGiftButton_.SetActive(false);
        }
    }

    #endregion

    #region 事件回调

    /// <summary>
    /// Only the delta of the most recent drag event is kept; OnPressHandleEvent reads it when the
    /// finger is lifted.
    /// </summary>
    private void OnDragHandleEvent(GameObject obj, Vector2 pos)
    {
        CurDragPos_ = pos;

    }

    /// <summary>
    /// Registered only on LifePressButton_. Pressing shows the recovery time and releasing hides
    /// it, but Update shows it again on its next pass while life is below maximum.
    /// </summary>
    void OnLifePressHandleEvent(GameObject obj, bool press)
    {
        if(obj == LifePressButton_)
        {
            if(press)
            {
                RecoverTime_.SetActive(true);
            }
            else
            {
                RecoverTime_.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Paging is decided on release. A zero delta means no drag happened since the last release, so
    /// a plain tap does not page. A delta of (-12, 3) calls ScrollRight; a positive x calls
    /// ScrollLeft.
    /// </summary>
    private void OnPressHandleEvent(GameObject obj ,bool press)
    {
        Logger.i(obj.name+"===="+press);
        if(press == false)
        {
            if(CurDragPos_ == Vector2.zero)
            {
                return;
            }
            Logger.i(CurDragPos_);
            if(CurDragPos_.x < 0)
            {
                ScrollRight();
            }
            else if(CurDragPos_.x > 0)
            {
                ScrollLeft();
            }
            // Resetting the delta keeps the next tap from reusing this drag's direction.
            CurDragPos_ = Vector2.zero;
        }
        
    }    

    /// <summary>
    /// 金币不足购买钻石回调
    /// </summary>
    /// <param name="index"></param>
    void OnDialogGoldClickHandleEvent(int index)
    {
        // Button index 1 is the confirm choice of the two-button dialog; it opens the shop with
        // argument 2.
        if (index == 1)
        {
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
        }
    }

    /// <summary>
    /// 购买体力
    /// </summary>
    /// <param name="index"></param>
    void OnBuyLifeClickHandleEvent(int index)
    {
        // Buying one life costs 20 diamonds. With fewer diamonds a dialog offers the shop instead,
        // and its confirm goes to OnDialogGoldClickHandleEvent.
        if (index == 1)
        {
            int count = 20;
            if (CGameData.Instance().GetAllDiamond() < count)
            {
                CSimpleDialog dialog__ = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                dialog__.ShowDialog("钻石不足,是否购买？", "提示");
                dialog__.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog__.delegate_ = OnDialogGoldClickHandleEvent;
                dialog__.DestoryOnClick(true);
            }
            else
            {
                // On purchase the diamonds are deducted, one life is added, resource and spend
                // logs are written, and the player data and log data are saved before the log is
                // sent.
                int remainDimond = CGameData.Instance().CoustDiamond(count);
                CGameData.Instance().AddLife(1);
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(1, string.Empty, "[]", 0, 1, "[]", string.Empty);
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog(NtCoustDiamondType.BuyStamina.ToString(), (count - remainDimond), remainDimond);
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
        }
    }
    


    /// <summary>
    /// 按钮回调
    /// </summary>
    /// <param name="obj"></param>
    private void OnButtonClickCallBack(GameObject obj)
    {
        // The click sound plays even when the click is then ignored.
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        // While a child panel is marked open, every button here is ignored. Each branch that opens
        // a child window sets this flag first.
        if(ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_)
        {
            return;
        }

        // Diamond and shop entries go straight to the shop without setting the child-panel flag.
        if (AddDemondButton_ == obj)
        {
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
            return;
        }
        if (AddLifeButton_ == obj)
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ENERGY_PANEL);
            return;
        }
        if (AchievementButton_ == obj)
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_ACHIEVEMENT_PANEL);
            return;
        }
        if (DevelopButton_ == obj)
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DEVELOP_PANEL);
            return;
        }
        //每日任务
        if (TaskButton_ == obj)
        {
            // Tasks, check-in and mail do not open at once. They tag ReadyToPanel_ and upload the
            // game log; the panel opens only after the matching data arrives. Without a network
            // they show an error dialog instead.
            if(CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = "DayTask";
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            else
            {
                CSimpleDialog dialog__ = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog__.ShowDialog("当前没有网络登录,不能进入每日任务!", "提示");
                dialog__.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                dialog__.DestoryOnClick(true);
            }
            return;
        }
        if (HeroPreviewButton_ == obj)
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_HEROPREVIEW_PANEL);
            return;
        }
        if (EnemyPreviewButton_ == obj)
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_ENEMYPREVIEW_PANEL);
            return;
        }
        if (GiftButton_ == obj)
        {
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = "DayCheck";
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            else
            {
                CSimpleDialog dialog__ = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog__.ShowDialog("当前没有网络,不能进行签到!", "提示");
                dialog__.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                dialog__.DestoryOnClick(true);
            }
            return;
        }
        if (ShopButton_ == obj)
        {
            // Orders not yet delivered, from either the order manager or the SDK's checked orders,
            // send the player to the shop with argument 2 instead of 0.
            if(ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Count > 0 || NtUniSdk.Unity3d.SdkU3d.getCheckedOrders().Length > 0)
            {
                ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);//有补单商品
            }
            else
            {
                ISingleton<CSystemShopDataManager>.Instance().EnterShop(0);
            }
            return;
        }
        if (ReturnButton_ == obj)
        {
            // Leaving for the login screen first broadcasts the novices-reward end-time event,
            // then loads the login window.
            Messenger.Broadcast(EUIEventType.EN_UI_NOVICESREWARD_ENDTIME);
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_LOGIN_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true, false);
            return;
        }
        if (MailButton_ == obj)
        {
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = "Mail";
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            else
            {
                CSimpleDialog dialog__ = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog__.ShowDialog("当前没有网络登录,不能进入邮件!", "提示");
                dialog__.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                dialog__.DestoryOnClick(true);
            }
            return;
        }
        if (RechargeButton_ == obj)
        {
            // The recharge, premium and novices-reward buttons open their panels only while that
            // reward is still unclaimed; otherwise the click does nothing.
            if (!CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge)
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_RECHARGE_PANEL);
            }
            return;
        }
        if (PremiumGiftButton_ == obj)
        {
            if (!CGameData.Instance().GetPlayerGameShopLog().IsPremiumGift)
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_PREMIUMGIFT_PANEL);
            }
            return;
        }
        //新手有礼
        if(NovicesRewardButton_ == obj)
        {
            if(!CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward)
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_NOVICESREWARD_PANEL);
            }
            return;
        }
    }

    #endregion

    #region 控制按钮

    /// <summary>
    /// 向左边滑动
    /// </summary>
    void ScrollLeft()
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("smooth");
        // The sound plays on every swipe, even at the first page where the index cannot move.
        if (SceneIndex_ > 0)
        {
            SceneIndex_--;
            ScrollPanel();
        }
    }

    /// <summary>
    /// 向右边滑动
    /// </summary>
    void ScrollRight()
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("smooth");
        // SceneIndex_ stays within 0 to MaxSceneNum_ - 1, so swiping past the last page does
        // nothing.
        if (SceneIndex_ < MaxSceneNum_ - 1)
        {
            SceneIndex_++;
            ScrollPanel();
        }
    }

    //滚动滑块
    void ScrollPanel()
    {
        // The target x is minus the page index times the page width: page 2 with a cellWidth of
        // 400 gives -800.
        Springpanel_.target = new Vector3(-SceneIndex_ * GuidWidth_, 0, 0);
        Springpanel_.enabled = true;

        // Every item is shrunk to 0.7 and its animation stopped, then only the current item is set
        // back to full size and animated.
        for (int i = 0; i < MaxSceneNum_; i++)
        {
            SceneList_[i].gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            SceneList_[i].StopAnimation();
        }
        SceneList_[SceneIndex_].gameObject.transform.localScale = new Vector3(1, 1, 1);
        SceneList_[SceneIndex_].StartAnimation();
    }

    #endregion

    #region 小组件回调

    /// <summary>
    /// 确定下载资源回调
    /// </summary>
    /// <param name="index"></param>
    void OnChoseDownloadHandleEvent(int index)
    {
        // Index 1 confirms the download and opens the later-download window.
        if (index == 1)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
        }
    }

    /// <summary>
    /// 确定下载资源回调
    /// </summary>
    /// <param name="index"></param>
    void OnDialogDownloadResourceHandleEvent(int index)
    {
        if (index == 1)
        {
            // When NetWorkType is 1 the download window opens directly. When it is 0, the player
            // first confirms the mobile-data warning; any other value shows the network-required
            // dialog. Both dialogs lead to OnChoseDownloadHandleEvent.
            if (CGlobleConfig.NetWorkType == 1)
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
            }
            else if (CGlobleConfig.NetWorkType == 0)
            {
                CSimpleDialog dialog__ = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog__.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog__.ShowDialog("当前未连接WiFi，继续下载会使用手机流量，是否继续？", "提示");
                dialog__.delegate_ = OnChoseDownloadHandleEvent;
            }
            else
            {
                CSimpleDialog dialog__ = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog__.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog__.ShowDialog("需要连接网络才可以更新!","提示");
                dialog__.delegate_ = OnChoseDownloadHandleEvent;
            }
        }
    }

    #endregion

    #region 场景移动

    /// <summary>
    /// 选择场景地图
    /// </summary>
    /// <param name="index"></param>
    public void OnChoseSceneItem(int index)
    {
        // Tapping a scene that is not current only pages to it. Tapping the current scene enters
        // it after the resource-package checks below.
        if (SceneIndex_ != index)
        {
            SceneIndex_ = index;
            ScrollPanel();
        }
        else
        {
            ISingleton<CAudioManager>.Instance().PlayAttackVioce("select");
            // Scenes from index 2 on need the later package, and scene 1 needs the tower package.
            // Each missing package shows a download offer and stops entry; scene 0 needs neither.
            if (index >= 2 && CGameData.Instance().IsDownLoadLater == false)
            {
                CGlobleConfig.isDownloadOnePackage = false;
                CSimpleDialog dialog__ = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog__.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog__.ShowDialog("需要下载[FF0000]场景资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                dialog__.delegate_ = OnDialogDownloadResourceHandleEvent;
                return;
            }
            if (index == 1 && CGameData.Instance().IsDownLoadTower == false)
            {
                CGlobleConfig.isDownloadOnePackage = true;
                CSimpleDialog dialog__ = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog__.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog__.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                dialog__.delegate_ = OnDialogDownloadResourceHandleEvent;
                return;
            }
            // The chosen scene id is stored before the scene window is loaded, so that the scene
            // window can read it.
            ISingleton<CSystemChoseSceneDataManager>.Instance().SetChoseSceneId(index);
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true, false);
        }
    }

    #endregion
    #region 消息回调
    /// <summary>
    /// 钻石添加回调
    /// </summary>
    public void OnDiamondChangeHandleEvent()
    {
        // GetDiamond refreshes the manager's cached Diamond_, which ShowDiamond then shows.
        ISingleton<CSystemMainSceneDataManger>.Instance().GetDiamond();
        ShowDiamond();
    }

    /// <summary>
    /// 体力添加回调
    /// </summary>
    void OnLifeChangeHandleEvent()
    {
        // The gain is worked out from the game data against the manager's cached value before
        // GetLife refreshes the cache; the order matters. With 5 in game data and 3 cached, the
        // label shows "+2".
        int add = CGameData.Instance().LifeNum - ISingleton<CSystemMainSceneDataManger>.Instance().LifeNum_;
        if (add != 0)
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().GetLife();
            AddLifeLabel_.text = "+" + add;
            AddLifeLabel_.gameObject.SetActive(true);
            // The life label grows from 1 to 1.5 over 0.5 s. When it finishes it calls ScaleBig,
            // which shrinks the label back and then calls ScaleSmall to redraw the text.
            TweenScale scale = LifeLabel_.gameObject.AddComponent<TweenScale>();
            scale.from = new Vector3(1, 1, 1);
            scale.to = new Vector3(1.5f, 1.5f, 1.5f);
            scale.duration = 0.5f;
            scale.eventReceiver = this.gameObject;
            scale.callWhenFinished = "ScaleBig";
            scale.enabled = true;
            // The "+n" label is hidden after one second, matching the two 0.5 s tweens.
            StartCoroutine(ShowLifeChange());
        }
    }

    IEnumerator ShowLifeChange()
    {
        yield return new WaitForSeconds(1.0f);
        AddLifeLabel_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by name through callWhenFinished, so renaming it breaks the tween chain.
    /// </summary>
    public void ScaleBig()
    {
        Debug.Log("ScaleBig");
        TweenScale scale = LifeLabel_.gameObject.AddComponent<TweenScale>();
        scale.from = new Vector3(1.5f, 1.5f, 1.5f);
        scale.to = new Vector3(1, 1, 1);
        scale.duration = 0.5f;
        scale.eventReceiver = this.gameObject;
        scale.callWhenFinished = "ScaleSmall";
        scale.enabled = true;
    }

    /// <summary>
    /// Redraws the life text at the end of the chain, though Update's once-per-second refresh can
    /// update it earlier.
    /// </summary>
    public void ScaleSmall()
    {
        Debug.Log("ScaleSmall");
        ShowLife();
    }

    #endregion


    #region 数据刷新

    // Update is called once per frame
    void Update()
    {
        //刷新钻石和体力
        if (Time.frameCount % 30 == 0)
        {
            // The check runs only on every 30th frame, and the life timer ticks only when more
            // than one second has passed since the last tick.
            if (Time.time > fCurTime_ + 1.0f)
            {
                fCurTime_ = Time.time;
                ISingleton<CSystemMainSceneDataManger>.Instance().UpdateTime();
                ShowLife();
            }

            // Badge counts and the recovery-time display are re-evaluated on the same 30-frame
            // pass.
            CanOpreationSystem();
            // The recovery time is shown whenever life is below maximum and is never hidden here;
            // only releasing the life button hides it.
            if (CGameData.Instance().LifeNum < (int)CGlobleConfig.maxLifeNum)
            {
                RecoverTime_.SetActive(true);
            }
        }

        // deltatime_ is reset to 0 instead of having 1 subtracted, so any time past one second is
        // dropped each cycle.
        if (deltatime_ >= 1.0f)
        {
            deltatime_ = 0;
            ShowNovicesRewardTime();
        }
        deltatime_ += Time.deltaTime;
        
    }

    /// <summary>
    /// 新手有礼倒计时
    /// </summary>
    void ShowNovicesRewardTime()
    {
        // Once the reward can be received, the claim marker replaces the countdown; until then the
        // countdown shows the manager's TimeShow text.
        if(ISingleton<CSystemNovicesRewardDataManager>.Instance().IsReceive)
        {
            NovicesRewardReceive_.SetActive(true);
            NovicesRewardTime_.gameObject.SetActive(false);
        }
        else
        {
            NovicesRewardReceive_.SetActive(false);
            NovicesRewardTime_.gameObject.SetActive(true);
            NovicesRewardTime_.text = ISingleton<CSystemNovicesRewardDataManager>.Instance().TimeShow;
        }
    }

    /// <summary>
    /// 显示钻石
    /// </summary>
    void ShowDiamond()
    {
        DiamondLabel_.text = ISingleton<CSystemMainSceneDataManger>.Instance().Diamond_.ToString();
    }

    /// <summary>
    /// 显示体力
    /// </summary>
    void ShowLife()
    {
        // GetLife is called first so that the cached LifeNum_ and LifeRecoverTime_ are current
        // before they are formatted.
        ISingleton<CSystemMainSceneDataManger>.Instance().GetLife();
        LifeLabel_.text = ISingleton<CSystemMainSceneDataManger>.Instance().LifeNum_ + "/" + CGlobleConfig.maxLifeNum;
        // The recovery seconds are shown as minutes and seconds: 125 becomes "02:05".
        LifeRecoverTimeLabel_.text = ((int)(ISingleton<CSystemMainSceneDataManger>.Instance().LifeRecoverTime_ / 60f)).ToString("D2") + ":" + ((int)(ISingleton<CSystemMainSceneDataManger>.Instance().LifeRecoverTime_ % 60f)).ToString("D2");
    }

    /// <summary>
    /// 可开放系统显示气泡
    /// </summary>
    public void CanOpreationSystem()
    {
        // Each badge is shown with its count when the count is positive and hidden otherwise. The
        // same pattern repeats for check-in, hero preview, develop, tasks, mail, shop and
        // recharge.
        int count = CGameData.Instance().GetAchievementCanDevelop();
        if (count > 0)
        {
            AchievementTips_.SetActive(true);
            AchievementTips_.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        }
        else
        {
            AchievementTips_.SetActive(false);
        }

        count = CGameData.Instance().GetDayCheckCanDevelop();
        if(count > 0)
        {
            DayCheckTips_.SetActive(true);
            DayCheckTips_.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        }
        else
        {
            DayCheckTips_.SetActive(false);
        }

        // The hero-preview badge takes its count from GetTowerListCanDevelop called with true.
        count = CGameData.Instance().GetTowerListCanDevelop(true);
        if(count > 0)
        {
            HeroPreviewTips_.SetActive(true);
            HeroPreviewTips_.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        }
        else
        {
            HeroPreviewTips_.SetActive(false);
        }

        count = CGameData.Instance().GetTangSengDevelop();
        if (count > 0)
        {
            TangSengTips_.SetActive(true);
            TangSengTips_.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        }
        else
        {
            TangSengTips_.SetActive(false);
        }

        count = CGameData.Instance().GetDayTaskCanDevelop();
        if (count > 0)
        {
            DayTaskTips_.SetActive(true);
            DayTaskTips_.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        }
        else
        {
            DayTaskTips_.SetActive(false);
        }

        count = CGameData.Instance().GetMailCountCanDevelop();
        if(count > 0)
        {
            MailTips_.SetActive(true);
            MailTips_.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        }
        else
        {
            MailTips_.SetActive(false);
        }

        count = CGameData.Instance().GetShopCanDevelop();
        if(count > 0)
        {
            ShopTips_.SetActive(true);
            ShopTips_.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        }
        else
        {
            ShopTips_.SetActive(false);
        }

        count = CGameData.Instance().GetRechargeCanDevelop();
        if (count > 0)
        {
            RechargeTips_.SetActive(true);
            RechargeTips_.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        }
        else
        {
            RechargeTips_.SetActive(false);
        }
    }

    /// <summary>
    /// Final step of the check-in chain: clears the tag, marks a child panel open and opens the
    /// check-in window. The task handler below does the same for tasks.
    /// </summary>
    private void OnGetDayCheckDataHandleEvent()
    {
        ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = string.Empty;
        ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DAYCHECK_PANEL);
    }

    private void OnGetDayTaskDataHandleEvent()
    {
        ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = string.Empty;
        ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DAYTASK_PANEL);
    }

    private void OnGetMailDataHandleEvent()
    {
        // An empty tag means the mail data came from the "GameLog" chain rather than the mail
        // button. Then no panel opens; if the hidden-mail list has entries, details are requested
        // for its first entry.
        if (ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == string.Empty)
        {
            if (ISingleton<CSystemMailDataManager>.Instance().HindMailDataList.Count > 0)
            {
                ISingleton<CNetWorkDataManager>.Instance().GetEmailDetails(ISingleton<CSystemMailDataManager>.Instance().HindMailDataList[0].ID);
            }
            return;
        }
        // Reached from the mail button's chain: the tag is cleared and the mail panel opens.
        ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = string.Empty;
        ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_MAIL_PANEL);
    }

    /// <summary>
    /// Runs after each game-log upload and sends the data request that matches the tag. The
    /// check-in, mail and task tags are cleared later by their data handlers.
    /// </summary>
    public void OnLogUploadCompleteHandleEvent()
    {
        if (ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == "DayCheck")
        {
            ISingleton<CNetWorkDataManager>.Instance().GetDayCheckData();
        }
        else if (ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == "Mail")
        {
            ISingleton<CNetWorkDataManager>.Instance().GetMailData();
        }
        else if(ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == "DayTask")
        {
            ISingleton<CNetWorkDataManager>.Instance().GetPlayerTaskData(2, 0);
        }
        else if(ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == "GameLog")
        {
            // The "GameLog" tag is cleared before mail is requested, so OnGetMailDataHandleEvent
            // takes its no-panel path.
            ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = string.Empty;
            ISingleton<CNetWorkDataManager>.Instance().GetShopLimitData();
            ISingleton<CNetWorkDataManager>.Instance().GetMailData();
        }
    }
    #endregion
}
