/*
 * Shows a task window that pauses the game while it displays each task's progress. OnEnable stops
 * time, restarts the battle clock if the game has not started, fills each CSystemTaskItemManager
 * from CSystemSceneTaskDataManager and starts the opening animation. The close button runs the
 * closing tween, whose end closes the window, and OnDisable resumes the game.
 */
using UnityEngine;
using Calratec;
using System;

public class CSystemSceneTaskUIManager: CBaseWindow
{
    public GameObject CloseButton_;
    public CSystemTaskItemManager[] TaskList_;
    private int taskLength;
    public CSystemSceneTaskUIManager()
    {
        
    }

    void Awake()
    {
        // The layer depends on whether the newbie guide is over or its entry 12 is complete.
        if (CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide ||
            CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(12))
        {
            gameObject.layer = LayerMask.NameToLayer("layer_add_ui");
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("layer_ui");
        }
    }
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so reopening the window does not add a second
        // handler.
        UIEventListener.Get(CloseButton_).onClick += OnButtonClickHandleEvent;
        Time.timeScale = 0;
        if (!CGlobleConfig.isStartGame_)
            ISingleton<CGameSceneControl>.Instance().fStartTime_ = Time.time;
        taskLength = TaskList_.Length;
        ShowTask();

        AnimationStart(false);
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
    }

    private void OnButtonClickHandleEvent(GameObject Obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (Obj == CloseButton_)
        {
            TweenEnd();
        }
    }

    private void ShowTask()
    {
        // Iterates over the UI items, so the data manager's lists need at least this many entries.
        for (int i = 0; i < taskLength; i++)
        {
            CSystemTaskItemManager sti = TaskList_[i];
            CTaskData ctd = ISingleton<CSystemSceneTaskDataManager>.Instance().TaskList_[i];
            CTaskProgress ctp = ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i];
            // Remaining time is the limit minus elapsed time, for example 120 − 30 = 90. It is
            // written back into the shared progress entry and is clamped at 0 only for display.
            ctp.CurTime = ctd.CompleteTime_ - (Time.time - ISingleton<CGameSceneControl>.Instance().fStartTime_);
            sti.SetInfo(i + 1, ctd.Type, ctd.Desc, ctd.GetDiamond_, ctp.CurNum_, ctd.TaskData2_, ctd.TaskData1_,ctp.CurTime);
            sti.SetIsCompleteOrFail(ctp.isComplete_);
        }
    }

    void OnDisable()
    {
        ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
        UIEventListener.Get(CloseButton_).onClick -= OnButtonClickHandleEvent;
    }
}
