/*
 * Tracks the chosen level's optional tasks during a battle. InitData must run first: it loads the
 * level's saved progress and the scene's task list, then builds one progress entry per saved task,
 * marking tasks already done as 2 and the rest as 1. AnalysisTask is then called repeatedly. It
 * recomputes each open task from live game counters through the Analysis helpers and broadcasts
 * Messenger events when a status or count changes. Status 0 means failed, 1 in progress and 2
 * complete, matching the flags that CSystemTaskItemManager shows.
 */
using UnityEngine;
using Calratec;
using System.Collections.Generic;
using System;

public class CSystemSceneTaskDataManager: ISingleton<CSystemSceneTaskDataManager>
{
    /// <summary>
    /// Shared by index with progressList_ and LevelProcess_.Task: entry i in each of them describes
    /// the same task.
    /// </summary>
    public List<CTaskData> TaskList_;

    public List<CTaskProgress> progressList_ = new List<CTaskProgress>();

    public CLevelProcess LevelProcess_;

    /// <summary>
    /// Set from TaskList_ in InitData. AnalysisTask loops up to this count, so progressList_ needs
    /// at least as many entries.
    /// </summary>
    private int Taskcount;
    public CSystemSceneTaskDataManager()
    {
       
    }

    public void InitData()
    {
        int nSceneID = CGameData.Instance().GetChoseSceneId();
        int nLevelID = CGameData.Instance().GetChoseLevelId();

        LevelProcess_ = CGameData.Instance().GetSceneProgress().GetLevelProgress(nSceneID, nLevelID);
        TaskList_ = ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_;
        Taskcount = TaskList_.Count;
        // Loops over the saved flags rather than TaskList_, and reads TaskList_[i] for open tasks,
        // so the task list must be at least as long as the saved array.
        for (int i = 0; i < LevelProcess_.Task.Length; i++)
        {
            CTaskProgress tp = new CTaskProgress();
            if (LevelProcess_.Task[i])
            {
                tp.isComplete_ = 2;
                tp.CurNum_ = 0;
                tp.CurTime = 0;
            }
            else
            {
                tp.isComplete_ = 1;
                tp.CurNum_ = 0;
                // An open task starts its countdown at the full time limit.
                // CSystemSceneTaskUIManager later rewrites CurTime from the elapsed time.
                tp.CurTime = TaskList_[i].CompleteTime_;
            }
            progressList_.Add(tp);
        }
    }


    /// <summary>
    /// Only the progress list is emptied. InitData has to run again before AnalysisTask, which
    /// indexes progressList_.
    /// </summary>
    public void Clear()
    {
        progressList_.Clear();
    }

    public void AnalysisTask()
    {
        if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 0)
            return;

        for (int i = 0; i < Taskcount; i++)
        {
            // A failed task stays failed and sends no further events.
            if (progressList_[i].isComplete_ == 0)
                continue;

            bool isCompleteChange = false;
            // Records whether the task was still open, so that a move to 0 or 2 can be broadcast
            // after evaluation.
            if (progressList_[i].isComplete_ != 2)
                isCompleteChange = true;

            switch (TaskList_[i].Type)
            {
                case ETaskType.EN_TOWER_OVER:
                    {
                        // A continue inside the switch resumes the for loop, so finished tasks
                        // also skip the broadcasts at the bottom.
                        if (LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                            continue;
                        progressList_[i].CurNum_ = CObjectDataManager.Instance().GetTowerCountByTempleteID(TaskList_[i].TaskData1_, 3);
                        progressList_[i].isComplete_ = AnalysisTowerNumberMin(progressList_[i].CurNum_, TaskList_[i].TaskData2_); 
                        break;
                    }
                case ETaskType.EN_TOWER_LESS:
                    {
                        // Unlike the other cases, this one evaluates a task that is already at 2
                        // again, so a passing task can still drop to 0 if the tower count later
                        // exceeds the limit.
                        if (LevelProcess_.Task[i])
                            continue;
                        progressList_[i].CurNum_ = CObjectDataManager.Instance().GetTowerCountByTempleteID(TaskList_[i].TaskData1_, 1);
                        // Example: with TaskData2_ set to 3, four towers give 0 and three towers
                        // give 2.
                        progressList_[i].isComplete_ = AnalysisTowerNumberMax(progressList_[i].CurNum_, TaskList_[i].TaskData2_);
                        break;
                    }
                case ETaskType.EN_NATURE_NUM:
                    {
                        if (LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                            continue;
                        progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetNatureNumberById(TaskList_[i].TaskData1_);
                        progressList_[i].isComplete_ = AnalysisNatureNumber(progressList_[i].CurNum_, TaskList_[i].TaskData2_, TaskList_[i].CompleteTime_);  
                        break;
                    }
                case ETaskType.EN_MONEY_NUM:
                    {
                        if (LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                            continue;
                        progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetGold;
                        // The threshold is TaskData1_, and the helper reads the gold itself;
                        // CurNum_ only holds the amount for display.
                        progressList_[i].isComplete_ = AnalysisGetMoneyInLimitTime(TaskList_[i].TaskData1_, TaskList_[i].CompleteTime_); 
                        break;
                    }
                case ETaskType.EN_ENEMY_NUM:
                    {
                        if (LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                            continue;
                        progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetTowerKillEnemyById(TaskList_[i].TaskData1_);
                        progressList_[i].isComplete_ = AnalysisTowerKillEnemyNum(progressList_[i].CurNum_, TaskList_[i].TaskData2_); 
                        break;
                    }
                case ETaskType.EN_WIN_SCENE:
                    {
                        if (LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                            continue;
                        progressList_[i].isComplete_ = AnalysisWinBattleInLimitTime(TaskList_[i].CompleteTime_);
                        break;
                    }
                case ETaskType.EN_HIDDEN_TOWER:
                    {
                        if (LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                            continue;
                        progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetOpenHiddenTower(TaskList_[i].TaskData1_);
                        progressList_[i].isComplete_ = AnalysisGetHiddenTowerInLimitTime(progressList_[i].CurNum_, TaskList_[i].TaskData2_, TaskList_[i].CompleteTime_);
                        break;
                    }
                case ETaskType.EN_HIDDEN_GOODS:
                    {
                        if (LevelProcess_.Task[i] || progressList_[i].isComplete_ == 2)
                            continue;
                        progressList_[i].CurNum_ = ISingleton<CGameSceneControl>.Instance().GetOpenHiddenTime();
                        progressList_[i].isComplete_ = AnalysisGetHiddenTimeInLimitTime(progressList_[i].CurNum_, TaskList_[i].TaskData2_, TaskList_[i].CompleteTime_);
                        break;
                    }
                default:
                    break;
            }
            // Sends the index and new status when an open task turns 0 or 2. The check below sends
            // it whenever the status is 0, so a task that fails on this pass is announced by both,
            // and every task that reaches here also raises the count event.
            if (isCompleteChange && progressList_[i].isComplete_ != 1)
                Messenger.Broadcast<int, int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE, i, progressList_[i].isComplete_);
            if (progressList_[i].isComplete_ == 0)
                Messenger.Broadcast<int, int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE, i, progressList_[i].isComplete_);
            Messenger.Broadcast(ESystemEventType.EN_SINGLE_TASK_NUM_CHANGE);
        }
    }

    /// <summary>
    /// Returns 2 once number reaches minnumber and 1 otherwise, and never returns 0. For example, 5
    /// towers against a minimum of 5 gives 2.
    /// </summary>
    public int AnalysisTowerNumberMin(int number, int minnumber)
    {
        if (number >= minnumber)
            return 2;
        return 1;
    }


    public int AnalysisTowerNumberMax(int number, int maxnumber)
    {
        if (number > maxnumber)
            return 0;
        return 2;
    }

    /// <summary>
    /// Elapsed time is Time.time minus the battle start time. Past limit_time the result is 0
    /// whatever the count, for example 121 seconds against a limit of 120. Within the limit, the
    /// count decides between 2 and 1. The time-limited helpers below follow the same shape.
    /// </summary>
    public int AnalysisNatureNumber(int number, int min_number, float limit_time)
    {
        float time = Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (time <= limit_time)
        {
            if (number >= min_number)
                return 2;
            return 1;
        }
        else
            return 0;
    }

    public int AnalysisTowerKillEnemyNum(int number, int min_number)
    {
        if (number >= min_number)
            return 2;
        return 1;
    }

    /// <summary>
    /// gold is a threshold compared strictly: with 500 required, 500 gold still gives 1 and 501
    /// gives 2.
    /// </summary>
    public int AnalysisGetMoneyInLimitTime(int gold, float limit_time)
    {
        float time = Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (time <= limit_time)
        {
            if (ISingleton<CGameSceneControl>.Instance().GetGold > gold)
                return 2;
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Success depends only on the battle already counting as won within the limit.
    /// </summary>
    public int AnalysisWinBattleInLimitTime(float limit_time)
    {
        float time = Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (time <= limit_time)
        {
            if (ISingleton<CGameSceneControl>.Instance().IsBattleWin_)
                return 2;
            return 1;
        }
        return 0;
    }

    public int AnalysisGetHiddenTowerInLimitTime(int number, int min_number, float limit_time)
    {
        float time = Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (time <= limit_time)
        {
            if (number >= min_number)
                return 2;
            return 1;
        }
        return 0;
    }

    public int AnalysisGetHiddenTimeInLimitTime(int number, int min_number, float limit_time)
    {
        float time = Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_;
        if (time <= limit_time)
        {
            if (number >= min_number)
                return 2;
            return 1;
        }
        return 0;
    }
   
}
