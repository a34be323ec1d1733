/*
 * Singleton holding two things. The first is the daily task definitions, read once from
 * CDayTaskConfig in the constructor. The second is the per-task completion records from CGameData,
 * which InitData must load before any lookup. DayTaskId holds the task whose reward claim is in
 * progress.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;
public class CSystemDayTaskDataManager:ISingleton<CSystemDayTaskDataManager>
{
    public Dictionary<int, CDayTaskCompleteData> DayTaskCompletDataList;
    public List<CDayTaskData> DayTaskDataList;
    public int SummonerCount=0;
    public int DayTaskId = 0;

    public CSystemDayTaskDataManager()
    {
        DayTaskDataList = ISingleton<CDayTaskConfig>.Instance().GetDayTaskList();
    }
    public void InitData()
    {
        if (CGameData.Instance().IsChangeDayTaskData())      
            CGameData.Instance().SetDayTaskData();
        DayTaskCompletDataList = CGameData.Instance().GetDayTaskData();
    }
    public int GetDayTaskNumber()
    {
        // Returns the definition count, but only after InitData has loaded the completion records.
        // Before that it returns 0.
        if(DayTaskCompletDataList!=null)
            return DayTaskDataList.Count;
        return 0;
    }
    public CDayTaskCompleteData GetDayTaskCompleteDataByKey(int id)
    {
        if (DayTaskCompletDataList.ContainsKey(id))
            return DayTaskCompletDataList[id];
        Logger.i("CDayTaskCompleteData  出错");
        return null;
    }
}
