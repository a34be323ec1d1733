/*
 * Tracks progress on daily tasks. The constructor and InitData fill DayTaskList_ with one zeroed
 * CDayTaskCompleteData per task ID from CDayTaskConfig. AddDataforType adds to the entry whose ID
 * equals the given EDayTaskType value and compares the total with the task's Data target. Once the
 * total reaches that target, it marks the entry complete and broadcasts EN_DAYTASK_COMPLETE with
 * the task ID.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 每日任务达成数据类
    /// </summary>
    public class CDayTaskCompleteData
    {
        public bool IsComplete;
        public bool IsGetDiamond;
        public int CurNum;
    }
    /// <summary> 
    /// 每日任务更新
    /// </summary> 
    public class CDayTaskDataManager : ISingleton<CDayTaskDataManager>
    {
        public Dictionary<int, CDayTaskCompleteData> DayTaskList_;
        public CDayTaskDataManager()
        {
            DayTaskList_ = new Dictionary<int, CDayTaskCompleteData>();
            
            List<CDayTaskData> list = ISingleton<CDayTaskConfig>.Instance().GetDayTaskList();
            for (int i = 0; i < list.Count; i++)
            {
                CDayTaskCompleteData data;
                data = new CDayTaskCompleteData();
                data.CurNum = 0;
                data.IsGetDiamond = false;
                data.IsComplete = false;
                // A task ID repeated in the config keeps only its first entry.
                if (!DayTaskList_.ContainsKey(list[i].ID))
                {
                    DayTaskList_.Add(list[i].ID, data);
                }
            }
            

        }
        /// <summary>
        /// Only IDs not yet present are added, so progress already recorded survives this call; the
        /// dictionary is recreated first if it is null.
        /// </summary>
        public void InitData()
        {
            if (DayTaskList_ == null)
            {
                DayTaskList_ = new Dictionary<int, CDayTaskCompleteData>();
            }

            List<CDayTaskData> list = ISingleton<CDayTaskConfig>.Instance().GetDayTaskList();
            for (int i = 0; i < list.Count; i++)
            {
                CDayTaskCompleteData data;
                data= new CDayTaskCompleteData();
                data.CurNum = 0;
                data.IsGetDiamond = false;
                data.IsComplete = false;
                if (!DayTaskList_.ContainsKey(list[i].ID))
                {
                    DayTaskList_.Add(list[i].ID, data);
                }
            }
        }
        public void AddDataforType(EDayTaskType type, int num = 1)
        {
            foreach (var item in DayTaskList_)
            {
                // Completed tasks are skipped. An open task is updated only when its dictionary
                // key equals the integer value of type, which means the enum values are the task
                // IDs themselves.
                if (item.Value.IsComplete)
                {
                    continue;
                }
                else if (item.Key == (int)type)
                {

                    item.Value.CurNum += num;
                    CDayTaskData data = ISingleton<CDayTaskConfig>.Instance().GetDayTasklByItemID(item.Key);
                    // Example: Data is 3 and each call adds 1, so CurNum reaches 1, 2 and then 3,
                    // and the third call completes the task. Later calls skip it, so it is
                    // broadcast only once.
                    if (item.Value.CurNum >= data.Data )
                    {
                        item.Value.IsComplete = true;
                        Messenger.Broadcast<int>(ESystemEventType.EN_DAYTASK_COMPLETE, item.Key);
                    }
                }

            }
        }

    }
}
