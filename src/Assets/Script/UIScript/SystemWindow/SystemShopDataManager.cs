/*
 * Holds shop state as a singleton and runs the lottery draws, flash-sale timing, iOS order checks
 * and grants of diamonds, chips and goods. Every draw starts with UpdateTowerList, which refills
 * DebrisList from the tower templates that CGameData has data for. Each pick removes its tower
 * from that list, so one call never returns the same tower twice. InitData must run first so that
 * AllTowerWeights_ matches the list GetTower walks. Flash sales come either from a server
 * FlashSaleTime, which wins whenever it is set, or from the config table laid out on days counted
 * from the shop log's GameStartDateTime.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using NtUniSdk.Unity3d;
using Calratec;
using Random = UnityEngine.Random;

#endregion

public class CSystemShopDataManager : ISingleton<CSystemShopDataManager>
{
    /// <summary>
    ///     彩票类型
    /// </summary>
    public CLotteryData LotteryData;

    public bool IsPassSelling; 

    /// <summary>
    /// True while an order sent by SendIosOrderMessage awaits its check; cleared once the SDK
    /// reports no checked orders.
    /// </summary>
    public bool IsIosOrderMessage;

    public bool IsLimitAuto = true;

    /// <summary>
    /// Left out of RefreshLimit's random choice.
    /// </summary>
    public int LastLimitID;

    private List<CTowerData> DebrisList;

    /// <summary>
    /// Sum of 240 / NeedChipNum_ over DebrisList, computed by InitData; GetTower draws against it.
    /// </summary>
    private int AllTowerWeights_;

    /// <summary>
    ///     服务器下发的限时抢购
    /// </summary>
    private FlashSaleTime ServerFlashSale_;

    public CSystemShopDataManager()
    {
        DebrisList = new List<CTowerData>();
        LotteryData = new CLotteryData();
    }

    public void EnterShop(int index = 2)
    {
        CGlobleConfig.ShopPanelIndex = index;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHOP_PANEL, 0);
    }

    /// <summary>
    /// Sends at most one order per call. The first SDK-checked order that the saved iOS list holds
    /// unchecked, and whose gift-pack status equals flag, goes out for verification and the method
    /// returns. With no checked orders, the saved list is cleared and written only when every entry
    /// is clear, and then the game log is sent.
    /// </summary>
    public void SendIosOrderMessage(bool flag = false)
    {
        if (CGameData.Instance() == null)
        {
            return;
        }
        Logger.i("发送本地IOS验证包");
        NtOrderInfo[] all = SdkU3d.getCheckedOrders();
        if (all.Length == 0)
        {
            // 如果返回报错 所有订单 都返回报错了 删除ID
            if (CGameData.Instance().GetIosOrderMessage().IsAllClear())
            {
                CGameData.Instance().GetIosOrderMessage().IosList.Clear();
                ISingleton<CGameDataConfig>.Instance().WriteLastIosOrderIds(CGameData.Instance().GetIosOrderMessage());
            }
            Logger.i("发送完成");
            IsIosOrderMessage = false;
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        }
        else
        {
            for (var i = 0; i < all.Length; i++)
            {
                if (CGameData.Instance().GetIosOrderMessage().IsContainAndNoCheck(all[i]) && ISingleton<COrderIosConfig>.Instance().IsGiftPack(all[i]) == flag)
                {
                    var data = all[i];
                    IsIosOrderMessage = true;
                    ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_WAITING_PANEL, 0);
                    ISingleton<CNetWorkDataManager>.Instance().CheckOrderId(data);
                    Logger.i("找到帐号的订单：   " + data.orderId);
                    return;
                }
            }
            Logger.i("没有找到帐号的订单");
        }
    }

    public void InitData()
    {
        UpdateTowerList();

        LotteryData = ISingleton<CLotteryConfig>.Instance().GetLotteryByItemID(1);

        AllTowerWeights_ = 0;
        for (var i = 0; i < DebrisList.Count; i++)
        {
            // The weight uses integer division, so towers needing fewer chips come up more often:
            // NeedChipNum_ 30 gives 8, 60 gives 4, and anything above 240 gives 0.
            AllTowerWeights_ += 240/DebrisList[i].NeedChipNum_;
        }
    }

    public void UpdateTowerList()
    {
        DebrisList.Clear();

        var log = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteId();

        for (var i = 0; i < log.Count; i++)
        {
            var stagedata = CGameData.Instance().GetTowerData(log[i]);
            // Contains stops two templates that map to the same tower data from adding it twice.
            if (stagedata != null && !DebrisList.Contains(stagedata))
            {
                DebrisList.Add(stagedata);
            }
        }
    }

    /// <summary>
    /// The first single draw ever is a weighted whole-tower draw and sets IsBuyOneFood; every later
    /// single draw is a debris draw.
    /// </summary>
    public LotteryTower GetRandomOnce()
    {
        UpdateTowerList();
        if (CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood)
        {
            return GetDebrisProbability();
        }
        CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood = true;
        Messenger.Broadcast(EUIEventType.EN_UI_SHOP_BUYONEFOOD);
        return GetTowerProbability();
    }

    public List<LotteryTower> GetRandomTen()
    {
        UpdateTowerList();

        var list = new List<LotteryTower>();

        // After the first ten-pull, one random slot from 0 to 9 holds a weighted tower draw and
        // the other nine hold debris draws.
        if (CGameData.Instance().GetPlayerGameShopLog().IsBuyTenFood)
        {
            var value = Random.Range(0, 10);
            Logger.i("index == "+value);
            var tower = GetTowerProbability();
            for (var i = 0; i < 10; i++)
            {
                if (i == value)
                {
                    list.Add(tower);
                }
                else
                {
                    list.Add(GetDebrisProbability());
                }
            }
        }
        else
        {
            // The first ten-pull puts towers of initial star 1, 2 and 3 in slots 0 to 2, followed
            // by seven debris draws. DebrisList must hold at least ten towers, including one of
            // each of those stars, or the list indexing throws.
            for (var i = 0; i < 10; i++)
            {
                if (i == 0)
                {
                    list.Add(GetTowerTenProbability(1));
                }else if (i == 1)
                {
                    list.Add(GetTowerTenProbability(2));
                }
                else if (i == 2)
                {
                    list.Add(GetTowerTenProbability(3));
                }
                else
                {
                    list.Add(GetDebrisProbability());
                }
            }
            CGameData.Instance().GetPlayerGameShopLog().IsBuyTenFood = true;
        }

        return list;
    }

    /// <summary>
    /// Shared reward rule. When IsDownLoadTower returns false, the tower is granted as
    /// GetDebrisByUnModel with NeedChipNum_ pieces. When it is already owned, it is granted as
    /// GetDebrisByModel with NeedChipNum_ pieces. Otherwise it is granted as GetHero with number 1.
    /// </summary>
    private LotteryTower GetTowerProbability()
    {
        var towerData = GetTower();
        DebrisList.Remove(towerData);

        if (!CGlobleConfig.IsDownLoadTower(towerData.templeteID, true))
        {
            return GetLotteryTower(ShopLuckDraw.GetDebrisByUnModel, towerData, towerData.NeedChipNum_);

        }
        if (towerData.IsHave_)
        {
            return GetLotteryTower(ShopLuckDraw.GetDebrisByModel, towerData, towerData.NeedChipNum_);
        }
        
        return GetLotteryTower(ShopLuckDraw.GetHero, towerData, 1);
    }

    private LotteryTower GetTowerTenProbability(int stars)
    {
        var list = new List<CTowerData>();
        for (var i = 0; i < DebrisList.Count; i++)
        {
            if (DebrisList[i].GetTemplete().InitialStar_ == stars)
            {
                list.Add(DebrisList[i]);
            }
        }

        // Uniform choice among towers of that star, not weighted the way GetTower is.
        var id = Random.Range(0, list.Count);

        var tower = list[id];

        DebrisList.Remove(tower);

        if (!CGlobleConfig.IsDownLoadTower(tower.templeteID, true))
        {
            return GetLotteryTower(ShopLuckDraw.GetDebrisByUnModel, tower, tower.NeedChipNum_);

        }
        if (tower.IsHave_)
        {
            return GetLotteryTower(ShopLuckDraw.GetDebrisByModel, tower, tower.NeedChipNum_);
        }
        
        return GetLotteryTower(ShopLuckDraw.GetHero, tower, 1);
    }

    private LotteryTower GetDebrisProbability()
    {
        var index = Random.Range(0, DebrisList.Count);
        var towerData = DebrisList[index];
        DebrisList.Remove(towerData);
        var value = Random.Range(0f, 1f);
        // The chance of a whole tower is 1 / NeedChipNum_, for example 0.05 for a tower needing 20
        // chips; a hit then follows the same reward rule as GetTowerProbability.
        if (value < (1f/towerData.NeedChipNum_))
        {
            if (!CGlobleConfig.IsDownLoadTower(towerData.templeteID, true))
            {
                return GetLotteryTower(ShopLuckDraw.GetDebrisByUnModel, towerData, towerData.NeedChipNum_);

            }
            if (towerData.IsHave_)
            {
                return GetLotteryTower(ShopLuckDraw.GetDebrisByModel, towerData, towerData.NeedChipNum_);
            }
            return GetLotteryTower(ShopLuckDraw.GetHero, towerData, 1);
        }

        // Otherwise the draw is plain debris, with a count taken from GetDebrisNumber.
        return GetLotteryTower(ShopLuckDraw.GetDebris, towerData, GetDebrisNumber());
    }

    private CTowerData GetTower()
    {
        // Picks a value in [1, AllTowerWeights_) and walks the list, subtracting weights until one
        // covers what is left. For example, with weights 8 and 4 (total 12), a pick of 10 exceeds
        // 8 and leaves 2, which 4 covers, so the second tower is chosen.
        var weight = Random.Range(1, AllTowerWeights_);
        for (var i = 0; i < DebrisList.Count; i++)
        {
            var addWeight = 240/DebrisList[i].NeedChipNum_;
            if (weight > (addWeight))
            {
                weight -= addWeight;
                continue;
            }
            return DebrisList[i];
        }
        Logger.i("没有随机出英雄，就给孙悟空");
        // Reached when the pick exceeds the combined weight of the current list; the first tower
        // is returned.
        return DebrisList[0];
    }

    private LotteryTower GetLotteryTower(ShopLuckDraw type, CTowerData towerData, int number)
    {
        var tower = new LotteryTower();
        tower.type = type;
        tower.towerData = towerData;
        tower.number = number;
        return tower;
    }

    private int GetDebrisNumber()
    {
        // The integer range is 0 to 98: 10 values give 8, 30 give 5, 40 give 3 and the last 19
        // give 1.
        var v = Random.Range(0, 99);
        if (v < 10) 
        {
            return 8;
        }
        if (v < 40)
        {
            return 5;
        }
        if (v < 80)
        {
            return 3;
        }
        return 1;
    }

    public void AddDiamond(int price, int number)
    {
        CGameData.Instance().AddDiamond(number, false); // 添加钻石
        CGameData.Instance().AddTotalDiamond(number);
    }

    public bool CheckDiamond(int number)
    {
        // Compared against GetAllDiamond, so an amount equal to the balance passes.
        if (number > CGameData.Instance().GetAllDiamond())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Adds the chips to tower id, raises the chip event with the count and writes an achievement
    /// log entry for the same count.
    /// </summary>
    public void AddDebris(int id, int number = 1)
    {
        CGameData.Instance().AddTowerChip(id, number);
        ISingleton<CGameDataManager>.Instance().AddTowerChipHandleEvent(number);
        CGameData.Instance().GetWriteGameLogMgr().CreateAchievementDetailsLog(
                (int) EOperatType.AddTowerChip, number);
    }

    public void AddGoods(int id, int number = 1)
    {
        CGameData.Instance().GetCrystalData().AddGoods(id,number);
    }

    /// <summary>
    /// A server sale always wins and first has its Type recomputed against now. Otherwise
    /// GameStartDateTime is advanced so that the config cycle repeats. For example, with the last
    /// entry's StartDay_ 7 and 9 days elapsed, 9 % 7 = 2, so the start moves 7 days ahead and now
    /// falls on cycle day 3.
    /// </summary>
    public FlashSaleTime GetFlashSaleData()
    {
        if (ServerFlashSale_ != null)
        {
            SetFlashSaleData(ServerFlashSale_);
            return ServerFlashSale_;
        }

        TimeSpan dateSub = CGameData.Instance().GetPlayerGameShopLog().NowDateTime.
                                     Subtract(CGameData.Instance().
                                                        GetPlayerGameShopLog().GameStartDateTime);

        var datail = ISingleton<CFlashSaleConfig>.Instance().GetFlashSaleTable();

        // The entry keyed by the table's count is taken as the end of the cycle.
        var maxValue = datail[datail.Count];

        if (dateSub.Days > maxValue.StartDay_ - 1)
        {
            var days = dateSub.Days % maxValue.StartDay_;
            TimeSpan dateSubTime = CGameData.Instance().GetPlayerGameShopLog().NowDateTime.
                                             Subtract(CGameData.Instance().
                                                                GetPlayerGameShopLog().GameStartDateTime);

            CGameData.Instance().GetPlayerGameShopLog().GameStartDateTime =
                CGameData.Instance().GetPlayerGameShopLog().GameStartDateTime.AddDays(dateSubTime.Days - days);
        }

        // In the table's enumeration order, the first entry that has not ended decides the result:
        // UnSellStart if it has not begun, Selling if now is inside its window. Ended entries are
        // skipped, and None is returned when every entry has ended.
        foreach (var item in ISingleton<CFlashSaleConfig>.Instance().GetFlashSaleTable())
        {
            var item2 = GetFlashSaleConfigTime(item.Value);
            if (CGameData.Instance().GetPlayerGameShopLog().NowDateTime >= item2.StartTime)
            {
                if (CGameData.Instance().GetPlayerGameShopLog().NowDateTime < item2.EndTime)
                {
                    item2.Type = ShopFlashSaleType.Selling;
                    return item2;
                }
            }
            else
            {
                item2.Type = ShopFlashSaleType.UnSellStart;
                return item2;
            }
        }
        var item1 = new FlashSaleTime();
        item1.Type = ShopFlashSaleType.None;
        return item1;
    }

    /// <summary>
    /// Classifies item against now as UnSellStart, Selling or None and stores it as the server
    /// sale, which GetFlashSaleData then returns ahead of the config table.
    /// </summary>
    public void SetFlashSaleData(FlashSaleTime item)
    {
        var now = CGameData.Instance().GetPlayerGameShopLog().NowDateTime;
        if (now < item.StartTime)
        {
            item.Type = ShopFlashSaleType.UnSellStart;
        }
        else if (now < item.EndTime)
        {
            item.Type = ShopFlashSaleType.Selling;
        }
        else
        {
            item.Type = ShopFlashSaleType.None;
        }
        ServerFlashSale_ = item;
    }

    private FlashSaleTime GetFlashSaleConfigTime(CFlashSaleData flashSaleData)
    {
        var item = new FlashSaleTime();
        DateTime dt = CGameData.Instance().GetPlayerGameShopLog().GameStartDateTime.Date;
        DateTime dt2 = CGameData.Instance().GetPlayerGameShopLog().GameStartDateTime.Date;
        // The window starts at midnight of the start date plus StartDay_ - 1 days and SellHour_
        // hours, and lasts Duration_ minutes. For example, StartDay_ 3, SellHour_ 20 and Duration_
        // 120 give day 3 from 20:00 to 22:00.
        item.StartTime = dt.AddDays(flashSaleData.StartDay_-1).AddHours(flashSaleData.SellHour_);
        item.EndTime = dt2.AddDays(flashSaleData.StartDay_-1).AddHours(flashSaleData.SellHour_).AddMinutes(flashSaleData.Duration_);
        item.PropDataList = flashSaleData.PropList_;
        item.ID = flashSaleData.ID_;
        return item;
    }

    /// <summary>
    /// Returns the time from now to the sale's end while Selling, or to its start while
    /// UnSellStart. It is formatted as total hours, minutes and seconds, so 1 day 2 h 3 min 4 s
    /// becomes 26:03:04.
    /// </summary>
    public string DateDiff(FlashSaleTime fsTime)
    {

        var dateBegin = new TimeSpan((CGameData.Instance().GetPlayerGameShopLog().NowDateTime.Ticks));
        var dateEnd = new TimeSpan();
        if (fsTime.Type == ShopFlashSaleType.Selling)
        {
            dateEnd = new TimeSpan(fsTime.EndTime.Ticks);
        }
        else if (fsTime.Type == ShopFlashSaleType.UnSellStart)
        {
            dateEnd = new TimeSpan(fsTime.StartTime.Ticks);
        }

        // Once the target time has passed, the new state is broadcast: an ended sale is replaced
        // by a fresh GetFlashSaleData result, and a sale that has just begun is switched to
        // Selling.
        if (dateBegin >= dateEnd)
        {
            if (fsTime.Type == ShopFlashSaleType.Selling)
            {
                fsTime = GetFlashSaleData();
                Messenger.Broadcast<FlashSaleTime>(EUIEventType.EN_UI_SHOP_FLASHSALESHOW, fsTime);
            }
            else if (fsTime.Type == ShopFlashSaleType.UnSellStart)
            {
                fsTime.Type = ShopFlashSaleType.Selling;
                Messenger.Broadcast<FlashSaleTime>(EUIEventType.EN_UI_SHOP_FLASHSALESHOW, fsTime);
            }
        }
        // Duration makes the difference positive, so a target already passed still formats as a
        // count.
        var dateDiff = dateBegin.Subtract(dateEnd).Duration();
        var dayDiff = (dateDiff.Days*24) + dateDiff.Hours;
        var hourDiff = dateDiff.Minutes;
        var minuteDiff = dateDiff.Seconds;
        return dayDiff.ToString("D2") + ":" + hourDiff.ToString("D2") + ":" + minuteDiff.ToString("D2");
    }

    public bool GetLimit(int id)
    {
        return CGameData.Instance().GetPlayerGameShopLog().GetLimit(IsLimitAuto, id);
    }

    public void AddLimit(int id)
    {
        CGameData.Instance().GetPlayerGameShopLog().AddLimit(IsLimitAuto,id, true);
    }

    /// <summary>
    /// Chooses uniformly among flash-sale IDs other than LastLimitID and returns that sale marked
    /// Selling, timed from the config like any other entry.
    /// </summary>
    public FlashSaleTime RefreshLimit()
    {
        var list = ISingleton<CFlashSaleConfig>.Instance().GetFlashSaleList();
        list.Remove(LastLimitID);
        var value = Random.Range(0, list.Count);
        var dat = RefreshLimitLog(list[value]);
        return dat;
    }

    public FlashSaleTime RefreshLimitLog(int id)
    {
        var flashSaleData = ISingleton<CFlashSaleConfig>.Instance().GetFlashSaleByItemID(id);
        var item2 = GetFlashSaleConfigTime(flashSaleData);
        item2.Type = ShopFlashSaleType.Selling;
        return item2;
    }

    public void ClearLimit()
    {
        CGameData.Instance().GetPlayerGameShopLog().ClearLimit(IsLimitAuto);
    }
}

#region Struct

/// <summary>
/// Timing and contents of one flash sale. Type is set by the code that builds it and by
/// SetFlashSaleData. PropDataList starts empty and is replaced by the config's list in
/// GetFlashSaleConfigTime.
/// </summary>
public class FlashSaleTime
{
    public int ID;
    public DateTime StartTime;

    public DateTime EndTime;

    public List<PropData> PropDataList;

    public ShopFlashSaleType Type;

    public FlashSaleTime()
    {
        PropDataList = new List<PropData>();
    }
}
#endregion
