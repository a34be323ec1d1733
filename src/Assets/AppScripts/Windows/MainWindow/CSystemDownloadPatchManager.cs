/*
 * Shows a patch progress bar that advances by a fixed step per frame toward the count reported by
 * CSystemUpdateDataManager, then installs the patch. Update raises the bar and, once it reaches
 * 0.99, broadcasts EN_SYSTEM_PATCH_COMPLETE a single time, guarded by IsDownloadComplete_. The
 * listener registered in OnEnable fills the bar, waits half a second and starts the install. If
 * the install is not complete, it starts the next download and resets the counters; otherwise it
 * asks the player to restart the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSystemDownloadPatchManager : CBaseWindow
{
    public UISprite LoadingSp;
    public Transform LoadingTrof;

    public UILabel TipsLabel_;

    public UILabel CountLabel_;

    private int downloadSpeed;

    private int curdownloadcount;

    private int alldownloadcount;

    private bool IsDownloadComplete_;


    private void OnEnable()
    {
        // This starting fill only lasts until the first Update, which replaces it with 30 /
        // alldownloadcount.
        LoadingSp.fillAmount = 0.15f;
        Calratec.CVesionInfo info = ISingleton<CSystemUpdateDataManager>.Instance().GetCurDownload();
        curdownloadcount = 0;
        downloadSpeed = 30;
        alldownloadcount = info.datacount;

        Messenger.AddListener(OnRescourseCompleteHandleEvent, ESystemEventType.EN_SYSTEM_PATCH_COMPLETE);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(OnRescourseCompleteHandleEvent, ESystemEventType.EN_SYSTEM_PATCH_COMPLETE);
    }

    private void OnRescourseCompleteHandleEvent()
    {
        ShowComplete();
        StartCoroutine(DownloadComplete());
    }

    System.Collections.IEnumerator DownloadComplete()
    {
        yield return new WaitForSeconds(0.5f);
        ISingleton<CSystemUpdateDataManager>.Instance().StartInstall();
        if (!ISingleton<CSystemUpdateDataManager>.Instance().IsInstallComplete())
        {
            ISingleton<CSystemUpdateDataManager>.Instance().StartDownLoad();
            RestartDownload();
        }
        else
        {
            var dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
            dialog.ShowDialog("更新完成需要重新进入游戏才能生效！", "提示");
            dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON);
            dialog.delegate_ = OnDownloadCompleteClickHandleEvent;
        }
    }

    private void OnDownloadCompleteClickHandleEvent(int index)
    {
        if (index == 1)
        {
            Application.Quit();
        }
    }
    void Update()
    {
        // With a step of 30, a count of 3000 reaches the 0.99 threshold after 99 frames (2970 /
        // 3000).
        if (LoadingSp.fillAmount < 0.99f)
        {
            curdownloadcount += downloadSpeed;
            LoadingSp.fillAmount = (float)curdownloadcount / (float)alldownloadcount;
            ShowDownLoadNum();
        }
        else
        {
            if (!IsDownloadComplete_)
            {
                IsDownloadComplete_ = true;
                Messenger.Broadcast(ESystemEventType.EN_SYSTEM_PATCH_COMPLETE);
            }
        }
    }
    private void ShowDownLoadNum()
    {
        CountLabel_.text = curdownloadcount + "/" + alldownloadcount;
    }

    public void ShowComplete()
    {
        LoadingSp.fillAmount = 1f;
        // The marker moves along the bar from x = 88 at fill 0.15, so at full fill it sits at 88 +
        // 0.85 × 507 ≈ 519.
        LoadingTrof.transform.localPosition = new Vector3(88f + (LoadingSp.fillAmount - 0.15f) * 507f, 0f, 0f);
    }

    public void RestartDownload()
    {
        LoadingSp.fillAmount = 0f;
        Calratec.CVesionInfo info = ISingleton<CSystemUpdateDataManager>.Instance().GetCurDownload();
        curdownloadcount = 0;
        downloadSpeed = 30;
        alldownloadcount = info.datacount;
        // Clearing the flag lets Update broadcast completion again for the next patch.
        IsDownloadComplete_ = false;
    }
}
