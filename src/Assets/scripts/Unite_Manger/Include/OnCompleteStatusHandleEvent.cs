namespace Calratec
{
    /// <summary>
    /// 动作播放完成的回调
    /// </summary>
    public delegate void OnCompleteStatusHandleEvent();
}
