/// <summary>
/// 弹窗基础类型
/// </summary>
public enum EDialogType
{
    /// <summary>
    /// Error is 0 and therefore the default dialog type.
    /// </summary>
    EN_DIALOG_TYPE_ERROR=0,     //报错弹窗
    EN_DIALOG_TYPE_TIPS=1,      //系统提示弹窗   
}
