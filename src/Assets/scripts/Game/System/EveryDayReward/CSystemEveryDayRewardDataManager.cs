/*
 * Keeps reward state for three reward types per scene and answers the reward panel's questions
 * about the current scene. InitData builds one RewardDebris per scene, each with entries for types
 * 0, 1 and 2. InitSceneData then reads the current scene's medal data into three counters.
 * IsCanReceive turns those counters into progress and claimability, so it must run after
 * InitSceneData and before GetScheduleNumber. Per-type lookups go through GetDebrisTypeList, which
 * follows CurrSceneID_, so AddSceneID, SubSceneID and RefreshSceneId decide which scene those
 * calls and GetMapData use.
 */
using UnityEngine;
using Calratec;
using System.Collections.Generic;
using LitJson;

public class CSystemEveryDayRewardDataManager : ISingleton<CSystemEveryDayRewardDataManager>
{
    private CSceneMedal SceneMedal_;

    private int MaxSceneNumber_ = 0;

    /// <summary>
    /// Zero-based scene index; GetSceneID and GetMapData add 1 when passing it outward.
    /// </summary>
    private int CurrSceneID_ = 0;
    
    private int BaseNumber_ = 0;

    private int StarNumber_ = 0;
    
    private int TaskNumber_ = 0;

    /// <summary>
    /// Set before a claim request is sent, so that on completion only the matching reward item
    /// reacts.
    /// </summary>
    public int CheckCurRewardType = 0;

    private List<RewardDebris> RewardDebrisList= new List<RewardDebris>();

    /// <summary>
    /// Appends entries for scenes 0 through MaxScene-1 without clearing earlier ones; IsReceive and
    /// IsCompleted start false for every type.
    /// </summary>
    public void InitData()
    {
        CurrSceneID_ = CGameData.Instance().GetChoseSceneId();
        
        for (int i = 0; i < CGameData.Instance().GetSceneProgress().MaxScene; i++)
        {
           RewardDebris rewardDebris = new RewardDebris();
            rewardDebris.SceneID = i;
            rewardDebris.DebrisList = new List<DebrisType>();
            for (int j = 0; j < 3; j++)
            {
                DebrisType debrisType = new DebrisType();
                debrisType.RewardType = j;
                debrisType.IsReceive = false;
                debrisType.IsCompleted = false;
                rewardDebris.DebrisList.Add(debrisType);
            }
            RewardDebrisList.Add(rewardDebris);
        }  
    }

    public void RefreshSceneId()
    {
        CurrSceneID_ = CGameData.Instance().GetChoseSceneId();
    }
    //初始化基本通关奖励数据
    public void InitSceneData()
    {
        // Counters restart at zero, so a scene without medal data reports 0 for all three;
        // MaxSceneNumber_ is not reset and keeps the last value read.
        BaseNumber_ = 0;
        StarNumber_ = 0;
        TaskNumber_ = 0;

        SceneMedal_ = CGameData.Instance().GetSceneProgress().GetChoseSceneMedal(CurrSceneID_);
        if (SceneMedal_ != null)
        {
            BaseNumber_ = SceneMedal_.winlv;
            MaxSceneNumber_ = SceneMedal_.Maxlv;
            for (int i = 0; i < SceneMedal_.progress.Count; i++)
            {
                // Each level's value is cast to int and summed into the star total; three levels
                // with 3, 2 and 0 give 5.
                StarNumber_ += (int)SceneMedal_.progress[i].isGM;
                // Each true entry in a level's Task array adds one completed task.
                for (int j = 0; j < SceneMedal_.progress[i].Task.Length; j++)
                {
                    if(SceneMedal_.progress[i].Task[j])
                       TaskNumber_++;
                }
            }
        }
    }

    public CMapData GetMapData()
    {
        // Map config is looked up by the one-based id, so index 0 reads item 1.
        CMapData mapData = ISingleton<CMapConfig>.Instance().GetMapByItemID(CurrSceneID_ + 1);
        return mapData;
    }
    public int GetSceneID()
    {
        return CurrSceneID_+1;
    }

    public void AddSceneID()
    {
        // Stops at the last index, MaxScene - 1, and SubSceneID stops at 0, so paging stays within
        // the scenes InitData built.
        if (CurrSceneID_ < (CGameData.Instance().GetSceneProgress().MaxScene - 1))
        {
            CurrSceneID_++;
        }
    }

    public void SubSceneID()
    {
        if (CurrSceneID_ > 0)
        {
            CurrSceneID_--;
        }
    }

    /// <summary>
    /// Returns the Progress text last written by IsCanReceive for that type. It is null until
    /// IsCanReceive has run for that type, and also null when the scene or type has no entry.
    /// </summary>
    public string GetScheduleNumber(int RewardType)
    {
        List<DebrisType> debrisTypeList = GetDebrisTypeList();
        if (debrisTypeList != null)
        {
            for (int i = 0; i < debrisTypeList.Count; i++)
            {
                if (debrisTypeList[i].RewardType == RewardType)
                {
                    return debrisTypeList[i].Progress;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first entry whose SceneID equals the current index, or null if InitData has not
    /// built that scene.
    /// </summary>
    private List<DebrisType> GetDebrisTypeList()
    {
        for (int i = 0; i < RewardDebrisList.Count; i++)
        {
            if (RewardDebrisList[i].SceneID == CurrSceneID_)
            {
                return RewardDebrisList[i].DebrisList;
            }
        }
        return null;
    }

    /// <summary>
    /// Recomputes a type's counts from the InitSceneData counters, stores a "(current/max)" text
    /// and returns whether current reached max. Type 0 compares cleared levels with the level
    /// count; types 1 and 2 compare stars or tasks with three times it. Example: 10 levels and 25
    /// stars give "(25/30)" and false. Other types return the stored IsReceive unchanged; a missing
    /// scene gives false.
    /// </summary>
    public bool IsCanReceive(int RewardType)
    {
        List<DebrisType> debrisTypeList = GetDebrisTypeList();
        if (debrisTypeList != null)
        {
            for (int i = 0; i < debrisTypeList.Count; i++)
            {
                if (debrisTypeList[i].RewardType == RewardType)
                {
                    if (RewardType == 0)
                    {
                        debrisTypeList[i].CurrNumber = BaseNumber_;
                        debrisTypeList[i].MaxNumber = MaxSceneNumber_;
                        debrisTypeList[i].Progress = "(" + debrisTypeList[i].CurrNumber + "/" + debrisTypeList[i].MaxNumber + ")";
                        debrisTypeList[i].IsReceive = (debrisTypeList[i].CurrNumber >= debrisTypeList[i].MaxNumber);
                    }
                    else if (RewardType == 1)
                    {
                        debrisTypeList[i].CurrNumber = StarNumber_;
                        debrisTypeList[i].MaxNumber = MaxSceneNumber_*3;
                        debrisTypeList[i].Progress = "(" + debrisTypeList[i].CurrNumber + "/" + debrisTypeList[i].MaxNumber + ")";
                        debrisTypeList[i].IsReceive = (debrisTypeList[i].CurrNumber >= debrisTypeList[i].MaxNumber);
                    }
                    else if (RewardType == 2)
                    {
                        debrisTypeList[i].CurrNumber = TaskNumber_;
                        debrisTypeList[i].MaxNumber = MaxSceneNumber_*3;
                        debrisTypeList[i].Progress = "(" + debrisTypeList[i].CurrNumber + "/" + debrisTypeList[i].MaxNumber + ")";
                        debrisTypeList[i].IsReceive = (debrisTypeList[i].CurrNumber >= debrisTypeList[i].MaxNumber);
                    }
                    return debrisTypeList[i].IsReceive;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Records which debris id was picked for a type; GetSelectReceive returns it, or 0 when
    /// nothing matches.
    /// </summary>
    public void SetSelectReceive(int RewardType, int id)
    {
        List<DebrisType> debrisTypeList = GetDebrisTypeList();
        if (debrisTypeList != null)
        {
            for (int i = 0; i < debrisTypeList.Count; i++)
            {
                if (debrisTypeList[i].RewardType == RewardType)
                {
                    debrisTypeList[i].DebrisID = id;
                }
            }
        }
    }

    public int GetSelectReceive(int RewardType)
    {
        List<DebrisType> debrisTypeList = GetDebrisTypeList();
        if (debrisTypeList != null)
        {
            for (int i = 0; i < debrisTypeList.Count; i++)
            {
                if (debrisTypeList[i].RewardType == RewardType)
                {
                    return debrisTypeList[i].DebrisID;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Marks a type as claimed for the current scene only; InitSceneData does not touch this flag.
    /// </summary>
    public void SetIsCompleted(int RewardType, bool received)
    {
        List<DebrisType> debrisTypeList = GetDebrisTypeList();
        if (debrisTypeList != null)
        {
            for (int i = 0; i < debrisTypeList.Count; i++)
            {
                if (debrisTypeList[i].RewardType == RewardType)
                {
                    debrisTypeList[i].IsCompleted = received;
                }
            }
        }
    }

    public bool GetIsCompleted(int RewardType)
    {
        List<DebrisType> debrisTypeList = GetDebrisTypeList();
        if (debrisTypeList != null)
        {
            for (int i = 0; i < debrisTypeList.Count; i++)
            {
                if (debrisTypeList[i].RewardType == RewardType)
                {
                    return debrisTypeList[i].IsCompleted;
                }
            }
        }
        return false;
    }
}

/// <summary>
/// One scene's reward entries, created with one DebrisType per reward type.
/// </summary>
public class RewardDebris
{
    public int SceneID;
    public List<DebrisType> DebrisList;
}

/// <summary>
/// Per-type state: counts and progress text written by IsCanReceive, the picked debris id, whether
/// the goal is met, and whether the reward was claimed.
/// </summary>
public class DebrisType
{
    public int RewardType;
    public int DebrisID;
    public int CurrNumber;
    public int MaxNumber;
    public string Progress;

    public bool IsReceive;

    public bool IsCompleted;
}
