/// <summary>
/// 一次界面资源下载的结果: CUIWindowManager.DownloadUIResource 下载完成后随
/// EUIEventType.EN_UI_LOADING_RESCOURSE_COMPLETE 交给载入界面, 载入界面关闭后据此显示窗口
/// </summary>
public struct SUIRescourse
{
    public EUIWindowType type;          //下载的界面类型(所属场景)
    public EUIWindowID nextID;          //下载完成后显示的窗口
    public EUIWindowType addtype;       //附加窗口的类型
    public EUIWindowID addID;           //附加显示的窗口
    public bool isShowWindow;           //以 ShowWindow 显示 nextID (关闭当前场景的窗口)
    public bool isAddShowWindow;        //以 AddShowWindow 显示 nextID (叠加在当前窗口上)
}
