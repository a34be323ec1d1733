/*
 * Tracks a timed chain of novice rewards. The next unclaimed entry from the reward table becomes
 * NowData, and its WaitTime, in minutes, counts down from the shop log's last claim time. InitData
 * restores the countdown, UpDateTime refreshes IsReceive and the hh:mm:ss text against the clock,
 * and SetNextNovicesReward marks the current entry claimed and restarts the timer for the next
 * one. When no entry is left, the shop log's IsNovicesReward flag is set.
 */
using System;
using System.Collections.Generic;
using Calratec;
using UnityEngine;

public class CSystemNovicesRewardDataManager : ISingleton<CSystemNovicesRewardDataManager>
{
    public CNovicesRewardData NowData = new CNovicesRewardData();
    public bool IsReceive;
    public float NowTime;
    public string TimeShow;
    /// <summary>
    /// The moment the current reward becomes claimable; UpDateTime compares the clock against it.
    /// </summary>
    DateTime TargetTime = default(DateTime);

    public void InitData()
    {
        NowData = GetNovicesRewardData();
        if (NowData != null)
        {
            Debug.Log("InitData == " + NowData.ID);
            Calratec.CGameData.Instance().GetPlayerGameShopLog().NowDateTime = DateTime.Now;
            // Remaining seconds are WaitTime*60 minus the time since the last claim, e.g. WaitTime
            // 5 with 120 s elapsed leaves 180 s.
            TimeSpan elapsed = Calratec.CGameData.Instance().GetPlayerGameShopLog().NowDateTime.Subtract(Calratec.CGameData.Instance().GetPlayerGameShopLog().LastGetDateTime);
            Calratec.CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime = NowData.WaitTime * 60 - (int)elapsed.TotalSeconds;
            if (Calratec.CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime > 0f)
            {
                IsReceive = false;
                long ticks = (long)Calratec.CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime * TimeSpan.TicksPerSecond;
                SetTargetTime(new TimeSpan(ticks));
            }
            else
            {
                // Overdue rewards clamp to 0 and can be claimed at once.
                Calratec.CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime = 0f;
                IsReceive = true;
                SetTargetTime(new TimeSpan(0L));
            }
        }
        else
        {
            Debug.Log("InitData ==  NowData: null");
            Calratec.CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward = true;
        }
    }

    public void SetTargetTime(TimeSpan ts)
    {
        // The target is measured from the shop log's NowDateTime, so callers set that first.
        DateTime now = Calratec.CGameData.Instance().GetPlayerGameShopLog().NowDateTime;
        TargetTime = now.Add(ts);
    }

    public void UpDateTime()
    {
        TimeSpan now = new TimeSpan(DateTime.Now.Ticks);
        TimeSpan target = new TimeSpan(TargetTime.Ticks);
        if (now > target)
        {
            IsReceive = true;
            Calratec.CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime = 0f;
            TimeShow = "00:00:00";
        }
        else
        {
            TimeSpan remain = target.Subtract(now);
            IsReceive = false;
            // Stored remaining time is in whole seconds, with the fraction dropped.
            Calratec.CGameData.Instance().GetPlayerGameShopLog().NovicesRewardTime = remain.Ticks / TimeSpan.TicksPerSecond;
            // Days are folded into hours, so 1 day 2 h 3 min 4 s shows as 26:03:04.
            TimeShow = (remain.Days * 24 + remain.Hours).ToString("D2") + ":" + remain.Minutes.ToString("D2") + ":" + remain.Seconds.ToString("D2");
        }
    }

    public void SetNextNovicesReward()
    {
        Calratec.CGameData.Instance().GetPlayerGameShopLog().NowDateTime = DateTime.Now;
        IsReceive = false;
        // The current entry is marked complete before the next is fetched, so GetNovicesRewardData
        // skips it. The new countdown starts from now, not from the last claim time.
        Calratec.CGameData.Instance().GetPlayerGameShopLog().SetNovicesRewardComplete(NowData.ID);
        NowData = GetNovicesRewardData();
        if (NowData != null)
        {
            SetTargetTime(new TimeSpan(NowData.WaitTime * 60 * TimeSpan.TicksPerSecond));
        }
        else
        {
            Calratec.CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward = true;
        }
    }

    /// <summary>
    /// Returns the first table entry not yet completed, in the table's enumeration order, or null
    /// when all are done or game data is not ready.
    /// </summary>
    public CNovicesRewardData GetNovicesRewardData()
    {
        if (Calratec.CGameData.Instance() == null || Calratec.CGameData.Instance().GetPlayerGameShopLog() == null)
        {
            return null;
        }
        foreach (KeyValuePair<int, CNovicesRewardData> item in ISingleton<CNovicesRewardConfig>.Instance().GetFlashSaleTable())
        {
            if (!Calratec.CGameData.Instance().GetPlayerGameShopLog().GetNovicesRewardComplete(item.Key))
            {
                return item.Value;
            }
        }
        return null;
    }
}
