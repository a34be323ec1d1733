/// <summary>
/// 弹窗样式
/// </summary>

public enum EDialogStyle
{
    /// <summary>
    /// Each value equals the number of buttons shown, from 0 to 3.
    /// </summary>
    EN_DIALOG_TYPE_NO_BUTTON  = 0,          //普通样式不含有按钮
    EN_DIALOG_TYPE_SINGLE_BUTTON  = 1,      //普通样式含有一个按钮，根据文本等于对应函数
    EN_DIALOG_TYPE_DOUBLE_BUTTON  = 2,      //普通样式含有两个按钮，根据左右按钮指定对应的函数。
    EN_DIALOG_TYPE_THREE_BUTTON   = 3,      //普通样式含有3个按钮
}
