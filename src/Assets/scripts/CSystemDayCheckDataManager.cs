/*
 * Singleton holding daily check-in state read from CDayCheckDataProgress: the current day number,
 * the goods list and a derived LeaveCount_.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemDayCheckDataManager : ISingleton<CSystemDayCheckDataManager>
{
    public CDayCheckDataProgress DataProgress_=new CDayCheckDataProgress();
    public List<CGoodsData> GoodsdataList_;
    public int NowDate_;
    public int LeaveCount_;
    public string CheckTime_;
    /// <summary>
    /// Loads the day and the goods, then computes LeaveCount_ = NowDate_ - GetCount - 1, clamped at
    /// 0.
    /// </summary>
    public void InitData()
    {
        NowDate_ = DataProgress_.GetNowDate();
        GoodsdataList_ = DataProgress_.GetGoodsList();
        LeaveCount_ = NowDate_ - DataProgress_.GetCount - 1;
        if (LeaveCount_ < 0)
        {
            LeaveCount_ = 0;
        }
    }
    /// <summary>
    /// Recomputes LeaveCount_ depending on IsGetToday. With NowDate_ 5 and GetCount 3, it gives 1
    /// if today is not taken and 2 if it is; negative results become 0.
    /// </summary>
    public void GetLeaveCount()
    {
        if (!DataProgress_.IsGetToday)
        {
            LeaveCount_ = NowDate_ - DataProgress_.GetCount - 1;
        }
        else
        {
            LeaveCount_ = NowDate_ - DataProgress_.GetCount;
        }
        if (LeaveCount_ < 0)
        {
            LeaveCount_ = 0;
        }
    }
    /// <summary>
    /// Stores the current local time in DayCheckTime as a culture-formatted string.
    /// </summary>
    public void SaveData()
    {
        DataProgress_.DayCheckTime = System.DateTime.Now.ToString();
    }
}
