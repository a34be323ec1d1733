/// <summary>
/// 引导对话框的位置，GuideNode_Config 表中的位置列（0为无对话框）
/// </summary>
public enum GuideNodeFramePosition
{
    Left=1,     //左边
    Right=2,    //右边
}
