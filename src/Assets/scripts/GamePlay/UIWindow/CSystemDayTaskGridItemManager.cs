/*
 * Drives one row of the daily task list. SetInformation stores the task definition, shows its
 * icon, text, rewards and progress, and chooses which status button to show. The claim button
 * sends a server request, or without a network completes the claim at once. The progress button
 * jumps to a related screen. Every row listens for EN_DAYTASK_GET_COMPLETE, so the shared
 * DayTaskId decides which row grants its reward. Listeners are added in Start and removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;
using LitJson;
public class CSystemDayTaskGridItemManager:MonoBehaviour
{
    #region "Unity Set"
    public UISprite LevelIco;
    public UILabel Name;
    public UILabel Describe;
    public UILabel ProgressLabel;
    public List<UILabel> RewardCount;
    public List<UISprite> RewardKind;
    /// <summary>
    /// Entry 0 is the claim button and entry 1 the progress button, as Start assigns them.
    /// SetStatusListShow switches on at most one entry.
    /// </summary>
    public List<GameObject> StatusList = new List<GameObject>();
    public UISprite ItemSprite;
    #endregion
    private GameObject StatusGet;
    private GameObject StatusPorgress;
    private CDayTaskData DayTaskData;
    /// <summary>
    /// Set by SetProgressShow and read right after by SetStatusShow and SetInformation, so
    /// SetProgressShow must run first.
    /// </summary>
    private bool isComplete_=false;
    void Start()
    {
        // StatusList needs at least two entries here.
        StatusGet = StatusList[0];
        StatusPorgress = StatusList[1];
        if (StatusGet != null) UIEventListener.Get(StatusGet).onClick += OnButtonClickHandleEvent;
        if(StatusPorgress!=null)UIEventListener.Get(StatusPorgress).onClick +=OnButtonClickHandleEvent;
        // Newbie guide callbacks reuse the click handler, so a guide event carrying the claim
        // object acts like a real click.
        Messenger.AddListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.AddListener(OnGetTaskCompleteHandleEvent, ESystemEventType.EN_DAYTASK_GET_COMPLETE);
    }
    public void SetInformation(CDayTaskData dayTask)
    {
        DayTaskData = dayTask;
        // Index -1 hides every status object until SetStatusShow picks one.
        SetStatusListShow(-1);

        if (DayTaskData != null)
        {
            // An id missing from the completion records makes the lookup return null, and reading
            // CurNum then throws.
            int value = ISingleton<CSystemDayTaskDataManager>.Instance().GetDayTaskCompleteDataByKey(DayTaskData.ID).CurNum;
            SetIcoShow(DayTaskData.ID);
            SetListShow(DayTaskData.Name, DayTaskData.Desc);
            setRewradShow(DayTaskData.GoodID, DayTaskData.GoodNum);
            SetProgressShow(DayTaskData.Data, value);
            SetStatusShow(isComplete_);
            // The completion flag just computed is written back into the shared record.
            ISingleton<CSystemDayTaskDataManager>.Instance().GetDayTaskCompleteDataByKey(DayTaskData.ID).IsComplete = isComplete_;
        }
    }
    /// <summary>
    /// 奖励更新
    /// </summary>
    /// <param name="kind"></param>
    /// <param name="count"></param>
    private void setRewradShow(List<int> kind, List<int> count)
    {
        // Loops over kind, so count, RewardKind and RewardCount need at least kind.Count entries.
        // Ids of 400 and above use the converted sprite: 407 gives texture_goods_7_0, and 101
        // gives texture_goods_101.
        for (int i = 0; i < kind.Count; i++)
        {
            if (kind[i] >= 400)
                RewardKind[i].spriteName = "texture_goods_" + kind[i] % 400 + "_0";
            else
                RewardKind[i].spriteName = "texture_goods_" + kind[i];
            RewardCount[i].text = "x" + count[i];
            RewardKind[i].gameObject.SetActive(true);
            RewardCount[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Level ICO更新
    /// </summary>
    private void SetIcoShow(int id)
    {
        if (LevelIco != null)
        {
            LevelIco.spriteName = "texture_daytask_" + id;
        }
    }

    /// <summary>
    /// 名称 描述信息更新
    /// </summary>
    private void SetListShow(string name, string describe)
    {
        if (Name != null && Describe != null)
        {
            Name.text = name;
            Describe.text = describe;
        }
    }
    /// <summary>
    /// 进度更新
    /// </summary>
    private void SetProgressShow(int arg, int value)
    {
        // Progress is clamped to the target. For example, CurNum 5 against a target of 3 shows
        // 3/3, rate 1, complete. A target of 0 gives 0/0 = NaN, which is not below 1, so it also
        // counts as complete.
        if (value >= arg)
            value = arg;
        // [C6FD20] and [FFFFFF] are NGUI colour tags that tint only the current value.
        ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg + "）";
        float ComnpleteRate = value * 1.0f / arg;
        if (ComnpleteRate < 1)
        {
            isComplete_ = false;
        }
        else
        {
            isComplete_ = true;
        }
    }
    /// <summary>
    /// 状态StatusList更新
    /// </summary>
    private void SetStatusListShow(int index)
    {
        for (int i = 0; i < StatusList.Count; i++)
        {
            StatusList[i].SetActive(i == index);
        }
    }
    /// <summary>
    /// 进度状态更新
    /// </summary>
    /// <param name="isComplete"></param>
    private void SetStatusShow(bool isComplete)
    {
        if (isComplete)
        {
            // Complete and already claimed: this empty branch leaves both status objects hidden by
            // SetStatusListShow(-1).
            if (ISingleton<CSystemDayTaskDataManager>.Instance().GetDayTaskCompleteDataByKey(DayTaskData.ID).IsGetDiamond)
            {

            }
            else
            {
                SetStatusListShow(0);
                // While the newbie guide is running, the claim button is registered as the guide
                // target.
                if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
                {
                    ISingleton<CUIWindowManager>.Instance().AddGuideObj("DayTask_getButton", StatusGet);
                }
            }
        }
        else
        {
            SetStatusListShow(1);
        }
    }
    private void OnButtonClickHandleEvent(GameObject Obj)
    {

        if (Obj == StatusGet)
        {
            // DayTaskId is set before sending so that the later EN_DAYTASK_GET_COMPLETE matches
            // this row. Offline, the completion runs locally at once.
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskId = DayTaskData.ID;
                ISingleton<CNetWorkDataManager>.Instance().SendGetDayTaskData(DayTaskData.ID);
            }
            else
            {
                ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskId = DayTaskData.ID;
                OnGetTaskCompleteHandleEvent();
            }
        }
        else if (Obj == StatusPorgress)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            GotoOtherUIView(DayTaskData.ID);
        }
    }

    /// <summary>
    /// 展示完成后获取的物品列表
    /// </summary>
    private void ShowGetGoodsList()
    {
        List<CGoodsData> goodsList = new List<CGoodsData>();
        List<CSellGoods> sellList = new List<CSellGoods>();
        int diamond = 0;
        // Reward 101 is added to the diamond total for the gain log. Other ids go into the JSON
        // item list for the resource log. Every id, 101 included, is added to goodsList.
        for (int i = 0; i < DayTaskData.GoodID.Count; i++)
        {
            CGoodsData goodsdata = new CGoodsData();
            goodsdata.ID = DayTaskData.GoodID[i];
            goodsdata.Number = DayTaskData.GoodNum[i];
            goodsdata.GetTemplete();
            goodsList.Add(goodsdata);
            if (goodsdata.ID == 101)
            {
                diamond += goodsdata.Number;
            }
            else
            {
                CSellGoods cgoods = new CSellGoods();
                cgoods.item_id = goodsdata.ID;
                cgoods.item_num = goodsdata.Number;
                sellList.Add(cgoods);
            }
        }
        bool over = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(goodsList);
        ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
        //=========================写游戏日志================================
        CGameData.Instance().GetWriteGameLogMgr().CreateDailyTaskCompleteLog(DayTaskData.ID);
        // Resource logs for daily tasks pass 6 as the first argument.
        CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(6, DayTaskData.ID.ToString(), "[]", 0, 0, JsonMapper.ToJson(sellList), string.Empty);
        CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("DailyTask", DayTaskData.ID.ToString(), diamond);
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
        CGameData.Instance().SaveWriteGameLogData();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();//发送写游戏日志
        //==========================================================================
        if (over)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
        }
        else
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL);
        }
    }
    private void GotoOtherUIView(int id)
    {
        // Ids 1–3 return to the main scene, 4 opens the develop window, 5 opens shop 1 and 6 the
        // share panel. Any other id does nothing.
        switch (id)
        {
            case 1:    //召唤师
            case 2:    //等级
            case 3:    //战力
                ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL);
                ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
                break;
            case 4:    //征战世界
                ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DAYTASK_PANEL);
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DEVELOP_PANEL);
                break;
            case 5:    //战术升级
                ISingleton<CSystemShopDataManager>.Instance().EnterShop(1);
                ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DAYTASK_PANEL);
                break;
            case 6:    //分享
                CGlobleConfig.IsShowScreenShot_ = false;
                ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DAYTASK_PANEL);
                CGlobleConfig.IsWinScene_ = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHARE_PANEL);
                ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
                break;
        }
    }
    private void OnGetTaskCompleteHandleEvent()
    {
        // Every row receives this event. Only the row whose ID equals DayTaskId goes on.
        if (DayTaskData.ID != ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskId)
            return;
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        // The task is marked claimed before the row object is broadcast and the goods are granted.
        ISingleton<CSystemDayTaskDataManager>.Instance().GetDayTaskCompleteDataByKey(DayTaskData.ID).IsGetDiamond = true;
        Messenger.Broadcast<GameObject>(ESystemEventType.EN_DAYTASK_GRID_ITEM, gameObject);
        ShowGetGoodsList();
    }
    void OnDestroy()
    {
        // Removes exactly the handlers added in Start.
        if (StatusGet != null) UIEventListener.Get(StatusGet).onClick -= OnButtonClickHandleEvent;
        if (StatusPorgress != null) UIEventListener.Get(StatusPorgress).onClick -= OnButtonClickHandleEvent;
        Messenger.RemoveListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.RemoveListener(OnGetTaskCompleteHandleEvent, ESystemEventType.EN_DAYTASK_GET_COMPLETE);
    }
}
