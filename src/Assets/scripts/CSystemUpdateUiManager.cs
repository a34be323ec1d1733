/*
 * Shows the update prompt when the update data reports a pending package. A required full download
 * gets a single-button dialog; otherwise a two-button dialog can open the download panel. With
 * nothing pending, the window closes itself.
 */
using UnityEngine;

public class CSystemUpdateUiManager : CBaseWindow
{    

    void Start()
    {
        ISingleton<CSystemUpdateDataManager>.Instance().InitData();
        // A non-negative VesionCount means a package is pending; IsAllDownLoad then picks the
        // forced prompt.
        if (ISingleton<CSystemUpdateDataManager>.Instance().VesionCount >= 0)
        {
            if (ISingleton<CSystemUpdateDataManager>.Instance().IsAllDownLoad)
                ShowForceUpdate();
            else
                ShowNoForceUpdate();
        }
        else
        {
            //关闭
            ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_,true);
        }
    }

    // 强制更新
    private void OnForceUpdateCallBack(int index)
    {
        if (index == 0)
        {
          
        }
    }

    //显示确认框(强制)
    private void ShowForceUpdate()
    {        
        CSimpleDialog dlg = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform as Transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        dlg.ShowDialog("检测到新的游戏版本,当前版本已不可用,请前往下载.下载就送168钻石!", "提示");
        dlg.SetStyle(EDialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON);
        dlg.delegate_ = OnForceUpdateCallBack;
    }

    // 非强制更新
    private void OnNoForceUpdateCallBack(int index)
    {
        // Only index 1 acts. StartDownLoad fixes the package index from VesionCount before the
        // download panel is added to the login window.
        if (index == 1)
        {
            ISingleton<CSystemUpdateDataManager>.Instance().StartDownLoad();
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_DOWNLOAD_PANEL, 0);
        }
    }
    
	//显示确认框(非强制)
    private void ShowNoForceUpdate()
    {
        
        CSimpleDialog dlg = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform as Transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        dlg.ShowDialog("游戏内容有更新，更新就送68钻石，要现在就更新吗?", "提示");
        dlg.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        // The callback receives the pressed button's index from the two-button dialog.
        dlg.delegate_ = OnNoForceUpdateCallBack;
    }


    
}
