/// <summary>
/// 弹窗来源
/// </summary>
public enum EDialogFrom
{
    /// <summary>
    /// The default value 0 is the jewel source.
    /// </summary>
    EN_DIALOG_FROM_JEWEL = 0,   //钻石
    EN_DIALOG_FROM_MOENY = 1,   //金币
}
