/*
 * A loading window that counts completion messages against an expected total and eases a fill bar
 * toward the resulting fraction. The expected total arrives through OnDownLoadResources, and both
 * completion handlers raise the same counter. Once the counter passes the total, the bar is
 * filled, and after half a second the loading panel closes. Every window queued by the completion
 * messages is then opened in arrival order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSystemLoadingUIManager : CBaseWindow 
{
    public UISprite     LoadingSp;
    public Transform    LoadingTrof;
    public UILabel      TipsLabel_;
    
    List<SUIRescourse> UIRescourseList   = new List<SUIRescourse>();
    /// <summary>
    /// CurrNumber starts at 1, so finishing takes AllNumber completion events: with AllNumber 3,
    /// the counter goes 2, 3, 4, and the third event passes the total.
    /// </summary>
    private int AllNumber   = 1;
    private int CurrNumber  = 1;
    /// <summary>
    /// The target fraction that Update moves the visible bar toward.
    /// </summary>
    private float progress  = 1.0f;
    void OnEnable()
    {
        Messenger.AddListener<int>(OnDownLoadResources, EUIEventType.EN_UI_LOADING_DOWNLOAD_RESOURCES);
        Messenger.AddListener(OnSystemRescourseCompleteHandleEvent, ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
        Messenger.AddListener<SUIRescourse>(OnUIRescourseCompleteHandleEvent, EUIEventType.EN_UI_LOADING_RESCOURSE_COMPLETE);
        // Each enable empties the bar and the queue, but CurrNumber keeps its value.
        LoadingSp.fillAmount = 0;
        UIRescourseList.Clear();
        ShowTips();

    }
    void OnDisable()
    {
        Messenger.RemoveListener<int>(OnDownLoadResources, EUIEventType.EN_UI_LOADING_DOWNLOAD_RESOURCES);
        Messenger.RemoveListener(OnSystemRescourseCompleteHandleEvent, ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
        Messenger.RemoveListener<SUIRescourse>(OnUIRescourseCompleteHandleEvent, EUIEventType.EN_UI_LOADING_RESCOURSE_COMPLETE);

    }

    void OnSystemRescourseCompleteHandleEvent()
    {
        CurrNumber+=1;
        if (CurrNumber > AllNumber)
        {
            LoadingSp.fillAmount = 1;
            // A system completion queues the login panel as its next window.
            SUIRescourse uiRescourse = new SUIRescourse();
            uiRescourse.type = EUIWindowType.EN_UI_Login;
            uiRescourse.nextID = EUIWindowID.EN_UIWID_LOGIN_PANEL;
            uiRescourse.addID  = EUIWindowID.EN_UIWID_NULL;
            uiRescourse.isAddShowWindow = false;
            UIRescourseList.Add(uiRescourse);
            StartCoroutine(DownloadComplete());

        }else{
            // With CurrNumber 2 and AllNumber 4, the target becomes 0.5.
            progress = CurrNumber * 1f / AllNumber;
        }
    }
    void OnUIRescourseCompleteHandleEvent(SUIRescourse uiRescourse)
    {
        CurrNumber+=1;
        UIRescourseList.Add(uiRescourse);
        if (CurrNumber > AllNumber)
        {
            LoadingSp.fillAmount = 1;
            StartCoroutine(DownloadComplete());

        }else{
            progress = CurrNumber * 1f / AllNumber;
        }
    }

    IEnumerator DownloadComplete()
    {
        // Keeps the full bar on screen briefly before the loading panel closes.
        yield return new WaitForSeconds(0.5f );
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_LOADING_PANEL,true);
        for (int i = 0; i < UIRescourseList.Count; i++)
        {
            if (UIRescourseList[i].isAddShowWindow)
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(UIRescourseList[i].type,UIRescourseList[i].nextID,0);
            }else if(UIRescourseList[i].isShowWindow){
                ISingleton<CUIWindowManager>.Instance().ShowWindow(UIRescourseList[i].type,UIRescourseList[i].nextID,true);
            }
            // The extra window opens only when both its type and its ID are set.
            if (UIRescourseList[i].addtype != EUIWindowType.EN_UI_NULL && UIRescourseList[i].addID != EUIWindowID.EN_UIWID_NULL)
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(UIRescourseList[i].addtype,UIRescourseList[i].addID,0);
            }
        }
    }
    public void Update()
    {
        if (LoadingSp.fillAmount < progress)
        {
            // The bar rises 0.01 per frame and never moves down, so a sweep from 0 to 1 takes
            // about 100 frames.
            LoadingSp.fillAmount += 0.01f;
        }
    }

    void ShowTips()
    {
        TipsLabel_.text = ISingleton<CTipsConfig>.Instance().GetRandomTips();
    }



    void OnDownLoadResources(int number)
    {
        AllNumber = number;
        progress = CurrNumber *1f / AllNumber;
    }
}
