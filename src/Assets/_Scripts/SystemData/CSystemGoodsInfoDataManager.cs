/*
 * Holds the goods of a lottery draw and the sequence of tower rewards that the goods-info window
 * shows one by one. SetGoodsList stores the list, builds one LotteryTower per tower good and
 * resets the index. The window then steps through them with GetLotterTower and
 * AddLotterTowerIndex. GetGoodsList applies every stored good to the player data and then saves
 * player and crystal data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Calratec;

/// <summary>
/// One tower reward as shown: how it is granted, its tower data, and the count (chips, or 1 for a
/// hero).
/// </summary>
public class LotteryTower
{
    public ShopLuckDraw type;
    public CTowerData towerData;
    public int number;
}

public class CSystemGoodsInfoDataManager : ISingleton<CSystemGoodsInfoDataManager>
{
    public List<CGoodsData> GetGoodsList_ = null;
    public int LotteryIndex_ = 0;
    public List<LotteryTower> TowerList = new List<LotteryTower>();


    /*
     * 设置抽奖列表
     * 判断5次是否都需要特殊处理
     */
    public bool SetGoodsList(List<CGoodsData> list)
    {
        // Counts tower goods; the method returns true only when the list is non-empty and every
        // good is a tower.
        int count = 0;
        GetGoodsList_ = list;
        TowerList.Clear();
        LotteryIndex_ = 0;
        for (int i = 0; i < GetGoodsList_.Count; i++)
        {
            if (GetGoodsList_[i].GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER)
            {
                count++;
                LotteryTower lt = new LotteryTower();
                CTowerData data = CGameData.Instance().GetTowerData(GetGoodsList_[i].GetTemplete().Data_);
                // Three cases apply. If the tower's resource is not downloaded, or the tower is
                // already owned, the reward is shown as NeedChipNum_ chips. Otherwise it is shown
                // as a new hero with number 1.
                if (!CGlobleConfig.IsDownLoadTower(data.templeteID, true))
                {
                    lt.type = ShopLuckDraw.GetDebrisByUnModel;
                    lt.towerData = data;
                    lt.number = data.NeedChipNum_;
                }
                else if (data.IsHave_)
                {
                    lt.type = ShopLuckDraw.GetDebrisByModel;
                    lt.towerData = data;
                    lt.number = data.NeedChipNum_;
                }
                else
                {
                    lt.type = ShopLuckDraw.GetHero;
                    lt.towerData = data;
                    lt.number = 1;
                }
                TowerList.Add(lt);
            }
        }

        if (count == GetGoodsList_.Count && count > 0)
        {
            return true;
        }
        return false;
    }

    //获取需要特殊处理的英雄
    public LotteryTower GetLotterTower()
    {
        if (LotteryIndex_ < TowerList.Count)
        {
            return TowerList[LotteryIndex_];
        }
        // Past the end, the last entry keeps being returned, so extra advances show the same tower
        // again.
        return TowerList[TowerList.Count - 1];
    }

    //下一个需要特殊处理的英雄
    public bool AddLotterTowerIndex()
    {
        // Returns whether another entry remains; with 3 entries, advancing from index 2 to 3
        // returns false.
        LotteryIndex_++;
        if (LotteryIndex_ < TowerList.Count)
            return true;
        return false;
    }

    /*
     * 
     * 领取奖励实现，根据需要可以集中领取
     */
    private void AddGoods(CGoodsData data)
    {
        // Only two consumable IDs add anything. Other consumables, and goods types not checked
        // here, are ignored.
        if (data.GetTemplete().Type_ == EGoodsType.EN_GOODS_CONSUME)
        {
            if (data.ID == 101)
            {
                CGameData.Instance().AddDiamond(data.Number, true);
            }
            else if (data.ID == 103)
            {
                CGameData.Instance().AddMaxEnergyNum(data.Number);
            }
        }
        else if (data.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER)
        {
            // An owned tower is granted as chips, using the template's GetNeedNumber_ count;
            // otherwise the tower itself is added.
            if (CGameData.Instance().IsHaveTower(data.GetTemplete().Data_))
            {
                CGameData.Instance().AddTowerChip(data.GetTemplete().Data_, CTowerTempleteConfig.Instance().GetTowerTempleteByItemID(data.GetTemplete().Data_).GetNeedNumber_);
            }
            else
            {
                CGameData.Instance().AddTower(data.GetTemplete().Data_);
            }
        }
        else if (data.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
        {
            CGameData.Instance().AddTowerChip(data.GetTemplete().Data_, data.Number);
            CGameDataManager.Instance().AddTowerChipHandleEvent(data.Number);
            CGameData.Instance().GetWriteGameLogMgr().CreateAchievementDetailsLog(3, data.Number);
        }
        else if (data.GetTemplete().Type_ == EGoodsType.EN_GOODS_FOOD)
        {
            CGameData.Instance().GetCrystalData().AddGoods(data.GetTemplete().ID_, data.Number);
        }
    }

    /// <summary>
    /// Applies every good first and then writes the player and crystal data once.
    /// </summary>
    public void GetGoodsList()
    {
        for (int i = 0; i < GetGoodsList_.Count; i++)
        {
            AddGoods(GetGoodsList_[i]);
        }
        CGameDataConfig.Instance().WritePlayerData(CGameData.Instance());
        CGameDataConfig.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
    }

    public CGoodsData GetGoodsData(int id, int number)
    {
        CGoodsData data = new CGoodsData();
        data.ID = id;
        data.Number = number;
        data.GetTemplete();
        return data;
    }
}
