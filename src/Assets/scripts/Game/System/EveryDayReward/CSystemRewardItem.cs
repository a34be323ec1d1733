/*
 * Shows one reward row for a reward type of the current scene: name, progress, claim button and a
 * row of pickable debris icons. InitData reads the map's debris list for the type, asks the data
 * manager whether the reward is claimable and claimed, then sets the buttons and rebuilds the
 * icons. A pick from an icon arrives as EN_UI_EVERYDAYREWARD_UPDATESELECT and enables the claim
 * button, and clicking that button sends a claim request. EN_DAYTASK_GET_COMPLETE later finishes
 * the claim by marking it done, granting the goods, logging, saving and opening a goods window.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;
using LitJson;

public class CSystemRewardItem: MonoBehaviour
{
    public UILabel RewardName;          //奖励名称
    public UILabel Schedule;            //各个类型进度
    public GameObject RewardTips;       //奖励选择提示
    public GameObject Unfinished;       //未完成
    public GameObject Receive;          //可领奖
    public UISprite ReceiveBg;          //可领奖
    public UISprite ReceiveName;          //可领奖
    public GameObject Completed;        //已领取      

    public UIGrid DebrisGrid;
    public CSystemRewardDebrisItem RewardDebrisItem;

    /// <summary>
    /// 0 basic clear, 1 full stars, 2 extra tasks, as set by InitData.
    /// </summary>
    private int RewardType;
    /// <summary>
    /// True only after a debris pick for this type; the claim button does nothing while it is
    /// false.
    /// </summary>
    private bool isSelect_;
    /// <summary>
    /// Pool of spawned icons; it grows to the longest list seen, and extra entries are hidden
    /// rather than destroyed.
    /// </summary>
    private List<CSystemRewardDebrisItem> RewardDebrisItemList_ = new List<CSystemRewardDebrisItem>();
    private List<int> RewardDebrisList = new List<int>();
    
    void OnEnable()
    {
        UIEventListener.Get(Receive).onClick += OnButtonClick;
        Messenger.AddListener(OnGetTaskCompleteHandleEvent, ESystemEventType.EN_DAYTASK_GET_COMPLETE);
        Messenger.AddListener<int>(OnGetIsSelectHandleEvent, EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESELECT);
    }

    void OnDisable()
    {
        UIEventListener.Get(Receive).onClick -= OnButtonClick;
        Messenger.RemoveListener(OnGetTaskCompleteHandleEvent, ESystemEventType.EN_DAYTASK_GET_COMPLETE);
        Messenger.RemoveListener<int>(OnGetIsSelectHandleEvent, EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESELECT);
    }

    /// <summary>
    /// index is the reward type and matches the UI manager's item order.
    /// </summary>
    public void InitData(int index)
    {
        RewardType = index;
        CMapData mapData = ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetMapData();
        // With no map data for the scene, the row keeps its previous content.
        if (mapData != null)
        {
            if (index == 0)
            { 
                RewardDebrisList = mapData.UnlockDerisList_1;
                RewardName.text = "[b]基本通关奖励[-]";
                RewardTips.transform.localPosition = new Vector3(-165, 49, 0);
            }
            else if (index == 1)
            {
                RewardDebrisList = mapData.UnlockDerisList_2;
                RewardName.text = "[b]满星通关奖励[-]";
                RewardTips.transform.localPosition = new Vector3(-165, 49, 0);
            }
            else if (index == 2)
            {
                RewardDebrisList = mapData.UnlockDerisList_3;
                RewardName.text = "[b]额外任务通关奖励[-]";
                RewardTips.transform.localPosition = new Vector3(-115, 49, 0);
            }
            
            // Must follow InitSceneData so that IsCanReceive sees the current counters; it also
            // writes the progress text read below.
            bool isReceive = ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(RewardType);
            bool isCompleted = ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType);
            if (isReceive)
            {
                //如果可领取则隐藏进度
                Schedule.gameObject.SetActive(false);
                SetButtonState(true, isCompleted);
                // Icons are selectable only while the reward is claimable and not yet claimed.
                if (isCompleted)
                {
                    UpdateRewardDebrisInfo(index, false);
                }
                else
                {
                    UpdateRewardDebrisInfo(index, true);
                }
            }
            else
            {
                Schedule.gameObject.SetActive(true) ;
                Schedule.text = ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetScheduleNumber(index);
                SetButtonState(false, isCompleted);
                UpdateRewardDebrisInfo(index, false);
            }
        }
    }

    private void OnButtonClick(GameObject obj)
    {
        if (obj == Receive)
        {
            // Nothing is sent until a debris icon has been picked.
            if (!isSelect_)
                return;

            if (ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(RewardType) && !ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType))
            {
                if (CNetWorkManager.GetInstance().IsHaveNetWork())
                {
                    // Recorded so that, on the completion message, only this row processes the
                    // claim.
                    ISingleton<CSystemEveryDayRewardDataManager>.Instance().CheckCurRewardType = RewardType;
                    // The claim id is the one-based scene id times 10 plus type plus 1; scene 3
                    // with type 1 gives 32.
                    ISingleton<CNetWorkDataManager>.Instance().SendGetDayTaskData(
                        ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSceneID() * 10 + RewardType + 1);
                }
            }
        }
    }

    /// <summary>
    /// Not claimable shows the unfinished mark; claimable shows the claim button, or the claimed
    /// mark once completed.
    /// </summary>
    private void SetButtonState(bool isReceive,bool isCompleted)
    {
        if (isReceive)
        {
            if (isCompleted)
            {
                Unfinished.SetActive(false);
                Receive.SetActive(false);
                Completed.SetActive(true);
            }
            else
            {
                Unfinished.SetActive(false);
                Receive.SetActive(true);    //可领取
                Completed.SetActive(false);
            }
        }
        else 
        {
            Unfinished.SetActive(true);
            Receive.SetActive(false);
            Completed.SetActive(false);
        }
    }

    /// <summary>
    /// Only the row whose type was picked enables its button.
    /// </summary>
    private void OnGetIsSelectHandleEvent(int type)
    {
        if (RewardType == type)
        {
            UpdateRewardSelectInfo(true, true);
        }
    }

    /// <summary>
    /// For a claimable reward, a pick hides the hint and turns the button white, while no pick
    /// shows the hint and tints the button black. When the reward is not claimable, the hint is
    /// hidden and isSelect_ stays as it was.
    /// </summary>
    private void UpdateRewardSelectInfo(bool isReceive, bool isSelect)
    {
        if (isReceive)
        {
            RewardTips.SetActive(!isSelect);
            if (isSelect)
            {
                isSelect_ = isSelect;
                ReceiveBg.color = Color.white;
                ReceiveName.color = Color.white;
            }
            else
            {
				isSelect_ = isSelect;
                ReceiveBg.color = Color.black;
                ReceiveName.color = Color.black;
            }
        }
        else
        {
            RewardTips.SetActive(false);
        }
    }

    private void UpdateRewardDebrisInfo(int index, bool isReceive)
    {
        // Adds only the missing icons; 3 pooled icons and a list of 5 create 2 more, named with
        // suffixes 3 and 4.
        if (RewardDebrisList.Count > RewardDebrisItemList_.Count)
        {
            for (int i = RewardDebrisList.Count - RewardDebrisItemList_.Count, num=0; num < i; num++)
            {
                GameObject gameObject = GameObject.Instantiate(RewardDebrisItem.gameObject) as GameObject;
                gameObject.name += RewardDebrisItemList_.Count;
                gameObject.transform.parent = DebrisGrid.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.SetActive(true);

                CSystemRewardDebrisItem item = gameObject.GetComponent<CSystemRewardDebrisItem>();
                if (item != null)
                {
                    RewardDebrisItemList_.Add(item);
                }
            }
        }

        // Icons past the list length are hidden, so a shorter list from another scene shows no
        // stale icons.
        for (int i = 0; i < RewardDebrisItemList_.Count; i++)
        {
            if (i < RewardDebrisList.Count)
            {
                RewardDebrisItemList_[i].gameObject.SetActive(true);
                RewardDebrisItemList_[i].InitData(index, RewardDebrisList[i], isReceive);
            }
            else
            {
                RewardDebrisItemList_[i].gameObject.SetActive(false);
            }
        }
        // Any earlier pick is cleared, so after a redraw the player must pick again before
        // claiming.
        UpdateRewardSelectInfo(isReceive, false);
        DebrisGrid.Reposition();
    }

    private void OnGetTaskCompleteHandleEvent()
    {
        //获取领奖成功,保证是当前状态
        if (ISingleton<CSystemEveryDayRewardDataManager>.Instance().CheckCurRewardType == RewardType)
        {
            //英雄身份值
            int goodsId = ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSelectReceive(RewardType);

            // The picked id is read back from the data manager; ids of 400 or below, including 0
            // when nothing was picked, skip the whole completion.
            if (goodsId > 400)
            {
                //设置完成状态
                ISingleton<CSystemEveryDayRewardDataManager>.Instance().SetIsCompleted(RewardType, true);
                // Claimed state is set first so the button shows the claimed mark and the icon
                // redraw below disables picking.
                SetButtonState(true, ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType));

                UpdateRewardDebrisInfo(RewardType, false);
                List<CGoodsData> currentlist = new List<CGoodsData>();
                // Goods data for the picked id with a count of 2, matching the count shown on the
                // icons.
                CGoodsData currentGoodsData = ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(goodsId, 2);
                currentlist.Add(currentGoodsData);

                // The boolean result decides which window opens at the end.
                bool bGoodsPanel = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(currentlist);
                ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();

                // The same grant is serialized with LitJson as a list of id and count for the
                // resource change log.
                List<CSellGoods> sellList = new List<CSellGoods>();
                CSellGoods sellGoods = new CSellGoods();
                sellGoods.item_id = goodsId;
                sellGoods.item_num = 2;
                sellList.Add(sellGoods);

                //碎片变化记录写入日志
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(
                 17, string.Empty, "[]", 0, 0, JsonMapper.ToJson(sellList), string.Empty);

                // After the grant, player data is written, then the log is saved and then sent.
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

                //获取英雄弹剑界面
                if (bGoodsPanel)
                {
                    // A true result from SetGoodsList opens the goods panel; false opens the goods
                    // list panel.
                    ISingleton<CUIWindowManager>.Instance().AddShowWindow(
                     EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 99);
                }
                else
                {
                    ISingleton<CUIWindowManager>.Instance().AddShowWindow(
                     EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 99);
                }
            }
        }
    }
}
