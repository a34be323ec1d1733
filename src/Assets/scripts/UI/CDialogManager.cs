using UnityEngine;
using Calratec;

/// <summary>
/// 弹窗管理: 创建游戏的提示/报错弹窗(CSimpleDialog).
/// 弹窗预制体和 EN_UI_Other 的界面一起下载(CResourcePath.UI_DIALOG_PANEL); 还没下载时用包内(Resources)的.
/// </summary>
public class CDialogManager : ISingleton<CDialogManager>
{
    private const int DIALOG_DEPTH = 1000;     //弹窗在所有窗口之上

    private Object ResourcesDialog_;           //包内的弹窗预制体

    /// <summary>
    /// 在 parent 下创建一个弹窗, 之后由调用者 ShowDialog / SetStyle / delegate_
    /// </summary>
    public CSimpleDialog CreateNormalDialog(Transform parent, EDialogType type)
    {
        Object asset = ISingleton<CSceneResourceDataManager>.Instance().GetUIAssetBundleObj(EUIWindowType.EN_UI_Other, CResourcePath.UI_DIALOG_PANEL);
        if (asset == null)
        {
            if (ResourcesDialog_ == null)
            {
                CDownLoadResources.Instance().ResourcesDownload(CResourcePath.UI_DIALOG_PANEL, OnDialogResourceComplete);
            }
            asset = ResourcesDialog_;
        }

        GameObject obj = Object.Instantiate(asset) as GameObject;
        obj.name = CResourcePath.UI_DIALOG_PANEL;
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        UIPanel panel = obj.GetComponent<UIPanel>();
        if (panel == null)
        {
            panel = obj.AddComponent<UIPanel>();
        }
        panel.depth = DIALOG_DEPTH;

        CSimpleDialog dialog = obj.AddComponent<CSimpleDialog>();
        dialog.DialogType_ = type;
        return dialog;
    }

    private void OnDialogResourceComplete(Object obj, EDownLoadResult result)
    {
        ResourcesDialog_ = obj;
    }
}
