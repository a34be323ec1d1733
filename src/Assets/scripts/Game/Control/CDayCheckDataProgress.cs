/*
 * Holds the state of a seven-day sign-in cycle. NowIndex_ is the current day counted from 1,
 * GetCount is the number of rewards claimed, and IsGetToday flags today's claim. CanAddQianDao
 * decides from these values whether a claim is allowed, and AddQianDao advances GetCount.
 * ResetSetProcess moves to another day and ResetProcess restarts the cycle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;




namespace Calratec
{
    /// <summary>
    /// 签到进度数据类
    /// </summary>
    public class CDayCheckDataProgress
    {

        public int CurIndex;
        public int GetCount;
        public bool IsGetToday;
        public string DayCheckTime;

     

        public int TodayAddNumber_;
        public int NowIndex_;

        private const int DAYHOUR = 5;//5点
        private const int DAYCOUNT = 7;//一共7天
        
        private List<CGoodsData> CanGetGoodsList;
       
        public CDayCheckDataProgress()
        {
            // Year 1, January 1 at 04:59, the earliest date DateTime can hold; ToString formats it
            // with the current culture.
            DateTime minTime = new DateTime(1, 1, 1, 4, 59, 0); 
            DayCheckTime = minTime.ToString();
            GetCount = 0;
            NowIndex_ = 1;
            TodayAddNumber_ = 0;
            IsGetToday = false; 
        }
      
        
        /// <summary>
        /// 判断这天能不能签到
        /// </summary>
        /// <returns></returns>
        public bool CanAddQianDao()
        {
            if (IsGetToday)
            {
                // Example: NowIndex_ 3 with IsGetToday set; GetCount 3 returns false and GetCount
                // 2 returns true.
                if (GetCount == NowIndex_)//如果这天已经签到并且领取了，这天就不可以签到了
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Example: NowIndex_ 3 without IsGetToday; GetCount 2 returns false, while any
                // other GetCount returns true.
                if (GetCount+1 == NowIndex_)
                {
                    return false;
                }
                else
                { return true; }
            }
            
        }
        /// <summary>
        /// 签到，返回值true代表签到成功
        /// </summary>
        /// <returns></returns>
        public bool AddQianDao()
        {
            GetCount++;
            // GetCount may never pass NowIndex_. An extra claim is undone and reported as a
            // failure.
            if (GetCount > NowIndex_)
            {
                GetCount = NowIndex_;
                return false;
            }
            // CurIndex rises only on a successful claim while on day 7; neither reset method
            // changes it.
            if (NowIndex_ == 7)
            {
                CurIndex++;
            }
            return true;
        }
        public int GetNowDate()
        {
            return NowIndex_;
        }
        public void ResetProcess()
        {
            GetCount = 0;
            NowIndex_ = 1;
            IsGetToday = false;
            TodayAddNumber_ = 0;
        }

        public void SetTodayIsGet()
        {
            IsGetToday = true;
        }

        public void ResetSetProcess(int index)
        {
            // index counts from 0 and NowIndex_ from 1, so index 2 gives day 3; GetCount is kept,
            // unlike in ResetProcess.
            NowIndex_ = index + 1;
            IsGetToday = false;
            TodayAddNumber_ = 0;
        }

        public void SetGoodsData(List<CGoodsData> list)
        {
            // Keeps the caller's list object itself, so later changes to that list show through
            // GetGoodsList; it is null until this is called.
            CanGetGoodsList = list;
        }
        public List<CGoodsData> GetGoodsList()
        {
            return CanGetGoodsList;
        }
    }

}
