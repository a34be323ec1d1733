/// <summary>
/// 引导节点的框体样式，GuideNode_Config 表中的框类型列
/// </summary>
public enum GuideNodeFrameType
{
    PromptDialog=1,             //人物对话框，点击任意处继续（对话提示）
    PromptDialog_Next=2,        //人物对话框，点击下一步继续（对话提示）
    OperationText=3,            //只有手势（操作引导）
    OperationDialog_Next=4,     //提示框，点击下一步继续（对话提示）
    OperationDialog=5,          //手势和提示框（操作引导）
}
