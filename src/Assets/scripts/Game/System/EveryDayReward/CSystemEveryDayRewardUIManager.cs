/*
 * Drives the panel that shows the three clear rewards for one scene and lets the player page
 * between scenes. OnEnable subscribes to clicks and to the EN_DAY_REWARD_GET_COMPLETE message,
 * spawns three reward items, fills them from the data manager and starts the open animation.
 * OnDisable removes the subscriptions and resets the data manager to the chosen scene. Paging
 * moves the data manager's scene index and requests task data, and the items refill when the
 * completion message arrives. Closing plays the end tween, and the window closes in its callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemEveryDayRewardUIManager : CBaseWindow
{
    public GameObject CloseButton;

    public UISprite SceneName;

    public UIPanel RewardPanel;
    public UIGrid RewardGrid;
    public CSystemRewardItem RewardItem;

    public GameObject LeftButton;
    public GameObject RightButton;

    private SpringPanel SpringPanel_;
    private List<CSystemRewardItem> RewardItemList_ = new List<CSystemRewardItem>();

    void OnEnable()
    {
        UIEventListener.Get(CloseButton).onClick += OnButtonClick;
        UIEventListener.Get(LeftButton).onClick += OnButtonClick;
        UIEventListener.Get(RightButton).onClick += OnButtonClick;
        
        Messenger.AddListener(OnGetDayTaskDataHandleEvent, ESystemEventType.EN_DAY_REWARD_GET_COMPLETE);

        // The reward panel needs a SpringPanel; one is added if it is absent.
        SpringPanel_ = RewardPanel.GetComponent<SpringPanel>();
        if (SpringPanel_ == null)
            SpringPanel_ = RewardPanel.gameObject.AddComponent<SpringPanel>();

        InitData();
        InitRewardItem();
        AnimationStart(true);
    }

    void OnDisable()
    {
        // Resets paging so the next opening starts from the chosen scene again.
        ISingleton<CSystemEveryDayRewardDataManager>.Instance().RefreshSceneId();

        Messenger.RemoveListener(OnGetDayTaskDataHandleEvent, ESystemEventType.EN_DAY_REWARD_GET_COMPLETE);

        UIEventListener.Get(CloseButton).onClick -= OnButtonClick;
        UIEventListener.Get(LeftButton).onClick -= OnButtonClick;
        UIEventListener.Get(RightButton).onClick -= OnButtonClick;
    }

    void OnGetDayTaskDataHandleEvent()
    {
        InitRewardItem();

        // Keeps the reward panel one depth above the window's own panel so it draws on top.
        RewardPanel.depth = base.gameObject.GetComponent<UIPanel>().depth + 1;
    }

    void Start()
    {
        RewardPanel.depth = base.gameObject.GetComponent<UIPanel>().depth + 1;
    }

    /// <summary>
    /// 初始化奖励项
    /// </summary>
    void InitData()
    {
        ISingleton<CSystemEveryDayRewardDataManager>.Instance().RefreshSceneId();

        // One copy per reward type 0 to 2; its position in RewardItemList_ is the type
        // InitRewardItem later passes to it.
        for (int i = 0; i < 3; i++)
        {
            GameObject gameObject = GameObject.Instantiate(RewardItem.gameObject) as GameObject;
            gameObject.name += i;
            gameObject.transform.parent = RewardGrid.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.SetActive(true);

            CSystemRewardItem item = gameObject.GetComponent<CSystemRewardItem>();
            if (item != null)
            {
                RewardItemList_.Add(item);
            }
        }
        RewardGrid.Reposition();
    }

    private void OnButtonClick(GameObject obj)
    {
        if (obj == CloseButton)
        {
            TweenEnd();
        }
        else if (obj == LeftButton)
        {
            ISingleton<CSystemEveryDayRewardDataManager>.Instance().SubSceneID();
            // Requests data for the newly shown one-based scene; the items refill when the
            // completion message reaches OnGetDayTaskDataHandleEvent.
            ISingleton<CNetWorkDataManager>.Instance().GetPlayerTaskData(3,ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSceneID());
        }
        else if (obj == RightButton)
        {
            ISingleton<CSystemEveryDayRewardDataManager>.Instance().AddSceneID();
            ISingleton<CNetWorkDataManager>.Instance().GetPlayerTaskData(3, ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSceneID());
        }
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        // Runs after the closing tween, so the window closes only once the animation ends.
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_EVERYDAYREWARD_PANEL, true);
    }


    /// <summary>
    /// 初始化基本通关奖励数据
    /// </summary>
    public void InitRewardItem()
    {
        // Counters are reloaded first because each item's InitData reads them through
        // IsCanReceive.
        ISingleton<CSystemEveryDayRewardDataManager>.Instance().InitSceneData();
        // The highest scene the arrows may reach is one past the cleared count, capped at 6;
        // WinScene 2 gives 3, and WinScene 8 gives 6.
        int mapProgress = CGameData.Instance().GetSceneProgress().WinScene+1 <= 6 ? CGameData.Instance().GetSceneProgress().WinScene+1 : 6;
        int choseIndex = ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSceneID();
        SceneName.spriteName = "texture_everyday_Level" + choseIndex;
        SceneName.MakePixelPerfect();

        for (int i = 0; i < RewardItemList_.Count; i++)
        {
            RewardItemList_[i].InitData(i);
        }

        // Both arrows hide when only scene 1 is reachable, only the left shows at the limit, only
        // the right shows at scene 1, otherwise both show. With a limit of 3 and scene 3 chosen,
        // only the left arrow shows.
        if (choseIndex == 1 && mapProgress == 1)
        {
            LeftButton.SetActive(false);
            RightButton.SetActive(false);
        }
        else if (choseIndex == mapProgress && mapProgress != 1)
        {
            LeftButton.SetActive(true);
            RightButton.SetActive(false);
        }
        else if (choseIndex == 1 && mapProgress > 1)
        {
            LeftButton.SetActive(false);
            RightButton.SetActive(true);
        }
        else
        {
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
        }
    }
}
