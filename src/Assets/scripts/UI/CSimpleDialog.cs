using UnityEngine;

/// <summary>
/// 普通弹窗: 标题, 内容, 按钮(样式 EDialogStyle 决定有几个).
/// 点确定回调 delegate_(1), 点取消回调 delegate_(0), 之后弹窗销毁;
/// DestoryOnClick(true) 的弹窗点背景也会关闭(当作取消, 回调 delegate_(0)).
/// </summary>
public class CSimpleDialog : MonoBehaviour
{
    /// <summary>
    /// 按钮回调: index 1 确定, 0 取消
    /// </summary>
    public delegate void OnClickDialogDelegate(int index);

    public OnClickDialogDelegate delegate_;

    public UILabel TitleLabel_;         //标题
    public UILabel TextLabel_;          //内容
    public GameObject OkButton_;        //确定
    public GameObject CancelButton_;    //取消

    /// <summary>
    /// 弹窗类型(报错/提示)
    /// </summary>
    public EDialogType DialogType_ = EDialogType.EN_DIALOG_TYPE_TIPS;

    private EDialogStyle Style_ = EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON;
    private bool IsDestoryOnClick_ = false;

    void OnEnable()
    {
        UIEventListener.Get(OkButton_).onClick += OnButtonClick;
        UIEventListener.Get(CancelButton_).onClick += OnButtonClick;
        UIEventListener.Get(gameObject).onClick += OnBackgroundClick;
        SetStyle(Style_);
    }

    void OnDisable()
    {
        UIEventListener.Get(OkButton_).onClick -= OnButtonClick;
        UIEventListener.Get(CancelButton_).onClick -= OnButtonClick;
        UIEventListener.Get(gameObject).onClick -= OnBackgroundClick;
    }

    /// <summary>
    /// 显示内容和标题
    /// </summary>
    public void ShowDialog(string text, string title)
    {
        TextLabel_.text = text;
        TitleLabel_.text = title;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 按钮样式: 无按钮, 一个(确定), 两个(确定, 取消)
    /// </summary>
    public void SetStyle(EDialogStyle style)
    {
        Style_ = style;
        OkButton_.SetActive(style != EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
        CancelButton_.SetActive(style != EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON && style != EDialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON);
    }

    /// <summary>
    /// 点弹窗(背景)时关闭
    /// </summary>
    public void DestoryOnClick(bool isDestory = true)
    {
        IsDestoryOnClick_ = isDestory;
    }

    void OnButtonClick(GameObject obj)
    {
        if (obj == OkButton_)
        {
            OnClickDialog(1);
        }
        else
        {
            OnClickDialog(0);
        }
    }

    void OnBackgroundClick(GameObject obj)
    {
        if (IsDestoryOnClick_)
        {
            OnClickDialog(0);
        }
    }

    void OnClickDialog(int index)
    {
        Destroy(gameObject);
        if (delegate_ != null)
        {
            delegate_(index);
        }
    }
}
