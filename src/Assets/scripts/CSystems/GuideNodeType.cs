/// <summary>
/// 引导节点类型，GuideNode_Config 表中的类型列
/// </summary>
public enum GuideNodeType
{
    Prompt=1,           //对话提示
    Operation=2,        //操作引导（手势指向控件）
}
