/*
 * Drives one row of the achievement list UI. SetInformation fills the icon, texts, reward,
 * progress and a three-state status area from the achievement definition and the player's record
 * in CSystemAchievementDataManager. StatusList holds the state objects, and index 1 is the claim
 * button. While the row is enabled, a click on that button, or a newbie-guide callback naming it,
 * marks the reward claimed, renames the row for sorting and broadcasts a refresh. It then runs
 * ShowGetGoodsList, which logs the reward, adds the goods, saves data, sends logs and opens a
 * goods window. Displaying a row also raises the manager's claimed or finished tallies.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemAchievementGridItemManager : MonoBehaviour
{
    public UISprite LevelIco;            //成就图标
    public UILabel Name;                 //成就名字
    public UILabel Describe;             //成就详细
    public UILabel ProgressLabel;        //进度
    public UILabel RewardCount;          //奖励数量
    public UISprite RewardKind;          //奖励图标
    public UISprite ItemSprite;          //栏目图标

    /// <summary>
    /// Expected order: 0 is the claimed marker, 1 is the claim button, 2 is the not-complete
    /// marker. SetStatusListShow activates only the entry whose index matches.
    /// </summary>
    public List<GameObject> StatusList = new List<GameObject>();//状态切换

    /// <summary>
    /// Set from StatusList[1] in OnEnable, so StatusList needs at least two entries before the row
    /// is enabled.
    /// </summary>
    private GameObject StatusGet = null;

    public CAchievementModelData AchievementModel = null;

    private bool isComplete_ = false;           //是否完成

    private void OnEnable()
    {
        StatusGet = StatusList[1];

        // Guide callbacks come through Messenger with a GameObject. Both they and clicks go to one
        // handler, which ignores any object other than StatusGet.
        Messenger.AddListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        if (StatusGet != null) UIEventListener.Get(StatusGet).onClick += this.OnButtonClickHandleEvent;
    }

    //设置栏目信息
    public void SetInformation(CAchievementModelData achievementModel)
    {
        AchievementModel = achievementModel;

        //状态信息先隐藏
        SetStatusListShow(-1);

        // Index -1 above matches no entry, so all status objects start hidden. With a null model
        // the row stays that way and keeps its previous texts.
        if (AchievementModel != null)
        {
            // The count falls back to 0 for a missing record. The completion flag read next,
            // however, indexes AchievementList_ directly, so a record for this ID must exist.
            int number = 0;
            //获取当前成就完成次数
            number = ISingleton<CSystemAchievementDataManager>.Instance().GetNumberByKind(AchievementModel.ID);

            //是否已经达到成就完成条件
            var isComplete = ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[achievementModel.ID].IsComplete;

            //设置图标
            SetIcoShow(AchievementModel.ID);
            //设置文本信息
            SetListShow(AchievementModel.Name, AchievementModel.Desc);
            //设置奖励显示
            setRewradShow(AchievementModel.RewardKind, achievementModel.Jewel);
            //设置成就进度
            SetProgressShow(AchievementModel.Type, AchievementModel.Argument, number);
            //设置成就领取按钮显示
            SetStatusShow(isComplete);
        }
    }

    //奖励类别
    private void setRewradShow(int kind, int count)
    {
        //获取物品模板数据
        CGoodsTemplete goodsTemplete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(kind);

        //判断物品类型
        if (goodsTemplete.Type_ == EGoodsType.EN_GOODS_CONSUME || goodsTemplete.Type_ == EGoodsType.EN_GOODS_FOOD)
        {
            // Consumable and food rewards use the template ID in the sprite name. After
            // MakePixelPerfect sets native size, they are scaled to 0.5 for consumables and 0.45
            // for food.
            RewardKind.spriteName = "texture_goods_" + goodsTemplete.ID_;
            RewardKind.MakePixelPerfect();

            if (goodsTemplete.Type_ == EGoodsType.EN_GOODS_CONSUME)
            {
                RewardKind.transform.localScale = Vector3.one * 0.5f;
            }
            else
            {
                RewardKind.transform.localScale = Vector3.one * 0.45f;
            }
        }
        else if (goodsTemplete.Type_ == EGoodsType.EN_GOODS_TOWER || goodsTemplete.Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
        {
            // Tower and tower-chip rewards build the sprite name from the template's Data_ value
            // with a _0 suffix, not from its ID.
            RewardKind.spriteName = "texture_goods_" + goodsTemplete.Data_ + "_0";
            RewardKind.MakePixelPerfect();
            RewardKind.transform.localScale = Vector3.one * 0.45f;
        }
        // For any other goods type the sprite is left as it was and only the text changes, e.g.
        // count 50 gives x50.
        RewardCount.text = "x" + count;
    }

    //展示图标
    private void SetIcoShow(int id)
    {
        if (LevelIco != null)
        {
            // The sprite name is built from the achievement ID, e.g. ID 12 gives
            // textrue_achievement_12.
            LevelIco.spriteName = "textrue_achievement_" + id;
        }
    }

    //设置文本信息
    private void SetListShow(string name, string describe)
    {
        // Both labels must be assigned; if either is missing, neither is set.
        if (Name != null && Describe != null)
        {
            Name.text = name;
            Describe.text = describe;
        }
    }

    //进度
    private void SetProgressShow(int type, List<int> arg, int value)
    {
        // A null argument list leaves ProgressLabel unchanged.
        if (arg != null)
        {
            var tmp = 0.0f;
            // The first four types show value against a single target in arg[0]. Any other arg
            // length leaves the label unchanged.
            switch ((EAchievementType)type)
            {
                case EAchievementType.EA_SUMMONER:
                    {
                        if (arg.Count == 1)
                        {
                            // Clamps the shown count to the target, e.g. 15 done against a target
                            // of 10 shows 10/10.
                            if (value >= arg[0])
                            {
                                value = arg[0];
                            }
                            ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg[0] + "）";
                            tmp = value * 1.0f / arg[0];
                        }
                    }
                    break;
                case EAchievementType.EA_GAME:
                    {
                        if (arg.Count == 1)
                        {
                            if (value >= arg[0])
                            {
                                value = arg[0];
                            }
                            ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg[0] + "）";
                            tmp = value * 1.0f / arg[0];
                        }
                    }
                    break;
                case EAchievementType.EA_LEVEL:
                    {
                        if (arg.Count == 1)
                        {
                            if (value >= arg[0])
                            {
                                value = arg[0];
                            }
                            ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg[0] + "）";
                            tmp = value * 1.0f / arg[0];
                        }
                    }
                    break;
                case EAchievementType.EA_TREASURE:
                    {
                        if (arg.Count == 1)
                        {
                            if (value >= arg[0])
                            {
                                value = arg[0];
                            }
                            ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg[0] + "）";
                            tmp = value * 1.0f / arg[0];

                        }
                    }
                    break;
                case EAchievementType.EA_SPECIAL:
                    {
                        // For special achievements, progress is the number of completed level
                        // achievements, measured against arg.Count. The values inside arg are not
                        // read.
                        if (arg.Count > 0)
                        {
                            //获取所有的级数信息
                            int listCount = ISingleton<CSystemAchievementDataManager>.Instance().LevelList.Count;
                            //级数完成数量
                            value = 0;

                            // Each ID in LevelList must have a record in AchievementList_, since
                            // the dictionary is indexed directly.
                            for (var i = 0; i < listCount; i++)
                            {
                                if (ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[ISingleton<CSystemAchievementDataManager>.Instance().LevelList[i].ID].IsComplete)
                                {
                                    value++;
                                }
                            }
                            // Caps the count at the target, e.g. 7 completed levels with 5 args
                            // shows 5/5.
                            if (value >= arg.Count)
                            {
                                value = arg.Count;
                            }

                            ProgressLabel.text = "（[C6FD20]" + value + "[FFFFFF]/" + arg.Count + "）";
                            tmp = value * 1.0f / arg.Count;
                        }

                    }
                    break;
            }



        }
    }

    //记录已领取钻石数量
    private void GetDiamondUpdate(int type)
    {
        // Adds one to the category's claimed tally. It runs every time SetStatusShow displays a
        // claimed row.
        switch ((EAchievementType)type)
        {
            case EAchievementType.EA_SUMMONER:
                //召唤师成就已领取数量累计
                ISingleton<CSystemAchievementDataManager>.Instance().SummonerCount += 1;
                break;
            case EAchievementType.EA_GAME:
                //战斗成就已领取数量累计
                ISingleton<CSystemAchievementDataManager>.Instance().GameCount += 1;
                break;
            case EAchievementType.EA_LEVEL:
                //关卡成就已领取数量累计
                ISingleton<CSystemAchievementDataManager>.Instance().LevelCount += 1;
                break;
            case EAchievementType.EA_TREASURE:
                //财宝成就已领取数量累计
                ISingleton<CSystemAchievementDataManager>.Instance().TreasureCount += 1;
                break;
            case EAchievementType.EA_SPECIAL:
                //特殊成就累计
                ISingleton<CSystemAchievementDataManager>.Instance().SpecialCount += 1;
                break;
        }
    }

    //记录已完成数量
    private void FinishDiamondUpdate(int type)
    {
        // Adds one to the matching FinishAchievementCount slot, 0 to 4 in category order, every
        // time an unclaimed complete row is displayed. Other types change nothing.
        switch ((EAchievementType)type)
        {
            case EAchievementType.EA_SUMMONER:
                //召唤师成就已完成数量累计
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[0]++;
                break;
            case EAchievementType.EA_GAME:
                //战斗成就已完成数量累计
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[1]++;
                break;
            case EAchievementType.EA_LEVEL:
                //关卡成就已完成数量累计
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[2]++;
                break;
            case EAchievementType.EA_TREASURE:
                //财宝成就已完成数量累计
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[3]++;
                break;
            case EAchievementType.EA_SPECIAL:
                //特殊成就已完成数量累计
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[4]++;
                break;
        }
    }

    //状态切换
    private void SetStatusListShow(int index)
    {
        // An index outside the list, such as -1, deactivates every entry.
        for (var i = 0; i < StatusList.Count; i++)
        {
            StatusList[i].SetActive(i == index);
        }
    }

    //按钮切换
    private void SetStatusShow(bool isComplete)
    {
        // Picks one of three states from the completion flag and the IsGetDiamond flag in the
        // player's record. All three use the same background sprite.
        if (isComplete)
        {
            //已领取钻石
            if (ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[AchievementModel.ID].IsGetDiamond)
            {
                //记录已领取钻石数量
                GetDiamondUpdate(AchievementModel.Type);
                // State 0: the reward has already been claimed.
                SetStatusListShow(0);

                ItemSprite.spriteName = "texture_common_back_3";
            }
            else//未获得则显示领取按钮
            {
                Logger.i(AchievementModel.Desc);
                // While the newbie guide is unfinished, the claim button is registered under a
                // guide key. Its callback comes back through OnButtonClickHandleEvent via the
                // Messenger listener.
                if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
                {
                    ISingleton<CUIWindowManager>.Instance().AddGuideObj("Achievement_GetButton", StatusList[1]);
                }

                //记录已完成钻石数量
                FinishDiamondUpdate(AchievementModel.Type);
                // State 1: the achievement is complete and the claim button is shown.
                SetStatusListShow(1);
                ItemSprite.spriteName = "texture_common_back_3";
            }
        }
        else
        {
            // State 2: the achievement is not yet complete.
            SetStatusListShow(2);
            ItemSprite.spriteName = "texture_common_back_3";
        }
    }

    //按钮点击事件
    private void OnButtonClickHandleEvent(GameObject Obj)
    {

        // This single check covers both real clicks and guide callbacks.
        if (Obj == StatusGet)
        {
            //声音
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            //领取钻石
            ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[AchievementModel.ID].IsGetDiamond = true;

            //排序
            AchievementModel.SortFlag = 2;
            // The row name encodes sort order as (SortFlag+1)*1000 + Kind*10 + Level. For example,
            // SortFlag 2, Kind 3 and Level 4 give 3034. A Level of 10 or more carries into the
            // tens digit.
            gameObject.name = ((AchievementModel.SortFlag + 1) * 1000 + AchievementModel.Kind * 10 + AchievementModel.Level).ToString();
            // The broadcast carries the achievement type so listeners can refresh that category's
            // grid.
            Messenger.Broadcast<int>(ESystemEventType.EN_UPDATA_CHIVEVMENT_GRIDITEM, (int)AchievementModel.Type);

            ShowGetGoodsList();
        }
    }

    //显示获得物品列表
    private void ShowGetGoodsList()
    {

        // Logs the completion, then a reward log chosen by RewardKind. For 101 it logs a currency
        // gain of Jewel. For any other kind it logs a resource change with a JSON list holding one
        // item of RewardKind and quantity Jewel.
        CGameData.Instance().GetWriteGameLogMgr().CreateAchievementCompleteLog(AchievementModel.ID);

        //获取钻石数据
        if (AchievementModel.RewardKind == 101)
        {
            CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("Achievement", AchievementModel.ID.ToString(), AchievementModel.Jewel);
        }
        else
        {
            List<CSellGoods> goods = new List<CSellGoods>();
            CSellGoods sellGoods = new CSellGoods();
            sellGoods.item_id = AchievementModel.RewardKind;
            sellGoods.item_num = AchievementModel.Jewel;
            goods.Add(sellGoods);
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(5, AchievementModel.ID.ToString(), "[]", 0, 0, LitJson.JsonMapper.ToJson(goods), string.Empty);
        }

        // Jewel serves as the reward quantity whatever the reward kind.
        List<CGoodsData> listGoodsData = new List<CGoodsData>();
        listGoodsData.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(AchievementModel.RewardKind, AchievementModel.Jewel));

        // The result of SetGoodsList decides which window opens below.
        bool bNeedTip = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(listGoodsData);

        ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();

        // Player data, achievement data and the game log are saved, and the log is sent, before
        // any window is shown.
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
        ISingleton<CGameDataConfig>.Instance().WriteAchievementData(CGameData.Instance().GetAchievementData());
        CGameData.Instance().SaveWriteGameLogData();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();


        // True opens the goods panel and false the goods list panel, both in the Other UI group.
        if (bNeedTip)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 0);
        }
        else
        {
            //打开是否获取界面
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
        }
    }

    private void OnDisable()
    {
        // Undoes both registrations from OnEnable, so a disabled row no longer reacts to clicks or
        // guide callbacks.
        Messenger.RemoveListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        if (StatusGet != null) UIEventListener.Get(StatusGet).onClick -= this.OnButtonClickHandleEvent;
    }
}
