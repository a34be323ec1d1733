/// <summary>
/// 选择场景(关卡)的回调接口
/// </summary>
public interface IChoseSceneItemInterface
{
    //选中场景项
    void OnChoseSceneItem(int index);
}
